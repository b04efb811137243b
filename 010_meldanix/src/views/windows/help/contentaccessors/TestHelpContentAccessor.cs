/*
 * Builds a test's help from its help concept, titled with its localized name, and runs the shared
 * preparation. A source matches when it is a Test with the same guid.
 */
using asapi;

namespace meldanix.views.windows.help.contentaccessors
{
    internal class TestHelpContentAccessor : IHelpContentAccessor
    {
        readonly Test test;

        public TestHelpContentAccessor(Test test)
        {
            this.test = test;
        }


        public string GetHelpContent()
        {
            var content = test.helpConcept();
            content = HelpContentUtility.AddTitle(content, test.localizedName());

            return HelpContentUtility.PrepareAndCorrectContent(content);
        }

         public bool IsObjectSource(object otherSource)
        {
            if(otherSource is Test)
            {
                var other = (Test) otherSource;
                return other.guid() == test.guid();
            }
            return false;
        }
    }
}
