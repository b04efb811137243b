using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using asapi;
using meldanix.models.properties;
using meldanix.Tests.Engine;
using meldanix.views.custom.controls.iconslider;
using meldanix.views.windows.about;
using meldanix.views.windows.dialogs.configureims;
using meldanix.views.windows.help;
using meldanix.views.windows.messagebox;
using Microsoft.Win32;
using PelviMex.View;
using Xunit;

namespace meldanix.Tests.Views
{
    [Collection("Program")]
    public class ViewsTests
    {
        [Fact]
        public void HelpWindowOpensShowingTheEnginesHelpTree()
        {
            EngineStart.BehindLicenceCheck();
            asapi.HelpProvider help = asapicsharp.getHelpProvider();
            using (var window = new HelpMainWindow())
            {
                window.Show();
                TreeNode root = ((TreeView)window.Controls.Find("helpTreeView", true)[0]).Nodes[0];

                Assert.Equal(MeldanixLocalization.GetString("CUIWindow.helpLabel"), root.Text);
                Assert.Equal(Enumerable.Range(0, (int)help.numChildren()).Select(i => help.childAt((uint)i).key()),
                    root.Nodes.Cast<TreeNode>().Select(n => n.Name));
            }
        }

        [Fact]
        public void AboutDialogOpensShowingItsTexts()
        {
            EngineStart.BehindLicenceCheck();
            using (var about = new AboutDialog())
            {
                about.Show();

                Assert.Equal(MeldanixLocalization.GetString("AboutPage.title"), about.Text);
                Assert.Equal(MeldanixLocalization.GetString("AboutPage.header"), about.Controls.Find("headerLabel", true)[0].Text);
                Assert.Equal(MeldanixLocalization.GetString("MessageBox.OK"), about.Controls.Find("okButton", true)[0].Text);
            }
        }

        [Fact]
        public void MessageBoxShowsTheOptionsButtonsAndReturnsThePressedOneOrClose()
        {
            EngineStart.BehindLicenceCheck();
            using (var box = new MessageBoxForm("Title", "Question?", MELDANIXMessageBoxLook.PLAIN, MELDANIXMessageBoxOption.YES_NO, MELDANIXMessageBoxType.CONFIRM))
            {
                box.Show();
                Assert.Equal(new[] { "noButton", "yesButton" }, box.ButtonPanel.Controls.Cast<Control>().Select(c => c.Name));
                ((Button)box.ButtonPanel.Controls["yesButton"]).PerformClick();
                Assert.Equal(MELDANIXMessageBoxReturn.YES, box.ReturnValue);
            }
            using (var box = new MessageBoxForm("Title", "Note", MELDANIXMessageBoxLook.PLAIN, MELDANIXMessageBoxOption.OK, MELDANIXMessageBoxType.INPUT))
            {
                box.Show();
                box.Close();
                Assert.Equal(MELDANIXMessageBoxReturn.CLOSE, box.ReturnValue);
            }
        }

        [Fact]
        public void IconSliderTakesAPressBeforeAnyIconIsAdded()
        {
            EngineStart.BehindLicenceCheck();
            using (var slider = new IconSliderControl { Size = new System.Drawing.Size(300, 80) })
            {
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(slider, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 150, 40, 0) });
            }
        }

        [Fact]
        public void TrackingReadsTheIgnoreCounterTheToasterWrote()
        {
            string before = RegistrySetting.TOASTER_IGNORE.StringValue;
            try
            {
                Thread thread;
                Assert.NotNull(ToasterTests.StartToaster(out thread, "-t", "Title", "-m", "Text", "-s", "1"));
                // It fades in, times out after a second, counts an ignore and fades away.
                Assert.True(thread.Join(15000));

                Assert.Equal(before == null || before.StartsWith("reset") ? "1" : (int.Parse(before) + 1).ToString(), RegistrySetting.TOASTER_IGNORE.StringValue);
            }
            finally
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(AppSetting.REGISTRY_BASEDIRECTORY.StringValue, true))
                {
                    if (before == null) key.DeleteValue("toasterignore", false);
                    else key.SetValue("toasterignore", before);
                }
            }
        }

        [Fact]
        public void DownloadsDialogSavesTheChosenDownloadLevel()
        {
            EngineStart.BehindLicenceCheck();
            bool allowed = InternetAccess.IsAllowed;
            try
            {
                InternetAccess.IsAllowed = true;
                using (var dialog = new ConfigureIMSDownloads())
                {
                    dialog.Show();
                    ((RadioButton)dialog.Controls.Find("rbtnNone", true)[0]).Checked = true;
                    ((Button)dialog.Controls.Find("btnOk", true)[0]).PerformClick();
                }

                Assert.False(InternetAccess.IsAllowed);
            }
            finally
            {
                InternetAccess.IsAllowed = allowed;
            }
        }
    }
}
