// Stand-in for the native engine's exception for a file that is no diagnostic script (not this
// program's code); Script.loadFromFile throws it when the XML's root is not <script>.
using System;

namespace asapi
{
    public class NotADiagnosticScript : Exception
    {
        public NotADiagnosticScript(string message) : base(message) {}
    }
}
