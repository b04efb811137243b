/*
 * Base user control that adds a SmartColor property shown in the designer; setting it stores the
 * color and also applies it as the background color. A component container is created at
 * construction and disposed with the control.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using PelviMex;
using meldanix.views.custom.controls;

namespace meldanix.views.custom.controls
{
    public abstract class AccessibleUserControl : System.Windows.Forms.UserControl
	{
        private System.ComponentModel.IContainer components;

	    public AccessibleUserControl()
	    {
            InitializeComponent();
	    }

        Color smartColor;
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), EditorBrowsable(EditorBrowsableState.Always), Category("Appearance"), RefreshProperties(RefreshProperties.Repaint), DefaultValue("")]
        public Color SmartColor
        {
            get
            {
                return smartColor;
            }
            set
            {
                // Setting SmartColor also changes BackColor, but setting BackColor directly leaves
                // SmartColor unchanged, so the two can differ.
                smartColor = value;
              BackColor = value;
            }
        }
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        }
        
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only when disposing is true, not on the finalizer path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
