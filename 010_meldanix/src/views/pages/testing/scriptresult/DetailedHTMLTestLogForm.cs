/*
 * Shows a script's detailed test result as HTML in an embedded browser, with Save and Close
 * buttons. The constructor builds the HTML from the script and loads it into the browser. It also
 * registers the form as an application-wide message filter, which is removed again in
 * OnFormClosed. While the form holds focus, that filter takes Tab key-downs and moves focus in a
 * fixed cycle between the browser and the two buttons. Save rebuilds the output from the stored
 * script and device and writes it as HTML or plain text, to the desktop or to a path the user
 * picks.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Permissions;
using asapi;
using PelviMex.Actions;
using PelviMex.AddOn;
using PelviMex.Utilities.IO;
using PelviMex.View;
using meldanix.controllers;
using meldanix.helpers.Utilities;
using meldanix.models.properties;
using meldanix.views.custom.formatters;
using meldanix.views.custom.utilities;
using meldanix.views.custom.utilities.DialogStyle;
using meldanix.views.custom.controls;
using meldanix.controllers.actions.pagenav;
using meldanix.models.script;
using meldanix.controllers.actions;
using meldanix.views.helpers;

namespace meldanix.views.pages.testing.scriptresult
{
    public class DetailedHTMLTestLogForm : Form, IMessageFilter
    {
        /// <summary>
        /// Kept for saving: the result is rebuilt from the script, and both values feed the base
        /// file name.
        /// </summary>
        private readonly Script _script;
        private readonly Device _device;
        private IContainer components;
        private WebBrowser webBrowser;
        private SmartButton saveButton;
        private DoubleBufferedPanel doubleBufferedPanel1;
        private SmartButton closeButton;
        private DoubleBufferedTableLayoutPanel doubleBufferedTableLayoutPanel1;

        public DetailedHTMLTestLogForm(Script script, Device device)
        {
            InitializeComponent();

            Name = "DetailedTestLog";
            Tag = ElementTagHelper.CreateFromElement(this, UIElementSignificance.High);
            saveButton.Tag = ElementTagHelper.CreateFromElement(new ElementTagWithAction(new SubpageSimple("Save", SubpageUpdates.None, "")), saveButton);
            closeButton.Tag = ElementTagHelper.CreateFromElement(new ElementTagWithAction(new SubpageSimple("Close", SubpageUpdates.None, "")), closeButton);

            _script = script;
            _device = device;
            webBrowser.IsWebBrowserContextMenuEnabled = false;

            Text = MeldanixLocalization.GetString("testScriptLogTitle");
            Font = SmartFont.DefaultFont;

            saveButton.Text = MeldanixLocalization.GetString("TestResultsPage.save");
            closeButton.Text = MeldanixLocalization.GetString("TestResultsPage.close");

            // The shown page passes true as the second argument, while saving rebuilds it with
            // false, so the displayed and saved HTML can differ in whatever that flag controls.
            ScriptResultHtml html = new ScriptResultHtml(script,true, new System.Collections.Generic.List<ISoftwareDiag>());
            webBrowser.DocumentText = html.ToString();

            DialogStyleUtility.SetDialogStyleRec(this, true);

            // Replaces the icon from the designer resources with the running executable's own
            // icon.
            Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);
            // Only switches to right-to-left for RTL languages; otherwise the current setting is
            // kept.
            RightToLeft = MeldanixLocalization.IsRTLLanguage ? RightToLeft.Yes : RightToLeft;
            RightToLeftLayout = MeldanixLocalization.IsRTLLanguage;
            // Pins the size the button reached after its localized text was set, so it cannot
            // shrink below it.
            saveButton.MinimumSize = new Size(saveButton.Width, saveButton.Height);

            //Workaround for AT issue IE 11 (Win 7 & Vista)
            //User is not able to read the text in the browser because of accessibility issue in IE 11
            if (MainController.Instance.CustomizationManager.IsVista || MainController.Instance.CustomizationManager.IsWindows7)
            {
                // Assigning DocumentText loads the page asynchronously, so the document may not be
                // ready yet. This covers the case where it already is, and the DocumentCompleted
                // handler covers later loads.
                if (webBrowser.Document != null && !String.IsNullOrEmpty(webBrowser.DocumentText))
                {
                    SetWebBrowserAccessibilityElements();
                }
                webBrowser.DocumentCompleted += (sender, e) =>
                                                {
                                                    SetWebBrowserAccessibilityElements();
                                                };
            }

            Application.AddMessageFilter(this);
        }

        /// <summary>
        /// Copies the body's inner text into the browser's AccessibleName, with newlines and
        /// backslashes turned into ". "; for example "Pass\nDone" becomes "Pass. Done". If there
        /// are several body elements the last one wins; if there is none, the name becomes empty.
        /// </summary>
        private void SetWebBrowserAccessibilityElements()
        {
            if (webBrowser.Document == null) return;

            HtmlElementCollection elements = webBrowser.Document.All;
            String text = "";

            foreach (HtmlElement element in elements)
            {
                if (element.TagName.ToLowerInvariant() == "body")
                    text = element.InnerText;
            }

            text = text.Replace("\n", ". ");
            text = text.Replace("\\", ". ");

            webBrowser.AccessibleName = text;

        }

        [SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)]
        public bool PreFilterMessage(ref Message m)
        {
            // 0x0100 is WM_KEYDOWN. Because the filter sees every message in the application,
            // ContainsFocus limits it to key presses aimed at this form. Returning true swallows
            // the key so the browser never gets it.
            if (m.Msg == 0x0100 && ContainsFocus)
            {
                var key = (Keys)(int)m.WParam & Keys.KeyCode;
                // Combines the key code from WParam with the modifiers held at that moment, so
                // Shift+Tab can be told apart.
                var e = new KeyEventArgs(key | Control.ModifierKeys);
                HandleKeyEvent(e);
                if (e.Handled)
                {
                    return true;
                }
            }
            return false;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Without this, the closed form would stay in the application's filter list and keep
            // receiving messages.
            Application.RemoveMessageFilter(this);
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Forward order is browser, Save, Close, browser; Shift+Tab reverses it. If none of the
        /// three has focus, focus goes to the browser. Only Tab is marked handled, so every other
        /// key passes through.
        /// </summary>
        private void HandleKeyEvent(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Tab)
            {
                if (e.Shift)
                {
                    //Shift + Tab
                    if (webBrowser.Focused)
                    {
                        closeButton.Focus();
                    }
                    else if (closeButton.Focused)
                    {
                        saveButton.Focus();
                    }
                    else
                    {
                        webBrowser.Focus();
                    }
                }
                else
                {
                    //Tab
                    if (webBrowser.Focused)
                    {
                        saveButton.Focus();
                    }
                    else if (saveButton.Focused)
                    {
                        closeButton.Focus();
                    }
                    else
                    {
                        webBrowser.Focus();
                    }
                }
                e.Handled = true;
            }
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            ElementTagHelper.ExecuteActionOfTaggedElement(sender);

            String fileLocation;
            // For the desktop setting, both format items use the one DateTime.Now, giving a name
            // such as base_yyyyMMdd_HHmmss.html. The confirmation box is shown before the file is
            // written.
            if (AppSetting.AUTOSAVE_FILE_LOCATION.StringValue == "Desktop")
            {
                fileLocation = String.Format("{0}\\{1}_{2:yyyyMMdd}_{2:HHmmss}.html",
                                                                System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop),
                                                                ScriptUtility.GetBaseFileNameToSave(_script, _device),
                                                                System.DateTime.Now);

                MainController.Instance.ViewController.ShowMessageBox(MeldanixLocalization.GetString("autoSaveConfirmation"),
                    MeldanixLocalization.GetString("TestResultsPage.save"), MELDANIXMessageBoxOption.OK, MELDANIXMessageBoxLook.INFO, MELDANIXMessageBoxType.CONFIRM);
            }
            else
            {
                string fileLocationFromDialog = SaveFileDialogUtil.ShowDialog(ScriptUtility.GetBaseFileNameToSave(_script, _device),
                    "html", FileDialogFilterExtensions.GetTextAndHtmlExtensionsFilter());

                // An empty result from the dialog, such as a cancel, writes nothing.
                if (String.IsNullOrEmpty(fileLocationFromDialog) )
                    return;

                fileLocation = fileLocationFromDialog;
            }
            // A path ending in "html" gets freshly built HTML; any other choice from the text/HTML
            // filter gets the plain-text form. Desktop autosave paths always take the HTML branch.
            String text = fileLocation.EndsWith("html") ? new ScriptResultHtml(_script, false, new System.Collections.Generic.List<ISoftwareDiag>()).ToString() : new ScriptResultText(_script).ToString();

            StreamWriterUtility.Write(text, true, fileLocation);
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            // Runs the tagged element's action before closing, as Save does before saving.
            ElementTagHelper.ExecuteActionOfTaggedElement(sender);
            Close();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The table stretches its first row, where the panel holding the docked browser spans both
        /// columns. Its second row, 39 pixels high, holds Save and Close. Navigation, drag-drop and
        /// browser shortcuts are disabled, and script errors are suppressed.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DetailedHTMLTestLogForm));
            this.doubleBufferedPanel1 = new meldanix.views.custom.controls.DoubleBufferedPanel(this.components);
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.saveButton = new meldanix.views.custom.controls.SmartButton();
            this.closeButton = new meldanix.views.custom.controls.SmartButton();
            this.doubleBufferedTableLayoutPanel1 = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.doubleBufferedPanel1.SuspendLayout();
            this.doubleBufferedTableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // doubleBufferedPanel1
            // 
            this.doubleBufferedPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.doubleBufferedTableLayoutPanel1.SetColumnSpan(this.doubleBufferedPanel1, 2);
            this.doubleBufferedPanel1.Controls.Add(this.webBrowser);
            this.doubleBufferedPanel1.Location = new System.Drawing.Point(0, 0);
            this.doubleBufferedPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.doubleBufferedPanel1.Name = "doubleBufferedPanel1";
            this.doubleBufferedPanel1.Size = new System.Drawing.Size(666, 406);
            this.doubleBufferedPanel1.TabIndex = 2;
            this.doubleBufferedPanel1.ThisThumbScroll = true;
            // 
            // webBrowser
            // 
            this.webBrowser.AllowNavigation = false;
            this.webBrowser.AllowWebBrowserDrop = false;
            this.webBrowser.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser.Location = new System.Drawing.Point(3, 3);
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.ScriptErrorsSuppressed = true;
            this.webBrowser.ScrollBarsEnabled = true;
            this.webBrowser.Size = new System.Drawing.Size(642, 200);
            this.webBrowser.TabIndex = 1;
            this.webBrowser.Dock = DockStyle.Fill;
            this.webBrowser.WebBrowserShortcutsEnabled = false;
            // 
            // saveButton
            // 
            this.saveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.saveButton.ApplyDialogStyle = true;
            this.saveButton.AutoSize = true;
            this.saveButton.Location = new System.Drawing.Point(509, 419);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(73, 26);
            this.saveButton.TabIndex = 0;
            this.saveButton.Text = "saveButton";
            this.saveButton.ToolTipText = "";
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            this.saveButton.SmartFont = new meldanix.views.custom.utilities.SmartFont(meldanix.views.custom.utilities.SmartFontSize.Normal);
            // 
            // closeButton
            // 
            this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.closeButton.ApplyDialogStyle = true;
            this.closeButton.AutoSize = true;
            this.closeButton.Location = new System.Drawing.Point(590, 419);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(73, 26);
            this.closeButton.TabIndex = 3;
            this.closeButton.Text = "closeButton";
            this.closeButton.ToolTipText = "";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            this.closeButton.SmartFont = new meldanix.views.custom.utilities.SmartFont(meldanix.views.custom.utilities.SmartFontSize.Normal);
            // 
            // doubleBufferedTableLayoutPanel1
            // 
            this.doubleBufferedTableLayoutPanel1.ColumnCount = 2;
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.doubleBufferedPanel1, 0, 0);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.saveButton, 0, 1);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.closeButton, 1, 1);
            this.doubleBufferedTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doubleBufferedTableLayoutPanel1.Location = new System.Drawing.Point(13, 13);
            this.doubleBufferedTableLayoutPanel1.Name = "doubleBufferedTableLayoutPanel1";
            this.doubleBufferedTableLayoutPanel1.RowCount = 2;
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 39F));
            this.doubleBufferedTableLayoutPanel1.Size = new System.Drawing.Size(666, 445);
            this.doubleBufferedTableLayoutPanel1.TabIndex = 4;
            // 
            // DetailedHTMLTestLogForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(692, 471);
            this.Controls.Add(this.doubleBufferedTableLayoutPanel1);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(500, 300);
            this.Name = "DetailedHTMLTestLogForm";
            this.Padding = new System.Windows.Forms.Padding(13);
            this.Text = "DetailedHTMLTestLogForm";
            this.doubleBufferedPanel1.ResumeLayout(false);
            this.doubleBufferedTableLayoutPanel1.ResumeLayout(false);
            this.doubleBufferedTableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
