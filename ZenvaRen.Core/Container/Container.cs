using Autofac;

namespace ZenvaRen.Core.Container;

/// <summary>
/// The app-wide service locator. Pages resolve through Current without importing Autofac.
/// </summary>
public class Container
{
    private readonly ILifetimeScope scope;

    public Container(ILifetimeScope scope)
    {
        this.scope = scope;
    }

    /// <summary>
    /// Set by App.Initialize; null until then.
    /// </summary>
    public static Container Current { get; internal set; }

    public T Resolve<T>() => scope.Resolve<T>();

    public object Resolve(Type type) => scope.Resolve(type);
}
