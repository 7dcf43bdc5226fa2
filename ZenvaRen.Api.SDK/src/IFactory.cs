/*
 * Generic factory contract; the covariant T lets an IFactory<Derived> be used where an
 * IFactory<Base> is expected.
 */
namespace ZenvaRen.Api.SDK
{
    public interface IFactory<out T>
    {
        T Create();
    }
}
