/*
 * Alert severity levels for messages, including None and TemplateDefault.
 */
namespace meldanix.models.messages
{
    public enum MessageAlertType
    {
        None,
        Alert,
        Critical,
        Optional,
        Warning,
        Important,
        TemplateDefault
    }
}
