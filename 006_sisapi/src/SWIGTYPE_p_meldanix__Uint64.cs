/*
 * Stores the opaque native pointer that Value builds from and returns from toUint64; a null
 * wrapper becomes a zero handle.
 */
namespace asapi {

using System;
using System.Runtime.InteropServices;

public class SWIGTYPE_p_meldanix__Uint64 {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_meldanix__Uint64(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_meldanix__Uint64() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_meldanix__Uint64 obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}

}
