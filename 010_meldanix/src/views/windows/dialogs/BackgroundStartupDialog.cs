/*
 * A modal countdown dialog, shown one at a time through ShowForm, that closes itself when a
 * configured number of seconds runs out or when the user picks Delay, Settings or Cancel. A UI
 * timer lowers the seconds once per second and rewrites the label. Closing is refused by OnClosing
 * until keepOpen is cleared, so every close path clears it first. Construction may write a
 * localized XML message file, and each button handler deletes it before closing. ShowForm keeps
 * the running instance in a static field under a lock, clears the field after the dialog closes,
 * and returns the dialog so the caller can read Result.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using PelviMex.Actions;
using meldanix.views.helpers;
using PelviMex.View;
using meldanix.controllers;
using meldanix.controllers.actions;
using meldanix.controllers.actions.pagenav;
using meldanix.helpers.Utilities;
using meldanix.interfaces;
using meldanix.models.properties;
using meldanix.models.test;
using meldanix.tonopah.tracking;
using meldanix.views.custom.utilities.DialogStyle;

namespace meldanix.views.windows.dialogs
{
    public partial class BackgroundStartupDialog : Form
    {
        #region Statics

        /// <summary>
        /// Non-null only while ShowForm has a dialog open. ShowForm reads and writes it under
        /// mutex_, and the tick and button handlers close the dialog through it.
        /// </summary>
        static BackgroundStartupDialog backgroundStartupDialog;

        #endregion Statics

        /// <summary>
        /// Continue is the first member, so it is the default value of result. The timeout path
        /// never assigns result, so a dialog that times out reports Continue.
        /// </summary>
        public enum BackgroundStartupChoice { Continue, Delay, Settings, Cancel, }

        BackgroundStartupChoice result;

        public BackgroundStartupChoice Result
        {
            get { return result; }
        }

        #region BackgroundStartupDialog()

        /// <summary>
        /// This is the Windows Forms timer, so t_Tick runs on the UI thread and can change the
        /// label directly.
        /// </summary>
        readonly Timer t = new Timer();

        /// <summary>
        /// A format string whose {0} takes the remaining seconds. The title token is already
        /// replaced once in the constructor.
        /// </summary>
        readonly string countdownText;

        /// <summary>
        /// Every close path sets this to false before calling Close, because OnClosing cancels any
        /// close while it is true.
        /// </summary>
        private bool keepOpen = true;  // iff false, allow close

        /// <summary>
        /// Remaining seconds. Each tick lowers it by one, and the dialog closes when it reaches
        /// zero.
        /// </summary>
        int seconds;

        private BackgroundStartupDialog()
        {
            InitializeComponent();

            // The designer sets AutoScaleMode to None, so this manual scale by the DPI factor on
            // both axes is the only size adjustment the form gets.
            this.ScaleControl(new System.Drawing.SizeF(UtilDPIFactor.getDPIFactor(), UtilDPIFactor.getDPIFactor()), BoundsSpecified.All);

            this.Text = MeldanixLocalization.GetString("BackgroundMon.dialog.title")
                .Replace("{BackgroundMon.title}", MeldanixLocalization.GetString("settings.BackgroundMon.title"))
                ;

            // The {BackgroundMon.title} token is replaced here, but {0} is kept for the later
            // String.Format calls.
            this.countdownText = MeldanixLocalization.GetString("BackgroundMon.dialog.text")
                .Replace("{BackgroundMon.title}", MeldanixLocalization.GetString("settings.BackgroundMon.title"));

            // For example, a setting of 30 shows 30 at first, then 29 after the first tick.
            seconds = AppSetting.BACKGROUNDMON_COUNTDOWN_SECONDS.IntValue;
            this.countdownLabel.Text = String.Format(this.countdownText, seconds);

            // ReSharper disable LocalizableElement
            Name = "BackgroundStartupDialog";
            this.Tag = ElementTagHelper.CreateFromElement(this, UIElementSignificance.NORMAL);

            this.delayButton.Text = MeldanixLocalization.GetString("BackgroundMon.dialog.delay");
            this.settingsButton.Text = MeldanixLocalization.GetString("BackgroundMon.dialog.settings");
            this.cancelButton.Text = MeldanixLocalization.GetString("BackgroundMon.dialog.cancel");

            // Each button's tag wraps a simple subpage action named after that button, and the
            // button's click handler runs it through ExecuteActionOfTaggedElement.
            this.delayButton.Tag = ElementTagHelper.CreateFromElement(new ElementTagWithAction(
                new SubpageSimple("Delay", SubpageUpdates.RESET_UPDATES_TO_ELEMENT, "")), delayButton);
            this.settingsButton.Tag = ElementTagHelper.CreateFromElement(new ElementTagWithAction(
                new SubpageSimple("Settings", SubpageUpdates.RESET_UPDATES_TO_ELEMENT, "")), settingsButton);
            this.cancelButton.Tag = ElementTagHelper.CreateFromElement(new ElementTagWithAction(
                new SubpageSimple("Cancel", SubpageUpdates.RESET_UPDATES_TO_ELEMENT, "")), cancelButton);
            // ReSharper restore LocalizableElement

            this.t.Interval = 1000;
            // With a 1000 ms interval, each tick stands for one second of the countdown.
            t.Tick += t_Tick;

            // The message file is written before the dialog is shown, and the button handlers
            // remove it.
            HackSetup();

            DialogStyleUtility.SetDialogStyleRec(this, true);
            Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);

            // Right-to-left is only switched on for RTL languages. Otherwise the form keeps its
            // current setting.
            this.RightToLeft = MeldanixLocalization.IsRTLLanguage ? RightToLeft.Yes : this.RightToLeft;
            this.RightToLeftLayout = MeldanixLocalization.IsRTLLanguage;
        }

        #endregion BackgroundStartupDialog()

        /// <summary>
        /// Returns null at once if a dialog is already showing. Otherwise it blocks in ShowDialog
        /// until the dialog closes and then returns it with Result set. showDelayButton only hides
        /// or shows the Delay button.
        /// </summary>
        public static BackgroundStartupDialog ShowForm(bool showDelayButton)
        {
            // The lock covers only the check-and-create step and the later clear. ShowDialog runs
            // outside it, so the lock is not held while the modal loop runs.
            lock (mutex_)
            {  // locking before instantiating so only one dialog is ever created
                if (backgroundStartupDialog != null)
                {
                    return null;
                }
                backgroundStartupDialog = new BackgroundStartupDialog();
            }

            backgroundStartupDialog.delayButton.Visible = showDelayButton;
            backgroundStartupDialog.ShowDialog();
            // The instance is copied before the static field is cleared, so the caller still gets
            // the closed dialog.
            var dialog = backgroundStartupDialog;
            lock (mutex_)
            {
                backgroundStartupDialog = null;
            }
            return dialog;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The timer starts on load, so the countdown begins when the form first appears rather
            // than when it is constructed.
            this.t.Start();
        }

        /// <summary>
        /// Uses a pre-decrement. With seconds at 1, the tick makes it 0, clears keepOpen and closes
        /// the dialog. The label is still rewritten afterwards and shows 0.
        /// </summary>
        void t_Tick(object sender, EventArgs e)
        {
            if ((--seconds) == 0)
            {
                keepOpen = false;
                backgroundStartupDialog.Close();
                this.t.Stop();
            }
            this.countdownLabel.Text = String.Format(this.countdownText, seconds);
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Cancels the close while keepOpen is true. This blocks any close that does not come
            // from a handler that cleared the flag first.
            e.Cancel = keepOpen;
        }

        #region Button event handlers

        /// <summary>
        /// Order: run the tag action, submit a tracking record, delete the message file, set
        /// result, allow closing, then close. result must be set before Close so ShowForm's caller
        /// sees it.
        /// </summary>
        private void delayButton_Click(object sender, EventArgs e)
        {
            ElementTagHelper.ExecuteActionOfTaggedElement(sender);

            MainController.Instance.Core.DataRedistributor.SubmitData((new MonthlyScanTrackingData("RunLater")));

            // Make sure whatever hack we did get torn down on a delay
            HackTeardown();
            result = BackgroundStartupChoice.Delay;
            keepOpen = false;
            backgroundStartupDialog.Close();
        }

        private void settingsButton_Click(object sender, EventArgs e)
        {
            ElementTagHelper.ExecuteActionOfTaggedElement(sender);

            MainController.Instance.Core.DataRedistributor.SubmitData((new MonthlyScanTrackingData("Settings")));

            HackTeardown();
            result = BackgroundStartupChoice.Settings;
            keepOpen = false;
            backgroundStartupDialog.Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            ElementTagHelper.ExecuteActionOfTaggedElement(sender);

            MainController.Instance.Core.DataRedistributor.SubmitData((new MonthlyScanTrackingData("Cancel")));

            HackTeardown();
            result = BackgroundStartupChoice.Cancel;
            keepOpen = false;
            // Only the cancel path records the time of the cancel.
            LastHardwareCheckInfo.TimeOfLastDialogCancel = DateTime.Now;
            backgroundStartupDialog.Close();
        }

        #endregion

        static readonly object mutex_ = new object();

        /// <summary>
        /// Does nothing unless a process with the given name is running. It then fills the XML
        /// template with {0} as the title, {1} as the message text and {2} as an expiration one day
        /// ahead. The file is written as UTF-16 to match the declared encoding. Any failure is
        /// logged and swallowed, so the dialog still opens.
        /// </summary>
        private static void HackSetup()
        {
            if (Process.GetProcessesByName("smartcenter").Length > 0)
            {  // smart center client is running - we can leave a message for the customer

                // The configured path may contain environment variables, which are expanded inside
                // the try block.
                var messageLocation = AppSetting.BACKGROUNDMON_CUSTOM_MESSAGE_LOCATION.StringValue;
                var messageXml =
"<?xml version=\"1.0\" encoding=\"utf-16\" ?>\r\n\r\n" +
"<Message xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n\r\n" +
"\t<Expiration>{2}</Expiration>\r\n\r\n" +
"\t<Icon>Attention</Icon>\r\n\r\n" +
"\t<Title>{0}</Title>\r\n\r\n" +
"\t<Text>{1}</Text>\r\n\r\n" +
"</Message>";
                try
                {
                    messageLocation = Environment.ExpandEnvironmentVariables(messageLocation);

                    // A fixed en-US format keeps the expiration text the same no matter what the
                    // user's locale is.
                    var culture = CultureInfo.CreateSpecificCulture("en-US");
                    IFormatProvider dateTimeFormatInfo = culture.DateTimeFormat;
                    messageXml = String.Format(messageXml,
                                    MeldanixLocalization.GetString("title"),
                                    MeldanixLocalization.GetString("BackgroundMon.dialog.customCustomerApplicationMessage"),
                                    DateTime.Now.AddDays(1).ToString(dateTimeFormatInfo));
                    File.WriteAllText(messageLocation, messageXml, System.Text.Encoding.Unicode);
                }
                catch (Exception x)
                {
                    LOG.Error("Error writing file: " + x);
                }
            }
        }

        /// <summary>
        /// Deletes the file at the same expanded path that HackSetup writes. Any exception is
        /// logged at debug level and ignored, so closing carries on.
        /// </summary>
        private static void HackTeardown()
        {
            try
            {
                var messageLocation = AppSetting.BACKGROUNDMON_CUSTOM_MESSAGE_LOCATION.StringValue;
                messageLocation = Environment.ExpandEnvironmentVariables(messageLocation);
                File.Delete(messageLocation);
            }
            catch (Exception x)
            {
                LOG.Debug("Error in teardown, ignoring: " + x);
                return;
            }
        }

        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof (BackgroundStartupDialog));

    }
}
