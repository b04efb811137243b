// Stand-in for the native string type that the SWIG proxies receive (not this program's code):
// the handle names a managed string in SwigHandles.
using System;

namespace meldanix
{
    public class MeldanixStringHelper
    {
        private readonly string value;

        private MeldanixStringHelper(string value)
        {
            this.value = value;
        }

        public static MeldanixStringHelper newMeldanixStringHelper(IntPtr cPtr, bool cMemoryOwn)
        {
            MeldanixStringHelper s = new MeldanixStringHelper(SwigHandles.Get<string>(cPtr));
            if (cMemoryOwn)
            {
                SwigHandles.Delete(cPtr);
            }
            return s;
        }

        public override string ToString()
        {
            return value;
        }
    }
}
