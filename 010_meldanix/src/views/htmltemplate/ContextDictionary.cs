/*
 * Nested named map of template values. It deep-copies by cloning each value and prints itself as
 * an indented block for debug output.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace meldanix.views.htmltemplate {
    public class ContextDictionary : Dictionary<string, ICloneable> , ICloneable, IContextVariable {

        #region ICloneable Members

        public object Clone() {
            ContextDictionary dict = new ContextDictionary();
            foreach (string key in Keys) {
                dict[key] = (ICloneable) this[key].Clone();
            }
            return dict;
        }
        #endregion ICloneable Members

        #region IContextVariable Members

        /// <summary>
        /// The block opens with a newline so it starts below the caller's "key : " prefix. Entries
        /// sit two spaces past the braces and nested values get four more, so with indentation "" a
        /// child dictionary's braces sit at four spaces.
        /// </summary>
        public string DebugString(string indentation) {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("\n" + indentation + "{");
            foreach (string key in Keys) {
                if(this[key] is IContextVariable) {
                    IContextVariable obj = (IContextVariable) this[key];
                    sb.AppendLine(indentation + "  " + key + " : " + obj.DebugString(indentation + "    "));
                } else {
                    sb.AppendLine(indentation + "  " + key + " : " + this[key].ToString());
                }
            }
            sb.AppendLine(indentation + "}");
            return sb.ToString();
        }

        #endregion IContextVariable Members
    }
}
