/*
 * Stores keyed values with their activation time as one JSON dictionary in a single file. Both Add
 * and Get go through ThisMonths, which reads the whole file and keeps only the entries activated
 * in the current year and month. Add then rewrites the file from that filtered set, so entries
 * from earlier months are dropped.
 */
using Newtonsoft.Json;

namespace ZenvaRen.Core.Services.Repositories;

/// <summary>
/// Keeps the values activated this calendar month as JSON through the text file service; older
/// ones are dropped at the next write.
/// </summary>
public class TextFileServiceMonthlyActivatedCacheRepository<T> : IMonthlyActivatedCacheRepository<T>
{
    private readonly ITextFileService textFileService;
    private readonly string filePath;

    public TextFileServiceMonthlyActivatedCacheRepository(ITextFileService textFileService, string filePath)
    {
        this.textFileService = textFileService;
        this.filePath = filePath;
    }

    public async Task Add(string key, T value)
    {
        var values = ThisMonths();
        // Replaces any entry already stored under the key this month, and stamps it with the
        // current local time.
        values[key] = new MonthlyActivatedCachedValue<T> { Value = value, ActivatedAt = DateTime.Now };
        await textFileService.OverwriteFileAsync(filePath, JsonConvert.SerializeObject(values));
    }

    public MonthlyActivatedCachedValue<T> Get(string key) => ThisMonths().GetValueOrDefault(key);

    private Dictionary<string, MonthlyActivatedCachedValue<T>> ThisMonths()
    {
        var now = DateTime.Now;
        var values = JsonConvert.DeserializeObject<Dictionary<string, MonthlyActivatedCachedValue<T>>>(
            textFileService.ReadFile(filePath) ?? string.Empty) ?? new();
        // Both year and month must match, so an entry from March last year is dropped in March
        // this year.
        return values.Where(value => value.Value.ActivatedAt.Year == now.Year && value.Value.ActivatedAt.Month == now.Month)
            .ToDictionary(value => value.Key, value => value.Value);
    }
}
