// Stand-in for the base class of the native engine's SWIG proxies (not this program's code):
// it holds the upcast handle and its ownership flag.
using System;
using System.Runtime.InteropServices;

namespace asapi
{
    public class ApiWrapper : IDisposable
    {
        private HandleRef swigCPtr;
        protected bool swigCMemOwn;

        internal ApiWrapper(IntPtr cPtr, bool cMemoryOwn)
        {
            swigCMemOwn = cMemoryOwn;
            swigCPtr = new HandleRef(this, cPtr);
        }

        public virtual void Dispose()
        {
            swigCPtr = new HandleRef(null, IntPtr.Zero);
            GC.SuppressFinalize(this);
        }
    }
}
