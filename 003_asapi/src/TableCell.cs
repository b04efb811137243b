/*
 * Wraps one native table cell and exposes its position, spans, header flag, alignment, value and
 * identifier through native calls, each followed by a check that rethrows a pending native error.
 * An owned pointer is deleted once, on Dispose or finalization, and Dispose leaves a zero handle
 * behind. The value returned is borrowed rather than owned.
 */
namespace asapi {

using System;
using System.Runtime.InteropServices;

public class TableCell : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// Set only for wrappers that must delete the native cell; it is cleared before the delete, so
  /// repeated Dispose calls are harmless.
  /// </summary>
  protected bool swigCMemOwn;

  internal TableCell(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(TableCell obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~TableCell() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      // A wrapper made with ownership false skips the delete and only clears its handle.
      if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
        swigCMemOwn = false;
        asapicsharpPINVOKE.delete_TableCell(swigCPtr);
      }
      swigCPtr = new HandleRef(null, IntPtr.Zero);
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// Makes a native copy of the given cell; the new wrapper owns that copy, and a null argument is
  /// passed as a zero pointer.
  /// </summary>
  public TableCell(TableCell rhs) : this(asapicsharpPINVOKE.new_TableCell(TableCell.getCPtr(rhs)), true) {
    if (asapicsharpPINVOKE.SWIGPendingException.Pending) throw asapicsharpPINVOKE.SWIGPendingException.Retrieve();
  }

  public Value getValue() {
    // Created with ownership false, so the Value wrapper never deletes the native value.
    Value ret = new Value(asapicsharpPINVOKE.TableCell_getValue(swigCPtr), false);
    if (asapicsharpPINVOKE.SWIGPendingException.Pending) throw asapicsharpPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool isHeader() {
    bool ret = asapicsharpPINVOKE.TableCell_isHeader(swigCPtr);
    if (asapicsharpPINVOKE.SWIGPendingException.Pending) throw asapicsharpPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public ushort getRowSpan() {
    ushort ret = asapicsharpPINVOKE.TableCell_getRowSpan(swigCPtr);
    if (asapicsharpPINVOKE.SWIGPendingException.Pending) throw asapicsharpPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public ushort getColSpan() {
    ushort ret = asapicsharpPINVOKE.TableCell_getColSpan(swigCPtr);
    if (asapicsharpPINVOKE.SWIGPendingException.Pending) throw asapicsharpPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public ushort getRow() {
    ushort ret = asapicsharpPINVOKE.TableCell_getRow(swigCPtr);
    if (asapicsharpPINVOKE.SWIGPendingException.Pending) throw asapicsharpPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public ushort getColumn() {
    ushort ret = asapicsharpPINVOKE.TableCell_getColumn(swigCPtr);
    if (asapicsharpPINVOKE.SWIGPendingException.Pending) throw asapicsharpPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public string getIdentifierString() {
    // The native string is wrapped with ownership true and converted to a managed string before
    // the error check.
    string ret = meldanix.MeldanixStringHelper.newMeldanixStringHelper(asapicsharpPINVOKE.TableCell_getIdentifierString(swigCPtr), true).ToString();
    if (asapicsharpPINVOKE.SWIGPendingException.Pending) throw asapicsharpPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public TableCell.CELL_DATA_ALIGNMENT getAlignment() {
    // Casts the native integer straight to the enum, so a number outside 1 to 3 gives an unnamed
    // enum value rather than an error.
    TableCell.CELL_DATA_ALIGNMENT ret = (TableCell.CELL_DATA_ALIGNMENT)asapicsharpPINVOKE.TableCell_getAlignment(swigCPtr);
    if (asapicsharpPINVOKE.SWIGPendingException.Pending) throw asapicsharpPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Numbering starts at 1, so the default value 0 matches no named member.
  /// </summary>
  public enum CELL_DATA_ALIGNMENT {
    ALIGNMENT_LEFT = 1,
    ALIGNMENT_CENTER = 2,
    ALIGNMENT_RIGHT = 3
  }
}

}
