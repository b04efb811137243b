/*
 * Builds an advanced-settings pane with an enable checkbox, a description that ends in a clickable
 * link, and a country drop-down filled from a comma-separated list of hex culture identifiers,
 * grouped by region display name. Each change to the checkbox or the drop-down raises
 * SavableUpdated with the value of Savable, which compares the current choices with the stored
 * Tonopah settings. Save writes the checkbox to InternetAccess.IsAllowed and the chosen country's
 * first identifier to TonopahSettings. Reset loads the stored settings back into the controls, and
 * the constructor calls it last.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using meldanix.controllers;
using meldanix.controllers.actions.utility;
using meldanix.controllers.tonopah;
using meldanix.models.properties;
using meldanix.views.custom.controls;
using meldanix.views.custom.utilities;

namespace meldanix.views.pages.advancedtools
{
    public partial class TonopahSettingsPane : UserControl, IApplicationSettingPane
    {
        /// <summary>
        /// Maps each region display name to every identifier that produced it, so ids sharing one
        /// name become a single drop-down entry. Being sorted by key, it also fixes the order of
        /// the drop-down items.
        /// </summary>
        SortedList<string, List<int>> regions = new SortedList<string, List<int>>();

        private event EventHandler<SavableUpdateEventArgs> SavableUpdatedHandler;        
        
        public TonopahSettingsPane()
        {
            InitializeComponent();

            LoadCountries();

            enableCheckBox.Text = GetLocalizedString("settings.Tonopah.EnableText");
            enableCheckBox.SmartFont = new SmartFont(SmartFontSize.Small_1, SmartFontStyle.Bold);
            
            descriptionLabelLink.Text = GetLocalizedString("settings.Tonopah.Description") + " ";
            descriptionLabelLink.SmartFont = new SmartFont(SmartFontSize.Small_1);
            // Marks where the learn-more text starts, so LinkArea makes only that tail a link. For
            // example, "Text." plus the added space is 6 characters, so the link begins at index
            // 6.
            int lengthup = descriptionLabelLink.Text.Length;
            descriptionLabelLink.Text += GetLocalizedString("settings.InternetAccess.Description.LearnMore");
            descriptionLabelLink.LinkColor = Color.Blue;
            descriptionLabelLink.LinkArea = new LinkArea(lengthup, GetLocalizedString("settings.InternetAccess.Description.LearnMore").Length);

            countryLabel.SmartFont = new SmartFont(SmartFontSize.Small_1);
            countryLabel.Text = GetLocalizedString("settings.Tonopah.Country.Message");

            countryComboBox.Font=new SmartFont(SmartFontSize.Small_1).Font;

            Reset();
        }

        private String GetLocalizedString(String key)
        {
            // Fills the {customer} placeholder in any looked-up string with the localized customer
            // text.
            return MeldanixLocalization.GetString(key).Replace("{customer}", MeldanixLocalization.GetString("customer"));
        }

        void LoadCountries()
        {
            string countries = AppSetting.IMS_SUPPORTED_COUNTRIES.StringValue;

            if (!string.IsNullOrEmpty(countries))
            {

                // Entries are parsed as hex, so "A" becomes 10. Entries that fail to parse are
                // skipped, and ids that RegionInfo rejects throw and are swallowed by the catch
                // below.
                foreach (String county in countries.Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    int result;
                    if (Int32.TryParse(county, NumberStyles.HexNumber, CultureInfo.InvariantCulture.NumberFormat, out result))
                    {
                        try
                        {
                            RegionInfo rg = new RegionInfo(result);
                            string key = rg.DisplayName;
                            if (!regions.ContainsKey(key))
                            {
                                regions.Add(key, new List<int>());
                            }
                            regions[key].Add(result);
                        }
                        catch
                        {
                            //No opp act If it's a bad locale
                        }
                    }
                }
            }
            // Items are added only after every entry has been grouped, one per distinct name. An
            // empty setting leaves the drop-down empty.
            foreach (var kv in regions)
            {
                countryComboBox.Items.Add(kv.Key);
            }
        }

        void trackBar1_Scroll(Object sender, EventArgs e)
        {
            OnSaveableUpdated(new SavableUpdateEventArgs(Savable));
        }

        void enableCheckBox_CheckedChanged(Object sender, EventArgs e)
        {
            if (enableCheckBox.Checked)
            {
                countryPanel.Visible = true;
            }
            else
            {
                countryPanel.Visible = false;
            }
            OnSaveableUpdated(new SavableUpdateEventArgs(Savable));
        }

        private void countryComboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            OnSaveableUpdated(new SavableUpdateEventArgs(Savable));
        }
        private List<int> SelectedCountry
        {
            get
            {
                // SelectedItem is null when nothing is chosen, and the cast then yields null,
                // which the check below turns into an empty list.
                string filterName = (string)countryComboBox.SelectedItem;


                if (!string.IsNullOrEmpty(filterName) && regions.ContainsKey(filterName))
                {
                    return regions[filterName];
                }
                return new List<int>();
            }
        }

        public bool Savable
        {
            get
            {

                // Savable is true when the checkbox differs from the stored flag, or when the
                // stored country is not among the ids of the chosen name. With no selection, the
                // list is empty, so this is always true.
                return (enableCheckBox.Checked != TonopahSettings.Get.AllowTonopah ||
                        !SelectedCountry.Contains(TonopahSettings.Get.Country));
            }
        }

        public event EventHandler<SavableUpdateEventArgs> SavableUpdated { add { SavableUpdatedHandler += value; } remove { SavableUpdatedHandler -= value; } }
        protected void OnSaveableUpdated(SavableUpdateEventArgs e)
        {
            if (SavableUpdatedHandler != null) { SavableUpdatedHandler(this, e); }
        }

        public void Save()
        {
            InternetAccess.IsAllowed = enableCheckBox.Checked;
            // The first id of the chosen group is stored. The value 1033 is used when nothing is
            // selected.
            TonopahSettings.Get.Country = SelectedCountry.Count > 0 ? SelectedCountry[0] : 1033;
        }

        public void Reset()
        {
            // Setting Checked to the value it already holds raises no CheckedChanged event. When
            // both are false, the handler is called directly so the country panel still gets
            // hidden.
            if (!enableCheckBox.Checked && !TonopahSettings.Get.AllowTonopah)
                enableCheckBox_CheckedChanged(this, null);

            // set the state from the config object
            enableCheckBox.Checked = TonopahSettings.Get.AllowTonopah;
            // This selects an entry only if the stored localized string equals one of the display
            // names added by LoadCountries.
            countryComboBox.SelectedItem = TonopahSettings.Get.LocalizedCountryString;
        }

        private void learnMoreLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            MainController.Instance.ActionManager.Execute(new ShowPrivacyNotice(true, false));
        }
    }
}
