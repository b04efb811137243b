/*
 * Builds a module's help from its help concept, titled with its localized name, and runs the
 * shared preparation. A source matches when it is a Module with the same guid.
 */
using asapi;

namespace meldanix.views.windows.help.contentaccessors
{
    internal class ModuleHelpContentAccessor : IHelpContentAccessor
    {
        readonly Module module;

        public ModuleHelpContentAccessor(Module module)
        {
            this.module = module;
        }

        public string GetHelpContent()
        {
            var content = module.helpConcept();
            content = HelpContentUtility.AddTitle(content, module.localizedName());
        
            return HelpContentUtility.PrepareAndCorrectContent(content);
        }

        public bool IsObjectSource(object otherSource)
        {
            if(otherSource is Module)
            {
                Module other = (Module) otherSource;
                return other.guid() == module.guid();
            }
            return false;
        }
    }
}
