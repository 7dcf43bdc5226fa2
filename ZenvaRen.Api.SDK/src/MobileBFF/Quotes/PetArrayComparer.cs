/*
 * Compares pet arrays as unordered collections, so the same pets listed in any order count as
 * equal.
 */
using System.Linq;

namespace ZenvaRen.Api.SDK.MobileBFF.Quotes;

public class PetArrayComparer : IEqualityComparer<Pet[]>
{
    /// <summary>
    /// Sorts both arrays by type, then name, then breed, and compares them pairwise with Pet's own
    /// equality; a null array makes LINQ throw.
    /// </summary>
    public bool Equals(Pet[] x, Pet[] y)
    {
        return x.OrderBy(p => p.Type).ThenBy(p => p.Name).ThenBy(p => p.Breed)
            .SequenceEqual(y.OrderBy(p => p.Type).ThenBy(p => p.Name).ThenBy(p => p.Breed));
    }

    public int GetHashCode(Pet[] obj)
    {
        // Adding the element hashes gives the same total in any order, in line with the
        // order-blind Equals.
        return obj.Aggregate(new HashCode().ToHashCode(), (current, pet) => current + pet.GetHashCode());
    }
}
