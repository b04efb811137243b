/*
 * Keeps an opaque native pointer as a HandleRef for internal native calls; getCPtr returns a zero
 * handle when passed null.
 */
namespace sisapi {

using System;
using System.Runtime.InteropServices;

public class SWIGTYPE_p_sisapi5__Test {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_sisapi5__Test(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_sisapi5__Test() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_sisapi5__Test obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}

}
