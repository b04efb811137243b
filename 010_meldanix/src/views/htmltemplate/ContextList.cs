/*
 * Ordered list of template values that prints itself inside brackets for debug output, using the
 * same indentation scheme as ContextDictionary.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace meldanix.views.htmltemplate {
    public class ContextList : List<ICloneable>, ICloneable, IContextVariable {
        #region ICloneable Members

        /// <summary>
        /// The new list holds the same item references, so items are not cloned and changes to a
        /// mutable item show in both lists.
        /// </summary>
        public object Clone() {
            ContextList list = new ContextList();
            foreach (ICloneable item in this) {
                list.Add(item);
            }
            return list;
        }

        #endregion ICloneable Members

        #region IContextVariable Members

        public string DebugString(string indentation) {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("\n" + indentation + "[");
            // Items are read as object, so items that do not implement IContextVariable fall back
            // to ToString.
            foreach (object item in this) {
                if (item is IContextVariable) {
                    IContextVariable contextItem = item as IContextVariable;
                    sb.AppendLine(indentation + "  " + contextItem.DebugString(indentation + "    "));
                } else {
                    sb.AppendLine(indentation + "  " + item.ToString());
                }
            }
            sb.AppendLine(indentation + "]");
            return sb.ToString();
        }

        #endregion IContextVariable Members
    }
}
