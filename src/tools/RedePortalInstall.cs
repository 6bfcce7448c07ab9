/*
 * Finds a browser through the registry App Paths entries. Unless the open-only flag is passed, it
 * copies the running executable into a per-user folder and adds desktop and Start menu shortcuts.
 * It then opens the site in an app window with its own profile folder, and returns 1 without
 * launching if no browser is found.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;

static class Program {
  const string Site = "https://portal.example/";
  const string OpenOnly = "--apenas-abrir";
  static string Home => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "dravaza");
  [STAThread]
  static int Main(string[] args) {
    string browser = FindBrowser();
    if (browser == null) { System.Windows.Forms.MessageBox.Show("Instale o Microsoft Edge ou o Google Chrome para abrir a dravaza.", "dravaza"); return 1; }
    if (Array.IndexOf(args, OpenOnly) < 0) { Install(); }
    var psi = new ProcessStartInfo(browser);
    psi.Arguments = "--app=" + Site + " --user-data-dir=\"" + Path.Combine(Home, "perfil") + "\" --no-first-run --no-default-browser-check --window-size=1100,860";
    psi.UseShellExecute = false; Process.Start(psi); return 0;
  }
  static string FindBrowser() {
    foreach (string exe in new[] { "msedge.exe", "chrome.exe" }) {
      // The first executable listed wins, and for each one the machine-wide entry is checked
      // before the per-user one.
      foreach (RegistryKey hive in new[] { Registry.LocalMachine, Registry.CurrentUser }) {
        using (var key = hive.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\App Paths\\" + exe)) {
          // GetValue(null) reads the key's default value, and an entry whose file no longer exists
          // is skipped.
          string path = key == null ? null : key.GetValue(null) as string;
          if (path != null && File.Exists(path)) { return path; }
        }
      }
    }
    return null;
  }
  static void Install() {
    string source = System.Reflection.Assembly.GetExecutingAssembly().Location;
    string target = Path.Combine(Home, "dravaza.exe");
    // When already running from the installed copy, install stops here instead of copying the file
    // onto itself.
    if (string.Equals(source, target, StringComparison.OrdinalIgnoreCase)) { return; }
    Directory.CreateDirectory(Home); File.Copy(source, target, true);
    foreach (Environment.SpecialFolder folder in new[] { Environment.SpecialFolder.DesktopDirectory, Environment.SpecialFolder.Programs }) {
      CreateShortcut(Path.Combine(Environment.GetFolderPath(folder), "dravaza.lnk"), target);
    }
  }
  static void CreateShortcut(string file, string target) {
    dynamic shell = Activator.CreateInstance(Type.GetTypeFromProgID("WScript.Shell"));
    dynamic link = shell.CreateShortcut(file);
    link.TargetPath = target; link.WorkingDirectory = Path.GetDirectoryName(target);
    // ",0" picks the first icon embedded in the executable.
    link.IconLocation = target + ",0"; link.Description = "dravaza"; link.Save();
  }
}
