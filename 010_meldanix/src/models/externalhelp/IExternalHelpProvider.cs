/*
 * Contract for registering, unregistering, listing and loading help structure files, with a status
 * enum whose explicit values start at Success = 0.
 */
using System;
using System.Collections.Generic;
using appupdatercommon.CoreLanguage.Collections.Generic;

namespace meldanix.models.externalhelp
{
    public enum ExternalHelpStatus
    {
        Success = 0,
        ErrorLoadingHtml = 1,
        ErrorBlacklistedTags = 2,
        ErrorAlreadyRegistered = 3,
        ErrorNotValidHtml = 4,
        ErrorNoTitle = 5,
        ErrorInvalidStructureFile = 6,
        ErrorStructureFileNotRegistered = 7,
        ErrorStructureFileNotFound = 8,
        ErrorMissingLocalizations = 9
    }

    public interface IExternalHelpProvider
    {
        IList<string> GetRegisteredStructureFiles();

        /// <summary>
        /// Item1 of the tuple carries the status and Item2 the topic tree, so read Item1 before
        /// relying on Item2.
        /// </summary>
        Tuple<ExternalHelpStatus, ITree<HelpTopic>> LoadStructureFile(string file);

        Tuple<ExternalHelpStatus, ITree<HelpTopic>> RegisterStructureFile(string pathname);

        ExternalHelpStatus UnregisterStructureFile(string pathname);
    }
}
