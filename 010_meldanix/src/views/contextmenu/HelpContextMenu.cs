/*
 * Builds the help context menu, where each entry stores the action it runs in its Tag. All entries
 * share one click handler, which passes that Tag to the main controller's action manager, and one
 * paint handler, which recolors the text when the entry is selected. Which entries appear depends
 * on app settings. The help and update entries also depend on enumeration and update-manager
 * state. All of this is read while the strip is built, so a strip built earlier keeps its old
 * entries and states.
 */
using System;
using System.Text;
using System.Windows.Forms;

using meldanix.controllers;
using meldanix.controllers.actions;
using meldanix.controllers.actions.pagenav;
using meldanix.controllers.actions.utility;
using meldanix.helpers.externalinterfaces;
using meldanix.helpers;
using meldanix.models;
using meldanix.models.properties;
using meldanix.interfaces;
using meldanix.models.scriptlet;
using meldanix.models.scriptlet.actions;
using meldanix.views.panels;
using meldanix.views.pages;
using meldanix.models.externaltools;

namespace meldanix.views.contextmenu {
    public class HelpContextMenu {
        /// <summary>
        /// Builds a new strip on every call, with entries in a fixed order: help first, then the
        /// optional version, contact, remote assistance, Windows help, privacy and update entries,
        /// then a separator and About last. Every Tag must be an IAction, because
        /// HelpPopupMenuHandler casts it without checking.
        /// </summary>
        public ContextMenuStrip GetHelpContextMenuStrip() {
            ContextMenuStrip strip = new ContextMenuStrip();
            strip.BackColor = AppSetting.COLOR_BACKCOLOR.ColorValue;
            strip.ForeColor = AppSetting.COLOR_HELPMENU_FORECOLOR.ColorValue;

            ToolStripMenuItem item = new ToolStripMenuItem(MeldanixLocalization.GetString("helpMenu.Title"));
            // ShortcutKeyDisplayString only sets the label text shown beside the entry, while
            // ShortcutKeys binds the actual key, so both are set.
            item.ShortcutKeyDisplayString = "F1";
            item.ShortcutKeys = Keys.F1;
            item.Click += new EventHandler(HelpPopupMenuHandler);
            item.Paint += new PaintEventHandler(item_Paint);
            item.Tag = new ShowHelpWindow();
            strip.Items.Add(item);

            // Any enumeration state other than ENUMERATED_STATE shows the help entry as loading and
            // disables it, which also blocks its F1 shortcut.
            if (MainController.Instance.EnumerationManager.MachineEnumeratedState != EnumerationState.ENUMERATED_STATE) {
                item.Text = MeldanixLocalization.GetString("helpMenu.loading.Title");
                item.Enabled = false;
            }


            if (AppSetting.SHOW_HELP_VERSIONINFORMATION.BoolValue) {
                // The item variable is reused for each entry, which works because the previous
                // item has already been added to the strip.
                item = new ToolStripMenuItem(MeldanixLocalization.GetString("CUIWindow.versionInformation"));
                item.Click += new EventHandler(HelpPopupMenuHandler);
                item.Paint += new PaintEventHandler(item_Paint);
                item.Tag = new ShowVersionInformationPage();
                strip.Items.Add(item);
            }

            if (AppSetting.SHOW_HELP_CONTACTUS.BoolValue) {
                // In the Evritra customization the contact entry appears only when a URL is
                // configured. Elsewhere it always appears and falls back to the built-in contact
                // page.
                if (MainController.Instance.CustomizationManager.IsEvritra) {
                    // Only null counts as unset here, so any non-null string creates the entry and
                    // is passed to RunExternalToolAction.
                    if (AppSetting.HELP_CONTACTUS_URL.StringValue != null) {
                        item = new ToolStripMenuItem(MeldanixLocalization.GetString("CUIWindow.supportInformation"));
                        item.Click += new EventHandler(HelpPopupMenuHandler);
                        item.Paint += new PaintEventHandler(item_Paint);
                        item.Tag = new RunExternalToolAction(AppSetting.HELP_CONTACTUS_URL.StringValue);
                        strip.Items.Add(item);
                    }
                } else {
                    item = new ToolStripMenuItem(MeldanixLocalization.GetString("CUIWindow.supportInformation"));
                    item.Click += new EventHandler(HelpPopupMenuHandler);
                    item.Paint += new PaintEventHandler(item_Paint);
                    if (AppSetting.HELP_CONTACTUS_URL.StringValue != null) {
                        item.Tag = new RunExternalToolAction(AppSetting.HELP_CONTACTUS_URL.StringValue);
                    }
                    else {
                        item.Tag = new ShowContactPage();
                    }
                    strip.Items.Add(item);
                }
            }

            if (AppSetting.SHOW_HELP_REMOTEASSISTANCE.BoolValue) {
                item = new ToolStripMenuItem(MeldanixLocalization.GetString("CUIWindow.RA"));
                item.Click += new EventHandler(HelpPopupMenuHandler);
                item.Paint += new PaintEventHandler(item_Paint);

                //use error report form
                bool showErf = false;
                // Any exception while reading this setting is swallowed and leaves showErf false,
                // so the entry falls back to the remote assistance tool instead of stopping the
                // menu from being built.
                try {
                    showErf = AppSetting.SHOW_ERF_FOR_REMOTE_ASSISTANCE.BoolValue;
                } catch {
                }
                if (showErf) {
                    item.Tag = new ShowErrorReportForm();
                }
                else {
                    item.Tag = ExternalToolsUtility.REMOTE_ASSISTANCE;
                }

                strip.Items.Add(item);
            }

            if (AppSetting.SHOW_WINDOWS_HELPANDSUPPORT.BoolValue) {
                item = new ToolStripMenuItem(MeldanixLocalization.GetString("Helppage.winhelp.title"));
                item.Click += new EventHandler(HelpPopupMenuHandler);
                item.Paint += new PaintEventHandler(item_Paint);
                item.Tag = new ShowWindowsOSHelp("");
                strip.Items.Add(item);
            }

            if (AppSetting.SHOW_HELP_PRIVACYNOTICE.BoolValue) {
                item = new ToolStripMenuItem(MeldanixLocalization.GetString("PrivacyNotice.menuitem"));
                item.Click += new EventHandler(HelpPopupMenuHandler);
                item.Paint += new PaintEventHandler(item_Paint);
                item.Tag = new ShowPrivacyNotice(true);
                strip.Items.Add(item);
            }

            // This entry needs both settings enabled, so turning off USE_APPLICATION_UPDATE hides
            // it even when the help menu asks to show it.
            if (AppSetting.SHOW_HELP_CHECK_FOR_UPDATES.BoolValue && AppSetting.USE_APPLICATION_UPDATE.BoolValue) {
                item = new ToolStripMenuItem(MainController.Instance.UpdateManager.DisplayUpdateText);
                // While a background update is running, the entry is disabled and grayed so no
                // second update can be started from the menu; otherwise it is enabled and white.
                item.Enabled = !MainController.Instance.UpdateManager.IsBackgroundUpdateInProgress;
                if (MainController.Instance.UpdateManager.IsBackgroundUpdateInProgress) {
                    item.ForeColor = System.Drawing.Color.LightGray;
                } else {
                    item.ForeColor = System.Drawing.Color.White;
                }
                item.Click += new EventHandler(HelpPopupMenuHandler);
                item.Paint += new PaintEventHandler(item_Paint);
                item.Tag = new ShowUpgradeDialog(true);
                strip.Items.Add(item);
            }

            // On a ContextMenuStrip, adding the text "-" creates a separator, which gets no click
            // or paint handler.
            strip.Items.Add("-");

            item = new ToolStripMenuItem(MeldanixLocalization.GetString("title.about"));
            item.Click += new EventHandler(HelpPopupMenuHandler);
            item.Paint += new PaintEventHandler(item_Paint);
            // The About action comes from the action factory, unlike the other Tags, which are
            // built directly here.
            item.Tag = ActionFactoryManager.Get.CreateShowAboutDialog();
            strip.Items.Add(item);

            return strip;
        }


        /// <summary>
        /// Runs on every repaint of an entry. A selected entry is drawn black to contrast with the
        /// highlight, and any other entry goes back to the configured help-menu color. A sender
        /// that is not a ToolStripMenuItem is ignored.
        /// </summary>
        void item_Paint(object sender, PaintEventArgs e) {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item != null) {
                if (item.Selected) {
                    item.ForeColor = System.Drawing.Color.Black;
                } else {
                    item.ForeColor = AppSetting.COLOR_HELPMENU_FORECOLOR.ColorValue;
                }
            }
        }

        void HelpPopupMenuHandler(object sender, EventArgs e) {
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            // The direct cast throws InvalidCastException if an entry's Tag is set to something
            // other than an IAction.
            MainController.Instance.ActionManager.Execute((IAction)item.Tag);
        }
    }
    
}
