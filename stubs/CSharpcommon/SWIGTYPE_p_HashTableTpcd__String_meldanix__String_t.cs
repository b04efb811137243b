// Stand-in for the SWIG opaque type of the native token table (not this program's code): its handle
// names a managed Dictionary<string, string> of {token} values.
using System;
using System.Runtime.InteropServices;

namespace meldanix
{
    public class SWIGTYPE_p_HashTableTpcd__String_meldanix__String_t
    {
        private HandleRef swigCPtr;

        internal SWIGTYPE_p_HashTableTpcd__String_meldanix__String_t(IntPtr cPtr, bool futureUse)
        {
            swigCPtr = new HandleRef(this, cPtr);
        }

        protected SWIGTYPE_p_HashTableTpcd__String_meldanix__String_t()
        {
            swigCPtr = new HandleRef(null, IntPtr.Zero);
        }

        internal static HandleRef getCPtr(SWIGTYPE_p_HashTableTpcd__String_meldanix__String_t obj)
        {
            return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
        }
    }
}
