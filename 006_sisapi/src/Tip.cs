/*
 * Wraps a native tip object behind a HandleRef and forwards each accessor to a native call,
 * turning returned native strings into managed strings through the string helper. The ownership
 * flag decides whether Dispose, called directly or from the finalizer, deletes the native object.
 * Both public constructors create owned objects, while getImp hands back a non-owning view of the
 * implementation pointer.
 */
namespace asapi {

using System;
using System.Runtime.InteropServices;

public class Tip : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// True when this wrapper must delete the native tip; it is cleared before the delete, so
  /// repeated Dispose calls delete only once.
  /// </summary>
  protected bool swigCMemOwn;

  internal Tip(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(Tip obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~Tip() {
    Dispose();
  }

  /// <summary>
  /// Runs under a lock on this object so a direct call and the finalizer cannot both reach the
  /// delete; afterwards the handle is zero, so later Dispose calls skip native work.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
        swigCMemOwn = false;
        sisapicsharpPINVOKE.delete_Tip(swigCPtr);
      }
      swigCPtr = new HandleRef(null, IntPtr.Zero);
      GC.SuppressFinalize(this);
    }
  }

  public Tip() : this(sisapicsharpPINVOKE.new_Tip__SWIG_0(), true) {
  }

  public Tip(SWIGTYPE_p_meldanix__TipImp pImp) : this(sisapicsharpPINVOKE.new_Tip__SWIG_1(SWIGTYPE_p_meldanix__TipImp.getCPtr(pImp)), true) {
  }

  public string key() {
    string ret = meldanix.MeldanixStringHelper.newMeldanixStringHelper(sisapicsharpPINVOKE.Tip_key(swigCPtr), true).ToString();
    return ret;
  }

  public TipType type() {
    TipType ret = new TipType(sisapicsharpPINVOKE.Tip_type(swigCPtr), true);
    return ret;
  }

  public string title() {
    string ret = meldanix.MeldanixStringHelper.newMeldanixStringHelper(sisapicsharpPINVOKE.Tip_title(swigCPtr), true).ToString();
    return ret;
  }

  public string text() {
    string ret = meldanix.MeldanixStringHelper.newMeldanixStringHelper(sisapicsharpPINVOKE.Tip_text(swigCPtr), true).ToString();
    return ret;
  }

  public string extended_text() {
    string ret = meldanix.MeldanixStringHelper.newMeldanixStringHelper(sisapicsharpPINVOKE.Tip_extended_text(swigCPtr), true).ToString();
    return ret;
  }

  public string toString(uint indent, bool smallVersion) {
    string ret = meldanix.MeldanixStringHelper.newMeldanixStringHelper(sisapicsharpPINVOKE.Tip_toString__SWIG_0(swigCPtr, indent, smallVersion), true).ToString();
    return ret;
  }

  public string toString(uint indent) {
    string ret = meldanix.MeldanixStringHelper.newMeldanixStringHelper(sisapicsharpPINVOKE.Tip_toString__SWIG_1(swigCPtr, indent), true).ToString();
    return ret;
  }

  public string toString() {
    string ret = meldanix.MeldanixStringHelper.newMeldanixStringHelper(sisapicsharpPINVOKE.Tip_toString__SWIG_2(swigCPtr), true).ToString();
    return ret;
  }

  public SWIGTYPE_p_meldanix__TipImp getImp() {
    IntPtr cPtr = sisapicsharpPINVOKE.Tip_getImp(swigCPtr);
    // A zero pointer becomes null; otherwise the wrapper is non-owning, so disposing it never
    // deletes the implementation.
    SWIGTYPE_p_meldanix__TipImp ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_meldanix__TipImp(cPtr, false);
    return ret;
  }

}

}
