// Stand-in for Windows Script Host's WScript.Shell, which Mono cannot create: a shortcut is saved as Name=value lines.
using System.IO;
#pragma warning disable 649

static class Type {
  public static System.Type GetTypeFromProgID(string progID) => progID == "WScript.Shell" ? typeof(WScriptShell) : System.Type.GetTypeFromProgID(progID);
}
class WScriptShell { public WshShortcut CreateShortcut(string file) => new WshShortcut { File = file }; }
class WshShortcut {
  public string File, TargetPath, WorkingDirectory, IconLocation, Description;
  public void Save() {
    // Unlike WScript.Shell, Save here creates missing folders first.
    Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(File)));
    System.IO.File.WriteAllLines(File, new[] { "TargetPath=" + TargetPath, "WorkingDirectory=" + WorkingDirectory, "IconLocation=" + IconLocation, "Description=" + Description });
  }
}
