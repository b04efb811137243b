// Stand-in for the native asapi module behind 003's proxies Table and TableCell (not this
// program's code): each handle names a managed TableImp or CellImp in SwigHandles.
using System;
using System.Linq;
using System.Runtime.InteropServices;
using meldanix;

namespace asapi
{
    internal static class asapicsharpPINVOKE
    {
        public class SWIGPendingException : meldanix.SwigPendingException
        {
        }

        private static TableImp T(HandleRef h)
        {
            return SwigHandles.Get<TableImp>(h) ?? new TableImp();
        }

        private static CellImp C(HandleRef h)
        {
            return SwigHandles.Get<CellImp>(h) ?? new CellImp { Value = new ValueImp(DataType.DataType_ENUM.DataType_ENUM_NULL, null) };
        }

        public static void delete_Table(HandleRef h) { SwigHandles.Delete(h); }
        public static IntPtr new_Table(HandleRef other) { return SwigHandles.New(T(other).Copy()); }
        public static IntPtr new_Table__SWIG_1() { return SwigHandles.New(new TableImp()); }
        public static ushort Table_getRows(HandleRef h) { return T(h).Rows; }
        public static ushort Table_getCols(HandleRef h) { return T(h).Cols; }
        public static IntPtr Table_toHTML(HandleRef h) { return SwigHandles.New(T(h).ToHtml()); }
        public static IntPtr Table_toText(HandleRef h) { return SwigHandles.New(T(h).ToText()); }
        public static IntPtr Table_getMELDANIXTable(HandleRef h) { return h.Handle; }
        public static uint Table_getCellCount(HandleRef h) { return (uint)T(h).Cells.Count; }

        public static IntPtr Table_getCell(HandleRef h, ushort row, ushort column)
        {
            CellImp c = T(h).Cell(row, column);
            if (c == null)
            {
                sisapicsharpPINVOKE.SWIGPendingException.Set(new ArgumentOutOfRangeException("row", "No cell at " + row + "," + column));
            }
            return SwigHandles.New(c);
        }

        public static IntPtr Table_getCellAtIndex(HandleRef h, uint i)
        {
            return SwigHandles.New(T(h).Cells.ElementAtOrDefault((int)i));
        }

        public static bool Table_diffAgainst(HandleRef h, HandleRef old, HandleRef added, HandleRef deleted, HandleRef modified, int headerRows)
        {
            TableList list = SwigHandles.Get<TableList>(modified);
            return T(h).DiffAgainst(T(old), T(added), T(deleted), list == null ? new System.Collections.Generic.List<TableImp>() : list.Items, headerRows);
        }

        public static void delete_TableCell(HandleRef h) { SwigHandles.Delete(h); }
        public static IntPtr new_TableCell(HandleRef other) { return SwigHandles.New(C(other).Copy()); }

        /// <summary>The value belongs to the cell: its handle is made once and kept.</summary>
        public static IntPtr TableCell_getValue(HandleRef h)
        {
            CellImp c = C(h);
            lock (c)
            {
                if (c.ValueHandle == IntPtr.Zero)
                {
                    c.ValueHandle = SwigHandles.New(c.Value);
                }
                return c.ValueHandle;
            }
        }

        public static bool TableCell_isHeader(HandleRef h) { return C(h).Header; }
        public static ushort TableCell_getRowSpan(HandleRef h) { return C(h).RowSpan; }
        public static ushort TableCell_getColSpan(HandleRef h) { return C(h).ColSpan; }
        public static ushort TableCell_getRow(HandleRef h) { return C(h).Row; }
        public static ushort TableCell_getColumn(HandleRef h) { return C(h).Col; }
        public static IntPtr TableCell_getIdentifierString(HandleRef h) { return SwigHandles.New(C(h).Row + "," + C(h).Col); }
        public static int TableCell_getAlignment(HandleRef h) { return C(h).Alignment; }
    }
}
