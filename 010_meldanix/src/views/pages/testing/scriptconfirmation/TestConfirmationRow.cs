/*
 * Shows one test from a run spec as a row with a help icon, the test's name and its description.
 * Both public constructors first run the private one, which fills the labels and sizes the icon
 * from the page style setting. One then applies alternating-row colors; the other stores an image
 * that OnPaint draws behind the row. The icon swaps to its focused image on Enter and back on
 * Leave, and Click or Return opens a help window for the stored test.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using meldanix.controllers;
using meldanix.models.test;
using log4net;
using meldanix.models.properties;
using meldanix.controllers.actions.utility;

namespace meldanix.views.pages.testing.scriptconfirmation {
    public partial class TestConfirmationRow : UserControl, ITestNameHolder {
        /// <summary>
        /// Kept so the click handler can pass the test to the help window.
        /// </summary>
        private asapi.TestRunSpec tSpec;
        /// <summary>
        /// Stays null unless the image constructor sets it, and null means OnPaint draws no
        /// background.
        /// </summary>
        private Image backgroundImage = null;

        private TestConfirmationRow( asapi.TestRunSpec spec ) {
            InitializeComponent();
            SetStyle( ControlStyles.UserPaint, true );
            SetStyle( ControlStyles.AllPaintingInWmPaint, true );
            SetStyle( ControlStyles.DoubleBuffer, true );
            // For these five page styles the description label gets PostResizeParentLayout false;
            // every other style gets true.
            if( AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == meldanix.models.properties.PageStyle.system_tools_hdd || 
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == meldanix.models.properties.PageStyle.system_tools ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == meldanix.models.properties.PageStyle.system_tools_ots ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == meldanix.models.properties.PageStyle.system_tools_pelvitia ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == meldanix.models.properties.PageStyle.system_tools_ots_tonopah ) {
                this.testDescription.PostResizeParentLayout = false;
            } else {
                this.testDescription.PostResizeParentLayout = true;
            }

            // The tooltip is the test description, a CRLF line break, then the localized next-step
            // hint.
            helpPictureBox.ToolTipText = spec.test().localizedDescription() + "\r\n" + MeldanixLocalization.GetString( "TestResultsPage.nextStepToolTip" );
            tSpec = spec;
            testName.Text = spec.test().localizedName();
            testDescription.Text = spec.test().localizedDescription();
            // Touch style uses the 24-pixel icon with a 5-pixel margin; other styles keep the
            // designer's 16-pixel size and zero margin.
            if( AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.touch ) {
                helpPictureBox.Size = new Size( 24,24 );
                helpPictureBox.Image = AppSetting.IMAGES_TESTROW_HELP.Image24Value;
                helpPictureBox.Margin = new Padding( 5, 5, 5, 5 );
            } else {
                helpPictureBox.Size = new Size( 16, 16 );
                helpPictureBox.Image = AppSetting.IMAGES_TESTROW_HELP.Image16Value;
            }
        }

        /// <summary>
        /// The chained constructor runs first, so these colors replace the designer's transparent
        /// BackColor.
        /// </summary>
        public TestConfirmationRow( asapi.TestRunSpec spec, bool AlternateRow ) : this( spec ) {
            if( AlternateRow == true ) {
                this.BackColor = AppSetting.COLOR_TESTROW_BACKCOLOR_ALT.ColorValue;
                this.ForeColor = AppSetting.COLOR_TESTROW_FORECOLOR_TEXT_ALT.ColorValue;
            } else {
                this.BackColor = AppSetting.COLOR_TESTROW_BACKCOLOR.ColorValue;
                this.ForeColor = AppSetting.COLOR_TESTROW_FORECOLOR_TEXT.ColorValue;
            }
        }

        public TestConfirmationRow( asapi.TestRunSpec spec, Image backgroundImage ) : this( spec ) {
            this.backgroundImage = backgroundImage;
        }

        protected override void OnPaint( PaintEventArgs e ) {
            if( backgroundImage != null ) {
                // The image is stretched to the control's width but keeps its own height, so a
                // 20-pixel-high image covers only the top 20 pixels.
                e.Graphics.DrawImage( backgroundImage, 0, 0, this.Width, backgroundImage.Height );
            }
            // Called after the image is drawn, so Paint event handlers draw over it.
            base.OnPaint( e );
        }

        public String TestName {
            // Setting this changes only the label text, not tSpec.
            get { return testName.Text; }
            set { testName.Text = value; }
        }

        private void helpPictureBox_Click( object sender, EventArgs e ) {
            MainController.Instance.ActionManager.Execute( new ShowHelpWindow( tSpec.test() ) );
        }

        /// <summary>
        /// Picks the size variant to match what the constructor chose for the same page style.
        /// </summary>
        private void helpPictureBox_Enter( object sender, EventArgs e ) {
            if( AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.touch ) {
                helpPictureBox.Image = AppSetting.IMAGES_TESTROW_HELP_FOCUSED.Image24Value;
            } else {
                helpPictureBox.Image = AppSetting.IMAGES_TESTROW_HELP_FOCUSED.Image16Value;
            }

            // Repaints the icon now rather than waiting for the next paint.
            helpPictureBox.Refresh();
        }

        private void helpPictureBox_Leave( object sender, EventArgs e ) {
            if( AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.touch ) {
                helpPictureBox.Image = AppSetting.IMAGES_TESTROW_HELP.Image24Value;
            } else {
                helpPictureBox.Image = AppSetting.IMAGES_TESTROW_HELP.Image16Value;
            }

            helpPictureBox.Refresh();
        }

        private void helpPictureBox_KeyDown( object sender, KeyEventArgs e ) {
            // Marked handled and sent through the click handler with a null sender, which that
            // handler never reads.
            if( e.KeyCode == Keys.Return ) {
                e.Handled = true;
                helpPictureBox_Click( null, EventArgs.Empty );
            }
        }
    }
}
