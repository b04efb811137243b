/*
 * Contract that creates new page objects and supplies a string hash for them.
 */
namespace meldanix.interfaces
{
    public interface IPageFactory
    {
        string getHash();
        object getNewPage();
    }
}
