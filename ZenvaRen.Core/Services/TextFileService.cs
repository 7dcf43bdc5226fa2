/*
 * Implements the text file service on the local file system, reading and writing each file whole.
 */
namespace ZenvaRen.Core.Services;

/// <summary>
/// Keeps each text in a file on disk.
/// </summary>
public class TextFileService : ITextFileService
{
    public async Task<bool> OverwriteFileAsync(string fullFilePath, string newText)
    {
        try
        {
            // Creates any missing parent folders before writing. Any exception while creating them
            // or writing the file is returned as false rather than thrown.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(fullFilePath)));
            await File.WriteAllTextAsync(fullFilePath, newText);
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    public string ReadFile(string fullFilePath) => File.Exists(fullFilePath) ? File.ReadAllText(fullFilePath) : null;

    public async Task<string> ReadFileAsync(string fullFilePath)
        => File.Exists(fullFilePath) ? await File.ReadAllTextAsync(fullFilePath) : null;
}
