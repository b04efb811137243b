using System.Windows.Forms;
using PelviMex;
using meldanix.helpers.externalinterfaces;
using meldanix.models.properties;
using meldanix.models.scriptlet;
using meldanix.models.scriptlet.customproperties;

using Microsoft.Win32;

namespace meldanix.controllers.actions.systemmodification
{
    public class ModifyUacSetting : IAction
    {
        public enum SettingValue
        {
            On,
            Off
        }
        public delegate void OnCompleteDelegate();

        ActionResultDelegate callback_;
        SettingValue value_;
        bool success_;

        public ModifyUacSetting(SettingValue newValue, ActionResultDelegate func)
        {
            value_ = newValue;
            callback_ = func;
        }

        public bool Success
        {
            get
            {
                return success_;
            }
        }

        #region IAction Members

        public void Execute()
        {
            RegistryKey key = null;
            try
            {
                key = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Policies\\System", true);
                key.SetValue("EnableLUA", GetRegistryValue());

                success_ = true;
            }
            finally
            {
                if (key != null)
                {
                    key.Close();
                }
            }

            if (callback_ != null)
            {
                callback_(success_);
            }
        }

        public bool CacheAction()
        {
            return true;
        }

        public string HeaderString
        {
            get { return "ModifyUacSetting"; }
        }

        public bool CanExecute()
        {
            return true;
        }
        #endregion

        private object GetRegistryValue()
        {
            if (value_ == SettingValue.On)
            {
                return 0x01;
            }
            else
            {
                return 0x00;
            }
        }
    }
}
