/*
 * Serializable application exception that passes its message straight to ApplicationException.
 */
using System;

namespace meldanix.helpers.exceptions
{
    [Serializable]
    public class ScriptException:ApplicationException
    {
        public ScriptException(string msg)
            : base(msg)
        {

        }
    }
}
