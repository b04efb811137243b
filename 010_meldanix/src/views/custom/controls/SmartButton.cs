using System;
using System.ComponentModel;
using System.Windows.Forms;
using meldanix.controllers;
using meldanix.helpers.Utilities;
using meldanix.interfaces;
using meldanix.views.custom.utilities;
using meldanix.views.custom.utilities.DialogStyle;

namespace meldanix.views.custom.controls
{
    /// <summary>
    /// Button with the app's SmartFont, a tooltip, dialog styling and high-contrast colours, like
    /// the other Smart controls.
    /// </summary>
    public class SmartButton : Button, IDialogStyleSupported
    {
        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(SmartButton));

        private readonly ToolTip toolTip = new ToolTip();
        private readonly HighContrastManager hcm = new HighContrastManager();
        private SmartFont smartFont = new SmartFont();
        private bool applyDialogStyle = true;
        private bool dialogStyle;

        public SmartButton()
        {
            base.Font = smartFont.Font;
            toolTip.ShowAlways = true;
            try
            {
                MainController.Instance.ViewController.MessageFilter.DisplaySettingsChanged +=
                    MessageFilter_DisplaySettingsChanged;
                hcm.DisplayColorScheme(this);
            }
            catch (Exception e)
            {
                LOG.Info("Swallowed exception: " + e);
            }
        }

        private void MessageFilter_DisplaySettingsChanged(object sender, EventArgs e)
        {
            hcm.DisplayColorScheme(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    MainController.Instance.ViewController.MessageFilter.DisplaySettingsChanged -=
                        MessageFilter_DisplaySettingsChanged;
                }
                catch (Exception e)
                {
                    LOG.Info("Swallowed exception: " + e);
                }
            }
            base.Dispose(disposing);
        }

        [Browsable(true), Category("Appearance"), DefaultValue(""),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string ToolTipText
        {
            get { return toolTip.GetToolTip(this); }
            set { toolTip.SetToolTip(this, value); }
        }

        [Browsable(true), Category("Appearance"),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SmartFont SmartFont
        {
            get { return smartFont; }
            set
            {
                smartFont = value;
                base.Font = value.Font;
            }
        }

        public bool DialogStyle
        {
            get { return dialogStyle; }
            set { dialogStyle = value; }
        }

        public bool ApplyDialogStyle
        {
            get { return applyDialogStyle; }
            set { applyDialogStyle = value; }
        }

        public bool ApplyDialogStyleToChildren { get { return true; } }
    }
}
