using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Newtonsoft.Json;

namespace ZenvaRen.Core.Services.Repositories;

/// <summary>
/// A list of at most capacity items, newest first, kept as JSON under one file path or key and
/// read afresh on every call, so stores sharing a key see each other's writes.
/// </summary>
public class TextFileServiceRepository<T> : IRepository<T>
{
    private readonly ITextFileService textFileService;
    private readonly string filePath;
    private readonly int capacity;
    private readonly Func<T, string> keySelector;
    private readonly bool removeLastWhenFull;
    private readonly SemaphoreSlim writeLock = new(1, 1);
    private readonly Subject<Unit> changed = new();
    private readonly Subject<T> itemAdded = new();
    private readonly Subject<T> itemRemoved = new();
    private readonly Subject<ValueChangedEventArgs<T>> itemUpdated = new();

    /// <param name="removeLastWhenFull">When true, adding to a full store drops its last items;
    /// when false, the add fails and the caller makes room.</param>
    public TextFileServiceRepository(ITextFileService textFileService, string filePath, int capacity,
        Func<T, string> keySelector, bool removeLastWhenFull)
    {
        this.textFileService = textFileService;
        this.filePath = filePath;
        this.capacity = capacity;
        this.keySelector = keySelector;
        this.removeLastWhenFull = removeLastWhenFull;
    }

    public Task<bool> Add(T item) => AddAtIndex(item, 0);

    /// <summary>
    /// Fails when an item with the same key is stored.
    /// </summary>
    public Task<bool> AddAtIndex(T item, int index) => Change(items =>
    {
        if (IndexOf(items, item) >= 0 || (items.Count >= capacity && !removeLastWhenFull))
        {
            return null;
        }

        var removed = items.Skip(capacity - 1).ToList();
        items.RemoveRange(items.Count - removed.Count, removed.Count);
        items.Insert(Math.Min(index, items.Count), item);
        return () =>
        {
            removed.ForEach(itemRemoved.OnNext);
            itemAdded.OnNext(item);
        };
    });

    public Task<bool> Clear() => Change(items =>
    {
        var removed = items.ToList();
        items.Clear();
        return () => removed.ForEach(itemRemoved.OnNext);
    });

    public Task<bool> Update(T item) => Change(items =>
    {
        var index = IndexOf(items, item);
        if (index < 0)
        {
            return null;
        }

        var old = items[index];
        items[index] = item;
        return () => itemUpdated.OnNext(new ValueChangedEventArgs<T> { OldValue = old, NewValue = item });
    });

    public async Task<bool> Upsert(T item) => GetById(keySelector(item)) == null ? await Add(item) : await Update(item);

    public Task<bool> Remove(T item) => Change(items =>
    {
        var index = IndexOf(items, item);
        if (index < 0)
        {
            return null;
        }

        var old = items[index];
        items.RemoveAt(index);
        return () => itemRemoved.OnNext(old);
    });

    public IList<T> GetAll()
        => JsonConvert.DeserializeObject<List<T>>(textFileService.ReadFile(filePath) ?? string.Empty) ?? new List<T>();

    public IObservable<IList<T>> GetAllObservable() => changed.StartWith(Unit.Default).Select(_ => GetAll());

    public T GetById(string id) => GetAll().FirstOrDefault(item => keySelector(item) == id);

    public IObservable<T> GetByIdObservable(string id)
        => GetAllObservable().Select(items => items.FirstOrDefault(item => keySelector(item) == id)).Where(item => item != null);

    public T GetFirstOrDefault() => GetAll().FirstOrDefault();

    public IObservable<T> GetFirstOrDefaultObservable()
        => GetAllObservable().Select(items => items.FirstOrDefault()).Where(item => item != null);

    public int GetCapacity() => capacity;

    public int GetRemainingCapacity() => Math.Max(0, capacity - GetAll().Count);

    public IObservable<T> ItemAddedObservable() => itemAdded;

    public IObservable<T> ItemRemovedObservable() => itemRemoved;

    public IObservable<ValueChangedEventArgs<T>> ItemUpdatedObservable() => itemUpdated;

    private int IndexOf(IList<T> items, T item)
    {
        var key = keySelector(item);
        return items.ToList().FindIndex(stored => keySelector(stored) == key);
    }

    /// <summary>
    /// Applies the edit to the stored list and saves it. The edit returns null when nothing is to
    /// change, or what to announce once the list is saved.
    /// </summary>
    private async Task<bool> Change(Func<List<T>, Action> edit)
    {
        Action announce;
        await writeLock.WaitAsync();
        try
        {
            var items = GetAll().ToList();
            announce = edit(items);
            if (announce == null || !await textFileService.OverwriteFileAsync(filePath, JsonConvert.SerializeObject(items)))
            {
                return false;
            }
        }
        finally
        {
            writeLock.Release();
        }

        announce();
        changed.OnNext(Unit.Default);
        return true;
    }
}
