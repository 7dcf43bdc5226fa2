namespace ZenvaRen.Core.Factories;

/// <summary>
/// Builds a T from a parameter, e.g. a view model from its model.
/// </summary>
public interface IFactory<T, TParam>
{
    T Create(TParam param);
}
