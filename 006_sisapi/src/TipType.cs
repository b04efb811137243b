/*
 * Represents one tip category as a native enum-like object with two handles: this class keeps the
 * derived pointer for its own calls, while the base wrapper receives the upcast pointer. Instances
 * come from the enum-value constructor or from static lookups and factories, each of which wraps a
 * new owned native object. Equality, string conversion and lookup by index or text all run
 * natively, and Dispose deletes the derived object before the base releases its own state.
 */
namespace asapi {

using System;
using System.Runtime.InteropServices;

public class TipType : ApiWrapper {
  private HandleRef swigCPtr;

  /// <summary>
  /// The upcast runs before this body, so the base holds the converted pointer while this field
  /// keeps the original one to the same native object.
  /// </summary>
  internal TipType(IntPtr cPtr, bool cMemoryOwn) : base(sisapicsharpPINVOKE.TipTypeUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(TipType obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~TipType() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      // swigCMemOwn is the inherited ownership flag; clearing it before the delete means a repeat
      // call skips native deletion.
      if (swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
        swigCMemOwn = false;
        sisapicsharpPINVOKE.delete_TipType(swigCPtr);
      }
      swigCPtr = new HandleRef(null, IntPtr.Zero);
      GC.SuppressFinalize(this);
      // Runs last, after this handle is zeroed and while the lock is still held, so the base
      // cleans up its own part.
      base.Dispose();
    }
  }

  public enum TipType_ENUM {
    UNINITIALIZED_VAL = 0,
    TEXT_TIP_VAL = 1,
    URL_TIP_VAL = 2,
    SCRIPT_TIP_VAL = 3,
    APP_LAUNCHER_TIP_VAL = 4,
    MELVATO_HELP_TIP_VAL = 5,
    HELP_AND_SUPPORT_TIP_VAL = 6,
    HTML_TIP_VAL = 7,
    INVENTORY_TIP_VAL = 8,
    INVENTORY_XML_TIP_VAL = 9,
    APP_LAUNCHER_AND_REFRESH_SYSINFO_TIP_VAL = 10,
    DEV_PROP_PAGE_LAUNCHER_TIP_VAL = 11,
    RMA_TIP_VAL = 12,
    /// <summary>
    /// MAX and UNDEFINED share the value 13, one past RMA_TIP_VAL at 12, so both names are the same
    /// enum value and a switch cannot tell them apart.
    /// </summary>
    TipType_MAX = 13,
    TipType_UNDEFINED = 13
  }

  /// <summary>
  /// The enum is cast to int for the native constructor, and the resulting object is owned and
  /// deleted on Dispose.
  /// </summary>
  public TipType(TipType.TipType_ENUM enum_val) : this(sisapicsharpPINVOKE.new_TipType((int)enum_val), true) {
  }

  public TipType.TipType_ENUM enumValue() {
    // The native integer is cast back without a range check, so an out-of-range value yields an
    // unnamed enum member.
    TipType.TipType_ENUM ret = (TipType.TipType_ENUM)sisapicsharpPINVOKE.TipType_enumValue(swigCPtr);
    return ret;
  }

