/*
 * An accessor with no content: GetHelpContent always returns null and IsObjectSource always
 * returns false.
 */
namespace meldanix.views.windows.help.contentaccessors
{
    internal class NullContentAccessor : IHelpContentAccessor
    {
        public string GetHelpContent()
        {
            return null;
        }

        public bool IsObjectSource(object otherSource)
        {
            return false;
        }
    }
}
