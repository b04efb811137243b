/*
 * Contract for a page that can be hidden and shown again.
 */
namespace meldanix.interfaces
{
    public interface ICachedPage
    {
        void HidePage();
        void ShowPage();
    }
}
