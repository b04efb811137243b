/*
 * Contract exposing a single flag for whether a start menu link exists.
 */
namespace meldanix.interfaces
{
    public interface IStartMenuLink
    {
        bool HasLink { get; }
    }
}
