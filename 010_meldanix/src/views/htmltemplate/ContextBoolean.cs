/*
 * Boolean template value that cannot be changed after construction. IsTrue exposes it, Clone
 * copies it, and DebugString prints TRUE or FALSE after a [BOOLEAN] tag, ignoring the indentation
 * argument.
 */
using System;

namespace meldanix.views.htmltemplate {
    public class ContextBoolean : ICloneable, IContextVariable {
        private bool val;

        public ContextBoolean(bool val) {
            this.val = val;
        }

        public bool IsTrue {
            get { return val; }
        }
        #region ICloneable Members

        public object Clone() {
            return new ContextBoolean(val);
        }

        #endregion

        #region IContextVariable Members

        public string DebugString(string indentation) {
            if (val) {
                return "[BOOLEAN] TRUE";
            } else {
                return "[BOOLEAN] FALSE";
            }
        }

        #endregion
    }
}
