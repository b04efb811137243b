/*
 * Holds one news entry's date, title and URL, each initially empty.
 */
namespace meldanix.views.pages.home.carecenter
{
    class EvritraNewsItem
    {
        public string Date = "";
        public string Title = "";
        public string URL = "";

        public EvritraNewsItem() { }
    }
}
