/*
 * A null accessor under a diagnostic name: no content and no matching source.
 */
namespace meldanix.views.windows.help.contentaccessors
{
    internal class DiagnosticNodeNullContentAccessor : NullContentAccessor
    {
    }
}
