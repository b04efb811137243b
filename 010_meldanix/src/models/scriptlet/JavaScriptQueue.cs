using System.Text;
using meldanix.helpers.externalinterfaces;

namespace meldanix.models.scriptlet
{
    /// <summary>
    /// JavaScript waiting to run in a scriptlet view; the view takes it all at once.
    /// </summary>
    public class JavaScriptQueue : JavaScriptQueueInterface
    {
        private readonly StringBuilder code_ = new StringBuilder();

        public void AddJavaScript(string code)
        {
            lock (code_)
            {
                code_.AppendLine(code);
            }
        }

        public string GetJavaScriptToExecute()
        {
            lock (code_)
            {
                string code = code_.ToString();
                code_.Length = 0;
                return code;
            }
        }
    }
}
