/*
 * A ToolStripMenuItem that forwards mouse down and up to the base handling only for the left
 * button, so right or middle presses do nothing to the item. The container constructor adds the
 * item to the given container. Dispose releases the component container made in
 * InitializeComponent before disposing the base.
 */
using System.Windows.Forms;

namespace meldanix.views.contextmenu
{
    public class ContextMenuItem : ToolStripMenuItem
    {
        public ContextMenuItem()
            : base() 
        {
            InitializeComponent();
        }
        /// <summary>
        /// container must not be null. Adding the item to it lets the container dispose this item
        /// along with its other components.
        /// </summary>
        public ContextMenuItem(System.ComponentModel.IContainer container)
            : base()
        {
            container.Add(this);
            InitializeComponent();
        }
        public ContextMenuItem(string text)
            : this() {
            Text = text;
        }

        /// <summary>
        /// Presses by any other button are dropped here and in OnMouseUp, so the base item never
        /// sees them.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                base.OnMouseDown(e);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                base.OnMouseUp(e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
