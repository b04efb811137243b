// Stand-in for the native string reference that the SWIG proxies fill in (not this program's code):
// a managed box whose handle the stand-in libraries write into.
using System;
using System.Runtime.InteropServices;

namespace meldanix
{
    public class MeldanixStringReference
    {
        private readonly IntPtr handle;

        public MeldanixStringReference()
        {
            handle = SwigHandles.New(this);
        }

        ~MeldanixStringReference()
        {
            SwigHandles.Delete(handle);
        }

        /// <summary>The text the native side wrote.</summary>
        internal string Value { get; set; }

        public static HandleRef getNativePtr(MeldanixStringReference r)
        {
            return r == null ? new HandleRef(null, IntPtr.Zero) : new HandleRef(r, r.handle);
        }

        public void setString(string s)
        {
            Value = s;
        }

        public string toString()
        {
            return Value ?? string.Empty;
        }

        public override string ToString()
        {
            return toString();
        }
    }
}