  public bool operatorEquals(TipType rhs) {
    bool ret = sisapicsharpPINVOKE.TipType_operatorEquals(swigCPtr, TipType.getCPtr(rhs));
    // Native errors are queued as a pending exception and rethrown here once the call returns; a
    // null rhs passes a zero handle.
    if (sisapicsharpPINVOKE.SWIGPendingException.Pending) throw sisapicsharpPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool operatorNotEquals(TipType rhs) {
    bool ret = sisapicsharpPINVOKE.TipType_operatorNotEquals(swigCPtr, TipType.getCPtr(rhs));
    if (sisapicsharpPINVOKE.SWIGPendingException.Pending) throw sisapicsharpPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static uint constantCount() {
    uint ret = sisapicsharpPINVOKE.TipType_constantCount();
    return ret;
  }

  public static TipType getConstantByIndex(uint index) {
    // Each lookup wraps a fresh owned native object, so callers should dispose the result.
    TipType ret = new TipType(sisapicsharpPINVOKE.TipType_getConstantByIndex(index), true);
    return ret;
  }

  public string toString() {
    string ret = meldanix.MeldanixStringHelper.newMeldanixStringHelper(sisapicsharpPINVOKE.TipType_toString(swigCPtr), true).ToString();
    return ret;
  }

  public static TipType getConstantByString(string value, bool caseMatters) {
    TipType ret = new TipType(sisapicsharpPINVOKE.TipType_getConstantByString__SWIG_0(value, caseMatters), true);
    return ret;
  }

  public static TipType getConstantByString(string value) {
    TipType ret = new TipType(sisapicsharpPINVOKE.TipType_getConstantByString__SWIG_1(value), true);
    return ret;
  }

  public string stringValue() {
    string ret = meldanix.MeldanixStringHelper.newMeldanixStringHelper(sisapicsharpPINVOKE.TipType_stringValue(swigCPtr), true).ToString();
    return ret;
  }

  public static TipType UNINITIALIZED() {
    TipType ret = new TipType(sisapicsharpPINVOKE.TipType_UNINITIALIZED(), true);
    return ret;
  }

  /// <summary>
  /// Each factory call returns a new owned wrapper, so two calls give distinct objects; compare
  /// them with operatorEquals rather than reference equality.
  /// </summary>
  public static TipType TEXT_TIP() {
    TipType ret = new TipType(sisapicsharpPINVOKE.TipType_TEXT_TIP(), true);
    return ret;
  }

  public static TipType URL_TIP() {
    TipType ret = new TipType(sisapicsharpPINVOKE.TipType_URL_TIP(), true);
    return ret;
  }

  public static TipType SCRIPT_TIP() {
    TipType ret = new TipType(sisapicsharpPINVOKE.TipType_SCRIPT_TIP(), true);
    return ret;
  }

  public static TipType APP_LAUNCHER_TIP() {
    TipType ret = new TipType(sisapicsharpPINVOKE.TipType_APP_LAUNCHER_TIP(), true);
    return ret;
  }

  public static TipType MELVATO_HELP_TIP() {
    TipType ret = new TipType(sisapicsharpPINVOKE.TipType_MELVATO_HELP_TIP(), true);
    return ret;
  }

  public static TipType HELP_AND_SUPPORT_TIP() {
    TipType ret = new TipType(sisapicsharpPINVOKE.TipType_HELP_AND_SUPPORT_TIP(), true);
    return ret;
  }

  public static TipType HTML_TIP() {
    TipType ret = new TipType(sisapicsharpPINVOKE.TipType_HTML_TIP(), true);
    return ret;
  }

  public static TipType INVENTORY_TIP() {
    TipType ret = new TipType(sisapicsharpPINVOKE.TipType_INVENTORY_TIP(), true);
    return ret;
  }

  public static TipType INVENTORY_XML_TIP() {
    TipType ret = new TipType(sisapicsharpPINVOKE.TipType_INVENTORY_XML_TIP(), true);
    return ret;
  }

  public static TipType APP_LAUNCHER_AND_REFRESH_SYSINFO_TIP() {
    TipType ret = new TipType(sisapicsharpPINVOKE.TipType_APP_LAUNCHER_AND_REFRESH_SYSINFO_TIP(), true);
    return ret;
  }

  public static TipType DEV_PROP_PAGE_LAUNCHER_TIP() {
    TipType ret = new TipType(sisapicsharpPINVOKE.TipType_DEV_PROP_PAGE_LAUNCHER_TIP(), true);
    return ret;
  }

  public static TipType RMA_TIP() {
    TipType ret = new TipType(sisapicsharpPINVOKE.TipType_RMA_TIP(), true);
    return ret;
  }

}

}
