// Stand-in for the native values, tables, capabilities and tips of the diagnostic engine (not this
// program's code): the managed objects behind the handles that the SWIG proxies hold.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace asapi
{
    internal class ValueImp
    {
        public DataType.DataType_ENUM Type;
        public object Data;

        public ValueImp(DataType.DataType_ENUM type, object data)
        {
            Type = type;
            Data = data;
        }

        public ValueImp Copy()
        {
            TableImp t = Data as TableImp;
            return new ValueImp(Type, t != null ? t.Copy() : Data);
        }

        public string[] Strings
        {
            get
            {
                var a = Data as System.Collections.IEnumerable;
                return Data is string || a == null ? new string[0] : a.Cast<object>().Select(o => Convert.ToString(o, CultureInfo.InvariantCulture)).ToArray();
            }
        }

        public double Number
        {
            get
            {
                if (Data is bool)
                {
                    return (bool)Data ? 1 : 0;
                }
                double d;
                return Data is IConvertible && double.TryParse(Convert.ToString(Data, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out d) ? d : 0;
            }
        }

        public bool Bool
        {
            get
            {
                string s = Data as string;
                return s != null ? s.Equals("true", StringComparison.OrdinalIgnoreCase) || s == "1" : Number != 0;
            }
        }

        public override string ToString()
        {
            if (Data == null)
            {
                return string.Empty;
            }
            if (Data is TableImp)
            {
                return ((TableImp)Data).ToText();
            }
            if (Data is bool)
            {
                return (bool)Data ? "true" : "false";
            }
            if (Data is string || !(Data is System.Collections.IEnumerable))
            {
                return Convert.ToString(Data, CultureInfo.InvariantCulture);
            }
            return string.Join(", ", Strings);
        }

        public bool SameAs(ValueImp o)
        {
            return o != null && Type == o.Type && ToString() == o.ToString();
        }

        /// <summary>Parses a value of the machine description: the type name and its text.</summary>
        public static ValueImp Parse(string type, string text, IEnumerable<string> items)
        {
            switch ((type ?? "string").ToLowerInvariant())
            {
                case "bool": return new ValueImp(DataType.DataType_ENUM.DataType_ENUM_BOOL, text == "1" || "true".Equals(text, StringComparison.OrdinalIgnoreCase));
                case "int32": return new ValueImp(DataType.DataType_ENUM.DataType_ENUM_INT32, int.Parse(text, CultureInfo.InvariantCulture));
                case "uint32": return new ValueImp(DataType.DataType_ENUM.DataType_ENUM_UINT32, uint.Parse(text, CultureInfo.InvariantCulture));
                case "double": return new ValueImp(DataType.DataType_ENUM.DataType_ENUM_DOUBLE, double.Parse(text, CultureInfo.InvariantCulture));
                case "strings": return new ValueImp(DataType.DataType_ENUM.DataType_ENUM_ARRAY_STRING, items.ToArray());
                case "uint32s": return new ValueImp(DataType.DataType_ENUM.DataType_ENUM_ARRAY_UINT32, items.Select(i => uint.Parse(i, CultureInfo.InvariantCulture)).ToArray());
                default: return new ValueImp(DataType.DataType_ENUM.DataType_ENUM_STRING, text ?? string.Empty);
            }
        }
    }

    internal class CellImp
    {
        public ushort Row, Col, RowSpan = 1, ColSpan = 1;
        public bool Header;
        public int Alignment = 1;
        public ValueImp Value;
        public IntPtr ValueHandle;

        public CellImp Copy()
        {
            return new CellImp { Row = Row, Col = Col, RowSpan = RowSpan, ColSpan = ColSpan, Header = Header, Alignment = Alignment, Value = Value.Copy() };
        }
    }

    internal class TableImp
    {
        public readonly List<CellImp> Cells = new List<CellImp>();

        public ushort Rows
        {
            get { return (ushort)(Cells.Count == 0 ? 0 : Cells.Max(c => c.Row + c.RowSpan)); }
        }

        public ushort Cols
        {
            get { return (ushort)(Cells.Count == 0 ? 0 : Cells.Max(c => c.Col + c.ColSpan)); }
        }

        public TableImp Copy()
        {
            TableImp t = new TableImp();
            t.Cells.AddRange(Cells.Select(c => c.Copy()));
            return t;
        }

        public CellImp Cell(int row, int col)
        {
            return Cells.FirstOrDefault(c => row >= c.Row && row < c.Row + c.RowSpan && col >= c.Col && col < c.Col + c.ColSpan);
        }

        public string Text(int row, int col)
        {
            CellImp c = Cell(row, col);
            return c == null ? string.Empty : c.Value.ToString();
        }

        public void AddRow(IList<string> texts, bool header)
        {
            ushort row = Rows;
            for (int i = 0; i < texts.Count; i++)
            {
                Cells.Add(new CellImp { Row = row, Col = (ushort)i, Header = header, Value = new ValueImp(DataType.DataType_ENUM.DataType_ENUM_STRING, texts[i]) });
            }
        }

        public string[] RowTexts(int row)
        {
            return Enumerable.Range(0, Cols).Select(c => Text(row, c)).ToArray();
        }

        public string ToText()
        {
            StringBuilder sb = new StringBuilder();
            for (int r = 0; r < Rows; r++)
            {
                sb.AppendLine(string.Join("\t", RowTexts(r)));
            }
            return sb.ToString();
        }

        public string ToHtml()
        {
            StringBuilder sb = new StringBuilder("<table>");
            for (int r = 0; r < Rows; r++)
            {
                sb.Append("<tr>");
                foreach (CellImp c in Cells.Where(c => c.Row == r).OrderBy(c => c.Col))
                {
                    string tag = c.Header ? "th" : "td";
                    sb.AppendFormat("<{0} rowspan=\"{1}\" colspan=\"{2}\">{3}</{0}>", tag, c.RowSpan, c.ColSpan, System.Net.WebUtility.HtmlEncode(c.Value.ToString()));
                }
                sb.Append("</tr>");
            }
            return sb.Append("</table>").ToString();
        }

        /// <summary>
        /// Compares this (new) table with an older one, rows keyed by their first column after the
        /// given number of header rows: added and deleted rows go under a copy of the header,
        /// each modified row becomes a table of header, old row and new row.
        /// </summary>
        public bool DiffAgainst(TableImp old, TableImp added, TableImp deleted, List<TableImp> modified, int headerRows)
        {
            var header = Enumerable.Range(0, Math.Min(headerRows, (int)Rows)).Select(RowTexts).ToList();
            foreach (var h in header)
            {
                added.AddRow(h, true);
                deleted.AddRow(h, true);
            }
            var mine = Enumerable.Range(headerRows, Math.Max(0, Rows - headerRows)).Select(RowTexts).ToList();
            var theirs = Enumerable.Range(headerRows, Math.Max(0, old.Rows - headerRows)).Select(old.RowTexts).ToList();
            bool changed = false;
            foreach (var row in mine)
            {
                var before = theirs.FirstOrDefault(o => o[0] == row[0]);
                if (before == null)
                {
                    added.AddRow(row, false);
                    changed = true;
                }
                else if (!before.SequenceEqual(row))
                {
                    TableImp m = new TableImp();
                    m.AddRow(header.Count > 0 ? header[0] : row.Select((x, i) => i.ToString(CultureInfo.InvariantCulture)).ToArray(), true);
                    m.AddRow(before, false);
                    m.AddRow(row, false);
                    modified.Add(m);
                    changed = true;
                }
            }
            foreach (var row in theirs.Where(o => !mine.Any(n => n[0] == o[0])))
            {
                deleted.AddRow(row, false);
                changed = true;
            }
            return changed;
        }
    }

    internal class CapabilityImp
    {
        public readonly HashSet<DeviceCapability.DeviceCapability_ENUM> Set = new HashSet<DeviceCapability.DeviceCapability_ENUM>();
        public static string IconBasePath = string.Empty;

        public CapabilityImp(IEnumerable<DeviceCapability.DeviceCapability_ENUM> caps)
        {
            Set.UnionWith(caps);
        }

        /// <summary>Reads names such as "HardDrive" or "HardDrive|SMART" (also with ',' or ';'); unknown or no names give INVALID.</summary>
        public static CapabilityImp Parse(string text, bool caseMatters)
        {
            var caps = new List<DeviceCapability.DeviceCapability_ENUM>();
            foreach (string name in (text ?? string.Empty).Split(new[] { '|', ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                DeviceCapability.DeviceCapability_ENUM e;
                caps.Add(Enum.TryParse(name + "_VAL", !caseMatters, out e) ? e : DeviceCapability.DeviceCapability_ENUM.INVALID_VAL);
            }
            return new CapabilityImp(caps.Count > 0 ? caps : new List<DeviceCapability.DeviceCapability_ENUM> { DeviceCapability.DeviceCapability_ENUM.INVALID_VAL });
        }

        public IEnumerable<DeviceCapability.DeviceCapability_ENUM> Primitives
        {
            get { return Set.OrderBy(e => e); }
        }

        public bool IsCapable(CapabilityImp type)
        {
            if (type == null || type.Set.Count == 0 || Set.Contains(DeviceCapability.DeviceCapability_ENUM.INVALID_VAL))
            {
                return false;
            }
            return type.Set.Contains(DeviceCapability.DeviceCapability_ENUM.ALL_VAL) || type.Set.All(Set.Contains);
        }

        public static string Name(DeviceCapability.DeviceCapability_ENUM e)
        {
            string s = e.ToString();
            return s.EndsWith("_VAL") ? s.Substring(0, s.Length - 4) : s;
        }

        public override string ToString()
        {
            return string.Join("|", Primitives.Select(Name));
        }

        public string IconName()
        {
            string name = Set.Count == 0 ? "NIL" : Name(Primitives.Last());
            return string.IsNullOrEmpty(IconBasePath) ? name : IconBasePath + @"\" + name;
        }

        public string Description()
        {
            return string.Join(", ", Primitives.Select(e => System.Text.RegularExpressions.Regex.Replace(Name(e), "([a-z0-9])([A-Z])", "$1 $2")));
        }

        public override bool Equals(object obj)
        {
            CapabilityImp o = obj as CapabilityImp;
            return o != null && Set.SetEquals(o.Set);
        }

        public override int GetHashCode()
        {
            return Set.Count;
        }
    }

    internal class TipImp
    {
        public string Key = string.Empty, Title = string.Empty, Text = string.Empty, ExtendedText = string.Empty;
        public TipType.TipType_ENUM Type = TipType.TipType_ENUM.TEXT_TIP_VAL;

        public override string ToString()
        {
            return Title + ": " + Text;
        }
    }
}
