/*
 * Holds an opaque native pointer as a HandleRef so other wrappers can pass it to native calls;
 * getCPtr returns a zero handle for a null argument.
 */
namespace sisapi {

using System;
using System.Runtime.InteropServices;

public class SWIGTYPE_p_meldanix__PropertyCategoryImp {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_meldanix__PropertyCategoryImp(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_meldanix__PropertyCategoryImp() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_meldanix__PropertyCategoryImp obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}

}
