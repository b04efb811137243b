/*
 * Contract returning lists of summarizable messages, either all support messages or all new ones,
 * each call taking an onReload delegate.
 */
using System.Collections.Generic;

namespace meldanix.helpers.externalinterfaces
{
    public interface MessageCollectionFacadeInterface
    {
        List<ISummarizableMessage> GetAllSupportMessages(ExecuteOperationDelegate onReload);
        List<ISummarizableMessage> GetAllNewMessages(ExecuteOperationDelegate onReload);
    }
}
