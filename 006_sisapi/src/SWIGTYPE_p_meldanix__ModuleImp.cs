/*
 * Keeps an opaque native pointer inside a HandleRef for internal native calls; null wrappers and
 * the protected constructor both produce a zero handle.
 */
namespace sisapi {

using System;
using System.Runtime.InteropServices;

public class SWIGTYPE_p_meldanix__ModuleImp {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_meldanix__ModuleImp(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_meldanix__ModuleImp() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_meldanix__ModuleImp obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}

}
