/*
 * Wraps HTML supplied at construction and runs it through the shared preparation on every
 * GetHelpContent call. IsObjectSource always returns false, so it never claims any source object.
 */
using System;

namespace meldanix.views.windows.help.contentaccessors
{
    public class ExplicitHelpContentAccessor : IHelpContentAccessor
    {
        private readonly String content;

        public ExplicitHelpContentAccessor(String content)
        {
            this.content = content;
        }

        public string GetHelpContent()
        {
            return HelpContentUtility.PrepareAndCorrectContent(content);
        }

        public bool IsObjectSource(Object otherSource)
        {
            return false;
        }
    }
}
