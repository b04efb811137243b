/*
 * Holds an opaque native pointer as a HandleRef for internal native calls; a null wrapper or the
 * protected constructor yields a zero handle.
 */
namespace asapi {

using System;
using System.Runtime.InteropServices;

public class SWIGTYPE_p_meldanix__CapabilityImp {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_meldanix__CapabilityImp(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_meldanix__CapabilityImp() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_meldanix__CapabilityImp obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}

}
