namespace ZenvaRen.Core.Services;

/// <summary>
/// A stored list of items, each known by a string id, newest first.
/// </summary>
public interface IRepository<T>
{
    /// <summary>
    /// Adds the item at the front; false when it was not stored.
    /// </summary>
    Task<bool> Add(T item);

    Task<bool> AddAtIndex(T item, int index);

    Task<bool> Clear();

    /// <summary>
    /// Replaces the stored item with the same id; false when there is none.
    /// </summary>
    Task<bool> Update(T item);

    /// <summary>
    /// Updates the stored item with the same id, or adds the item when there is none.
    /// </summary>
    Task<bool> Upsert(T item);

    /// <summary>
    /// Removes the stored item with the same id as the given one.
    /// </summary>
    Task<bool> Remove(T item);

    IList<T> GetAll();

    /// <summary>
    /// The list now and after every change.
    /// </summary>
    IObservable<IList<T>> GetAllObservable();

    /// <summary>
    /// Null when no item has the id.
    /// </summary>
    T GetById(string id);

    /// <summary>
    /// The item now and after every change, while it is stored.
    /// </summary>
    IObservable<T> GetByIdObservable(string id);

    T GetFirstOrDefault();

    IObservable<T> GetFirstOrDefaultObservable();

    /// <summary>
    /// How many items the store keeps at most.
    /// </summary>
    int GetCapacity();

    int GetRemainingCapacity();

    IObservable<T> ItemAddedObservable();

    IObservable<T> ItemRemovedObservable();

    IObservable<ValueChangedEventArgs<T>> ItemUpdatedObservable();
}

/// <summary>
/// An item before and after an update.
/// </summary>
public class ValueChangedEventArgs<T>
{
    public T OldValue { get; set; }

    public T NewValue { get; set; }
}
