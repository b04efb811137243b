/*
 * Wraps an opaque native pointer in a HandleRef for internal native calls, giving a zero handle
 * for null or protected-constructor instances.
 */
namespace sisapi {

using System;
using System.Runtime.InteropServices;

public class SWIGTYPE_p_meldanix__Mutex {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_meldanix__Mutex(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_meldanix__Mutex() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_meldanix__Mutex obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}

}
