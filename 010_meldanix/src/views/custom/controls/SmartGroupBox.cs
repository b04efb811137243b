/*
 * Group box whose text color comes from the application's forecolor setting at construction. If
 * reading that setting throws, the exception is logged at info level and the default color stays.
 */
using System;
using System.Windows.Forms;

using meldanix.interfaces;

namespace meldanix.views.custom.controls
{
    public class SmartGroupBox : GroupBox
    {
        private static readonly MeldanixLog LOG = meldanix.interfaces.MeldanixLog.GetLogger(typeof(SmartGroupBox));

        public SmartGroupBox() : base()
        {
            try
            {
                this.ForeColor = meldanix.models.properties.AppSetting.COLOR_FORECOLOR_TEXT.ColorValue;
            }
            catch (Exception e)
            {
                LOG.Info("Swallowed exception: " + e);
            }
        }
    }
}
