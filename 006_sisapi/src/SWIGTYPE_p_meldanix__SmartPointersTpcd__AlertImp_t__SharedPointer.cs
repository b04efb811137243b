/*
 * Holds an opaque native pointer as a HandleRef for internal native calls. The protected
 * constructor starts with a zero handle, and getCPtr also returns a zero handle when its argument
 * is null.
 */
namespace sisapi {

using System;
using System.Runtime.InteropServices;

public class SWIGTYPE_p_meldanix__SmartPointersTpcd__AlertImp_t__SharedPointer {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_meldanix__SmartPointersTpcd__AlertImp_t__SharedPointer(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_meldanix__SmartPointersTpcd__AlertImp_t__SharedPointer() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_meldanix__SmartPointersTpcd__AlertImp_t__SharedPointer obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}

}
