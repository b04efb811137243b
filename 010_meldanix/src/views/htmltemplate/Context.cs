/*
 * Holds template variables by name as a map of cloneable values. AddToClone and RemoveToClone
 * return changed deep copies, so the original context stays as it was. ToString lists each entry,
 * using DebugString for IContextVariable values.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace meldanix.views.htmltemplate {
    public class Context : Dictionary<string, ICloneable>, ICloneable {
        /// <summary>
        /// Add throws if the key already exists, because the copy carries every key of this
        /// context.
        /// </summary>
        public Context AddToClone(string key, ICloneable val) {
            Context ret = (Context) Clone();
            ret.Add(key, val);
            return ret;
        }

        public Context RemoveToClone(string key) {
            Context ret = (Context) Clone();
            ret.Remove(key);
            return ret;
        }

        #region ICloneable Members

        /// <summary>
        /// Each value's own Clone decides how deep the copy goes. A null value would throw here.
        /// </summary>
        public object Clone() {
            Context ret = new Context();
            foreach (string key in Keys) {
                ret[key] = (ICloneable) this[key].Clone();
            }
            return ret;
        }

        #endregion ICloneable Members

        public override string ToString() {
            StringBuilder sb = new StringBuilder();
            foreach (string key in Keys) {
                if (this[key] is IContextVariable) {
                    IContextVariable obj = (IContextVariable) this[key];
                    sb.AppendLine(key + " : " + obj.DebugString("  "));
                } else {
                    sb.AppendLine(key + " : " + this[key].ToString());
                }
            }
            return sb.ToString();
        }
    }
}
