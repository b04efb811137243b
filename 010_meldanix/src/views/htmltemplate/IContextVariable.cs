/*
 * Contract for a context variable that renders itself as a debug string at a given indentation.
 */
namespace meldanix.views.htmltemplate
{
    interface IContextVariable
    {
        string DebugString(string indentation);
    }
}
