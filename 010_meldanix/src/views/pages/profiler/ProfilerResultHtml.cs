using System.Security;
using meldanix.models.profiler;

namespace meldanix.views.pages.profiler
{
    /// <summary>
    /// The profiler page saved as HTML: the text of ProfilerResultText in a preformatted block.
    /// </summary>
    public class ProfilerResultHtml : ProfilerResultText
    {
        public ProfilerResultHtml(Profiler profiler)
            : base(profiler)
        {
        }

        public override string ToString()
        {
            return "<html><body><pre>" + SecurityElement.Escape(base.ToString()) + "</pre></body></html>";
        }
    }
}
