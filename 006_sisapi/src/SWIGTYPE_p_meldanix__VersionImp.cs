/*
 * Keeps an opaque native pointer as a HandleRef for internal native calls; getCPtr hands back a
 * zero handle for a null argument.
 */
namespace sisapi {

using System;
using System.Runtime.InteropServices;

public class SWIGTYPE_p_meldanix__VersionImp {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_meldanix__VersionImp(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_meldanix__VersionImp() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_meldanix__VersionImp obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}

}
