/*
 * Wraps a native table and forwards each query to a native entry point, and most calls then check
 * for a native error left pending and rethrow it as a managed exception. A wrapper that owns its
 * pointer deletes it once, on Dispose or finalization, and Dispose then zeroes the handle, so
 * later calls pass a zero pointer. Cells come back in wrappers that own their native objects,
 * while the raw table pointer comes back borrowed.
 */
namespace asapi {

using System;
using System.Runtime.InteropServices;

public class Table : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// True only when this wrapper must delete the native table; it is cleared before the delete, so
  /// a second Dispose or the finalizer does nothing.
  /// </summary>
  protected bool swigCMemOwn;

  internal Table(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(Table obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~Table() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      // Deletes only when a pointer exists and is owned; a borrowed wrapper just drops its handle.
      if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
        swigCMemOwn = false;
        asapicsharpPINVOKE.delete_Table(swigCPtr);
      }
      swigCPtr = new HandleRef(null, IntPtr.Zero);
      // After an explicit Dispose this stops the finalizer from running Dispose again.
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// Copies the table through native code; a null argument is passed as a zero pointer.
  /// </summary>
  public Table(Table arg0) : this(asapicsharpPINVOKE.new_Table(Table.getCPtr(arg0)), true) {
    if (asapicsharpPINVOKE.SWIGPendingException.Pending) throw asapicsharpPINVOKE.SWIGPendingException.Retrieve();
  }

  public ushort getRows() {
    ushort ret = asapicsharpPINVOKE.Table_getRows(swigCPtr);
    if (asapicsharpPINVOKE.SWIGPendingException.Pending) throw asapicsharpPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public ushort getCols() {
    ushort ret = asapicsharpPINVOKE.Table_getCols(swigCPtr);
    if (asapicsharpPINVOKE.SWIGPendingException.Pending) throw asapicsharpPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public string toHTML() {
    string ret = meldanix.MeldanixStringHelper.newMeldanixStringHelper(asapicsharpPINVOKE.Table_toHTML(swigCPtr), true).ToString();
    if (asapicsharpPINVOKE.SWIGPendingException.Pending) throw asapicsharpPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public string toText() {
    string ret = meldanix.MeldanixStringHelper.newMeldanixStringHelper(asapicsharpPINVOKE.Table_toText(swigCPtr), true).ToString();
    if (asapicsharpPINVOKE.SWIGPendingException.Pending) throw asapicsharpPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public TableCell getCell(ushort row, ushort column) {
    // The returned cell wrapper owns its native object and deletes it when disposed or finalized.
    TableCell ret = new TableCell(asapicsharpPINVOKE.Table_getCell(swigCPtr, row, column), true);
    if (asapicsharpPINVOKE.SWIGPendingException.Pending) throw asapicsharpPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public SWIGTYPE_p_meldanix__Table getMELDANIXTable() {
    // Created with ownership false, so the returned wrapper never deletes this native pointer.
    SWIGTYPE_p_meldanix__Table ret = new SWIGTYPE_p_meldanix__Table(asapicsharpPINVOKE.Table_getMELDANIXTable(swigCPtr), false);
    if (asapicsharpPINVOKE.SWIGPendingException.Pending) throw asapicsharpPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint getCellCount() {
    uint ret = asapicsharpPINVOKE.Table_getCellCount(swigCPtr);
    if (asapicsharpPINVOKE.SWIGPendingException.Pending) throw asapicsharpPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public TableCell getCellAtIndex(uint cellIndex) {
    // The index is passed through unchecked; any range check happens on the native side.
    TableCell ret = new TableCell(asapicsharpPINVOKE.Table_getCellAtIndex(swigCPtr, cellIndex), true);
    if (asapicsharpPINVOKE.SWIGPendingException.Pending) throw asapicsharpPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public Table() : this(asapicsharpPINVOKE.new_Table__SWIG_1(), true) {
  }

  public bool diffAgainst(Table oldTable, Table newItems, Table deletedItems, TableList modifiedItems, int headerRows) {
    // All four tables are passed as handles along with the header row count; a null argument
    // becomes a zero pointer, and the native boolean is returned as is.
    bool ret = asapicsharpPINVOKE.Table_diffAgainst(swigCPtr, Table.getCPtr(oldTable), Table.getCPtr(newItems), Table.getCPtr(deletedItems), TableList.getCPtr(modifiedItems), headerRows);
    if (asapicsharpPINVOKE.SWIGPendingException.Pending) throw asapicsharpPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
