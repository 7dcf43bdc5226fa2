using Newtonsoft.Json;

namespace ZenvaRen.Core.Services.Repositories;

/// <summary>
/// Keeps one value as JSON through the text file service. A value stays for timeToLive(when it
/// was added), the time given in local wall-clock time with an unspecified Kind.
/// </summary>
public class TextFileServiceCacheRepository<T> : ICacheRepository<T>
{
    private readonly ITextFileService textFileService;
    private readonly string filePath;
    private readonly Func<DateTime, TimeSpan> timeToLive;

    public TextFileServiceCacheRepository(ITextFileService textFileService, string filePath, Func<DateTime, TimeSpan> timeToLive)
    {
        this.textFileService = textFileService;
        this.filePath = filePath;
        this.timeToLive = timeToLive;
    }

    public async Task Add(T item)
    {
        var entry = new Entry { AddedAt = DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified), Value = item };
        await textFileService.OverwriteFileAsync(filePath, JsonConvert.SerializeObject(entry));
    }

    public async Task Clear()
    {
        await textFileService.OverwriteFileAsync(filePath, string.Empty);
    }

    public T Get()
    {
        var entry = JsonConvert.DeserializeObject<Entry>(textFileService.ReadFile(filePath) ?? string.Empty);
        if (entry == null || DateTime.Now - entry.AddedAt >= timeToLive(entry.AddedAt))
        {
            return default;
        }

        return entry.Value;
    }

    private class Entry
    {
        public DateTime AddedAt { get; set; }

        public T Value { get; set; }
    }
}
