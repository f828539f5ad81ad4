/*
 * Extends IPoco with a settable unsigned 64-bit UniqueId property.
 */
namespace PetaPoco
{
    public interface IAutoIncrementKeyPoco : IPoco
    {
        ulong UniqueId { get; set; }
    }
}
