/*
 * Wraps a native variant value. Typed constructors build owned native values from ints, doubles,
 * bools, strings, arrays and other values, and typed accessors read them back through native
 * calls. Copy, comparison, assignment and several pointer or string constructors check the
 * pending-exception slot afterwards and rethrow native errors. Ownership works as in the other
 * wrappers, except that operatorAssign returns a non-owning wrapper.
 */
namespace asapi {

using System;
using System.Runtime.InteropServices;

public class Value : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// Every public constructor sets this to true; while it is true, Dispose deletes the native value
  /// once and then clears the flag.
  /// </summary>
  protected bool swigCMemOwn;

  internal Value(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(Value obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~Value() {
    Dispose();
  }

  /// <summary>
  /// Locked so the finalizer and a direct call cannot delete twice; the zeroed handle makes later
  /// Dispose calls skip the delete.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
        swigCMemOwn = false;
        sisapicsharpPINVOKE.delete_Value(swigCPtr);
      }
      swigCPtr = new HandleRef(null, IntPtr.Zero);
      GC.SuppressFinalize(this);
    }
  }

  public Value() : this(sisapicsharpPINVOKE.new_Value__SWIG_0(), true) {
  }

  /// <summary>
  /// Copies arg0 natively; a null arg0 is passed as a zero handle, and any native error surfaces as
  /// the rethrown pending exception.
  /// </summary>
  public Value(Value arg0) : this(sisapicsharpPINVOKE.new_Value__SWIG_1(Value.getCPtr(arg0)), true) {
    if (sisapicsharpPINVOKE.SWIGPendingException.Pending) throw sisapicsharpPINVOKE.SWIGPendingException.Retrieve();
  }

  public Value(SWIGTYPE_p_meldanix__ValueImp value) : this(sisapicsharpPINVOKE.new_Value__SWIG_2(SWIGTYPE_p_meldanix__ValueImp.getCPtr(value)), true) {
    if (sisapicsharpPINVOKE.SWIGPendingException.Pending) throw sisapicsharpPINVOKE.SWIGPendingException.Retrieve();
  }

  public Value(int value) : this(sisapicsharpPINVOKE.new_Value__SWIG_3(value), true) {
  }

  public Value(uint value) : this(sisapicsharpPINVOKE.new_Value__SWIG_4(value), true) {
  }

  public Value(SWIGTYPE_p_meldanix__Uint64 value) : this(sisapicsharpPINVOKE.new_Value__SWIG_5(SWIGTYPE_p_meldanix__Uint64.getCPtr(value)), true) {
    if (sisapicsharpPINVOKE.SWIGPendingException.Pending) throw sisapicsharpPINVOKE.SWIGPendingException.Retrieve();
  }

  public Value(double value) : this(sisapicsharpPINVOKE.new_Value__SWIG_6(value), true) {
  }

  public Value(bool value) : this(sisapicsharpPINVOKE.new_Value__SWIG_7(value), true) {
  }

  public Value(string value) : this(sisapicsharpPINVOKE.new_Value__SWIG_8(value), true) {
    if (sisapicsharpPINVOKE.SWIGPendingException.Pending) throw sisapicsharpPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Takes a native pointer plus a count passed unchanged as size; unlike the string constructor,
  /// no pending-exception check follows.
  /// </summary>
  public Value(SWIGTYPE_p_p_char value, int size) : this(sisapicsharpPINVOKE.new_Value__SWIG_9(SWIGTYPE_p_p_char.getCPtr(value), size), true) {
  }

  public Value(SWIGTYPE_p_unsigned_int value, int size) : this(sisapicsharpPINVOKE.new_Value__SWIG_10(SWIGTYPE_p_unsigned_int.getCPtr(value), size), true) {
  }

  public int toInt32() {
    int ret = sisapicsharpPINVOKE.Value_toInt32(swigCPtr);
    return ret;
  }

  public uint toUint32() {
    uint ret = sisapicsharpPINVOKE.Value_toUint32(swigCPtr);
    return ret;
  }

  public SWIGTYPE_p_meldanix__Uint64 toUint64() {
    SWIGTYPE_p_meldanix__Uint64 ret = new SWIGTYPE_p_meldanix__Uint64(sisapicsharpPINVOKE.Value_toUint64(swigCPtr), true);
    return ret;
  }

  public double toDouble() {
    double ret = sisapicsharpPINVOKE.Value_toDouble(swigCPtr);
    return ret;
  }

  public bool toBool() {
    bool ret = sisapicsharpPINVOKE.Value_toBool(swigCPtr);
    return ret;
  }

  public string toString() {
    string ret = meldanix.MeldanixStringHelper.newMeldanixStringHelper(sisapicsharpPINVOKE.Value_toString(swigCPtr), true).ToString();
    return ret;
  }

  public uint stringCount() {
    uint ret = sisapicsharpPINVOKE.Value_stringCount(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Read together with stringCount; the returned native string is wrapped with the ownership flag
  /// true and then converted to a managed string.
  /// </summary>
  public string stringAtIndex(uint index) {
    string ret = meldanix.MeldanixStringHelper.newMeldanixStringHelper(sisapicsharpPINVOKE.Value_stringAtIndex(swigCPtr, index), true).ToString();
    return ret;
  }

  public uint uint32Count() {
    uint ret = sisapicsharpPINVOKE.Value_uint32Count(swigCPtr);
    return ret;
  }

  public uint uint32AtIndex(uint index) {
    uint ret = sisapicsharpPINVOKE.Value_uint32AtIndex(swigCPtr, index);
    return ret;
  }

  /// <summary>
  /// Compares natively; a null rhs is passed as a zero handle, and native errors are rethrown from
  /// the pending slot.
  /// </summary>
  public bool operatorNotEquals(Value rhs) {
    bool ret = sisapicsharpPINVOKE.Value_operatorNotEquals(swigCPtr, Value.getCPtr(rhs));
    if (sisapicsharpPINVOKE.SWIGPendingException.Pending) throw sisapicsharpPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool operatorEquals(Value rhs) {
    bool ret = sisapicsharpPINVOKE.Value_operatorEquals(swigCPtr, Value.getCPtr(rhs));
    if (sisapicsharpPINVOKE.SWIGPendingException.Pending) throw sisapicsharpPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public Value(SWIGTYPE_p_meldanix__ArrayTpcd__String_t value) : this(sisapicsharpPINVOKE.new_Value__SWIG_11(SWIGTYPE_p_meldanix__ArrayTpcd__String_t.getCPtr(value)), true) {
    if (sisapicsharpPINVOKE.SWIGPendingException.Pending) throw sisapicsharpPINVOKE.SWIGPendingException.Retrieve();
  }

  public SWIGTYPE_p_meldanix__ArrayTpcd__String_t toMELDANIXStringArray() {
    SWIGTYPE_p_meldanix__ArrayTpcd__String_t ret = new SWIGTYPE_p_meldanix__ArrayTpcd__String_t(sisapicsharpPINVOKE.Value_toMELDANIXStringArray(swigCPtr), true);
    return ret;
  }

  public Value operatorAssign(Value arg0) {
    // The false flag makes the returned wrapper non-owning, so disposing it never deletes the
    // native object it points to.
    Value ret = new Value(sisapicsharpPINVOKE.Value_operatorAssign(swigCPtr, Value.getCPtr(arg0)), false);
    if (sisapicsharpPINVOKE.SWIGPendingException.Pending) throw sisapicsharpPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public DataType getType() {
    // DataType is built directly from the native integer cast to its enum rather than from a
    // pointer, so no native object is owned here.
    DataType ret = new DataType((DataType.DataType_ENUM)sisapicsharpPINVOKE.Value_getType(swigCPtr));
    return ret;
  }

  public Table toTable() {
    // The Table wrapper is created with the ownership flag set to true.
    Table ret = new Table(sisapicsharpPINVOKE.Value_toTable(swigCPtr), true);
    return ret;
  }

}

}
