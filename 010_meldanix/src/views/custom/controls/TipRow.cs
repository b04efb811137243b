/*
 * A Windows Forms user control that cannot be built through its only constructor, which always
 * throws an ApplicationException so callers have to use the specific tip row controls instead.
 */
using System;
using System.Windows.Forms;

using asapi;
using log4net;

namespace meldanix.views.custom.controls
{
    public class TipRow : UserControl
    {
        private static ILog __log = null;
        /// <summary>
        /// The logger is created on first access and then reused by every later call.
        /// </summary>
        private static ILog LOG
        {
            get
            {
                if (__log == null)
                {
                    __log = LogManager.GetLogger(typeof(TipRow));
                }

                return __log;
            }

        }

        [Obsolete("Use specific tip rows directly. This generic object is deprecated")]
        public TipRow(Tip tip)
        {
            throw new ApplicationException("This object should not be created, and will be deprecated");
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer container, when there is one, before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TipRow
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.Name = "TipRow";
            this.Size = new System.Drawing.Size(429, 25);
            this.ResumeLayout(false);

        }
    }
}
