using System;

namespace meldanix.helpers.externalinterfaces
{
    /// <summary>
    /// A message that can be shown as one summary line: title, images, date and the action its click runs.
    /// </summary>
    public interface ISummarizableMessage
    {
        string Name { get; }
        string Group { get; }
        string Title { get; }
        double Priority { get; }
        DateTime ReceivedDate { get; }
        bool IsNew { get; }
        meldanix.models.messages.MessageAlertType AlertType { get; }
        double Marketing { get; }
        string SummaryBackgroundImage { get; }
        string SummaryOverlayImage { get; }
        IAction ClickAction { get; }
        event EventHandler NewMessageViewed;
    }
}
