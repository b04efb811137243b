/*
 * Keeps an opaque native pointer inside a HandleRef for internal native calls, giving a zero
 * handle for null wrappers or the protected constructor.
 */
namespace sisapi {

using System;
using System.Runtime.InteropServices;

public class SWIGTYPE_p_meldanix__DeviceImp {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_meldanix__DeviceImp(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_meldanix__DeviceImp() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_meldanix__DeviceImp obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}

}
