/*
 * A ScriptException subtype that only forwards its message to the base.
 */
namespace meldanix.helpers.exceptions
{
    public class ScriptAlreadyRunningException : ScriptException
    {
        public ScriptAlreadyRunningException(string msg): base(msg)
        {

        }
    }
}
