/*
 * Stores text "files" as string entries in Preferences, using the path as the key, so no file
 * system access happens. Once the migration flag is set, reads come from Preferences; before that,
 * they come from the legacy application's property dictionary.
 */
namespace ZenvaRen.Mobile.Services;

using System;
using System.Threading.Tasks;
using ZenvaRen.Core.Services;
using Microsoft.Maui.Storage;

public class AppConfigTextFileService : ITextFileService
{
    public async Task<bool> OverwriteFileAsync(string fullFilePath, string newText)
    {
        try
        {
            Preferences.Set(fullFilePath, newText);
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    public string ReadFile(string fullFilePath)
    {
        if (Preferences.Get(AppConfig.MauiMigrationCompleteProperty, false))
        {
            return Preferences.Get(fullFilePath, default(string));
        }

        // A path missing from the legacy properties yields null.
        if (!LegacyApplication.Current.Properties.TryGetValue(fullFilePath, out var value))
        {
            return default;
        }

        return value.ToString();
    }

    public Task<string> ReadFileAsync(string fullFilePath)
    {
        // Runs the synchronous read on a thread pool thread.
        return Task.Run(() =>
        {
            return this.ReadFile(fullFilePath);
        });
    }
}
