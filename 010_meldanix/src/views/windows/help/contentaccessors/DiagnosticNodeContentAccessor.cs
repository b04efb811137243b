/*
 * A help-node accessor under a diagnostic name; all behavior comes from HelpNodeContentAccessor.
 */
namespace meldanix.views.windows.help.contentaccessors
{
	internal class DiagnosticNodeContentAccessor : HelpNodeContentAccessor
	{
		public DiagnosticNodeContentAccessor(asapi.HelpNode helpNode)
			: base(helpNode) {}
	}
}
