/*
 * Stores an opaque native pointer in a HandleRef so that Value can pass it to native calls and
 * wrap what they return; a null wrapper maps to a zero handle.
 */
namespace asapi {

using System;
using System.Runtime.InteropServices;

public class SWIGTYPE_p_meldanix__ArrayTpcd__String_t {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_meldanix__ArrayTpcd__String_t(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_meldanix__ArrayTpcd__String_t() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_meldanix__ArrayTpcd__String_t obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}

}
