using System.Collections.Generic;

namespace meldanix.helpers.externalinterfaces {
    /// <summary>
    /// None comes first, so it is the value of any unset MessageAlertType field. Reordering the
    /// members changes that default and the numbers behind each name.
    /// </summary>
    public enum MessageAlertType {
        None,
        Alert,
        Critical
    };
    /// A warning/routine message such as new offers and also offers where support allows them to reload
    public interface MessageCollectionInterface {
        /// \return List<ISummarizableMessage>  A list of all messages that are reloadable messages (traditional MessageCollection, presumably)
        List<ISummarizableMessage> GetAllSupportMessages(ExecuteOperationDelegate onReload);
        
        /// \return List<ISummarizableMessage>  A list of all messages that are normal "new" messages
        List<ISummarizableMessage> GetAllNewMessages(ExecuteOperationDelegate onReload);
    }
}
