/*
 * Holds an opaque native pointer that managed code can only pass back into native calls; it has no
 * accessors and frees nothing.
 */
namespace asapi {

using System;
using System.Runtime.InteropServices;

public class SWIGTYPE_p_meldanix__Sint32 {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_meldanix__Sint32(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_meldanix__Sint32() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_meldanix__Sint32 obj) {
    // A null wrapper becomes a zero pointer.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}

}
