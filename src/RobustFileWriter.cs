using System.IO;

/// <summary>
/// Writes a whole file so that a crash or power loss leaves either the old or the new content:
/// the bytes go to a temporary file beside the target, are flushed to disk, and the temporary file
/// then replaces the target.
/// </summary>
public sealed class RobustFileWriter
{
    public void WriteAllBytes(string path, byte[] bytes)
    {
        string directory = Path.GetDirectoryName(Path.GetFullPath(path));
        Directory.CreateDirectory(directory);
        string temporaryPath = path + ".tmp";
        using (FileStream stream = new FileStream(temporaryPath, FileMode.Create, FileAccess.Write, FileShare.None))
        {
            stream.Write(bytes, 0, bytes.Length);
            stream.Flush(true);
        }
        File.Move(temporaryPath, path, true);
    }
}
