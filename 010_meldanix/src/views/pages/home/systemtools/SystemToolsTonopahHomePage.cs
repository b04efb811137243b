/*
 * Shows a home page made of a system summary strip above a rounded panel holding two scriptlet web
 * views: status buttons on top and message containers below. The constructor builds the designer
 * controls first, then sets up navigation gating, the summary table and the scriptlet views, since
 * the later steps use the designer-created panels. The named button and message scriptlets are
 * placed when the Tonopah category finishes loading. Later, the controller's critical-update and
 * offer downloads feed previews and badge counts into the message view. Painting goes through a
 * client-sized back buffer that is dropped on resize and created again on the next paint.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using meldanix.models.scriptlet;
using meldanix.models.scriptlet.loader;
using meldanix.models.scriptlet.views;
using meldanix.views.custom.controls;
using meldanix.views.custom.controls.carecenter;
using meldanix.models.properties;
using MainController = meldanix.controllers.MainController;
using meldanix.controllers.tonopah;
using log4net;

namespace meldanix.views.pages.home.systemtools {
	public class SystemToolsTonopahHomePage : UserControl {
		#region Inner Types

		/// <summary>
		/// Matches the display methods of ScriptletContainer, so DisplaySpecificScriptlet can be
		/// told which of them to call.
		/// </summary>
		private delegate void DisplayScriptletDelegate( ViewableScriptlet s );

		#endregion Inner Types

		#region Private Members

		/// <summary>
		/// Gates re-enabling navigation on the requirements added in InitButtonEnabler; its
		/// callback calls EnableNavigation(true).
		/// </summary>
		private RequirementHandler buttonEnabler_;

		private ScriptletContainer buttonScripletContainer;
		private ScriptletContainer messageScripletContainer;
		/// <summary>
		/// Off-screen bitmap sized to the client area; it is null until the first paint and again
		/// after each resize.
		/// </summary>
		private Bitmap _backBuffer;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private Container components = null;
		private meldanix.views.custom.controls.BorderedImagePanel systemSummaryPanel;
		private CurvedContainerPanel panelTonopahMain;
		#endregion Private Members

		public SystemToolsTonopahHomePage()
			: base() {
			// Turns on user painting with double buffering and all painting done in WM_PAINT,
			// which pairs with the empty OnPaintBackground override below.
			this.SetStyle( ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true );

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			BackColor = Color.Transparent;

			// These must follow InitializeComponent: InitSystemSummaryPanel and InitScriptletPanel
			// use systemSummaryPanel and panelTonopahMain, which are null until the designer code
			// creates them.
			InitButtonEnabler();
			InitSystemSummaryPanel();
			InitScriptletPanel();
		}

		private void InitButtonEnabler() {
			buttonEnabler_ = new RequirementHandler( delegate() {
				MainController.Instance.EnableNavigation( true );
			} );

			ScriptletLoader sl = meldanix.controllers.MainController.Instance.ScriptletLoader;
			// The "AllScriptlets" requirement is added only while health or security action items
			// are still incomplete; if both are already complete, nothing is registered here. The
			// loading-complete callback marks the requirement complete and unregisters itself
			// under the same page key, so the registration is removed once it fires.
			if( !sl.IsCategoryComplete( Category.HealthActionItem ) || !sl.IsCategoryComplete( Category.SecurityActionItem ) ) {
				buttonEnabler_.Add( "AllScriptlets" );
				MainController.Instance.RegisterAllScriptletLoadingComplete( "SystemToolsTonopahHomePage", delegate() {
					buttonEnabler_.Complete( "AllScriptlets" );
					MainController.Instance.UnregisterAllScriptletLoadingComplete( "SystemToolsTonopahHomePage" );
				} );
			}
		}

		private void InitScriptletPanel() {
			panelTonopahMain.BackgroundColor = Color.FromArgb( 215, 215, 215 );
			panelTonopahMain.Curve = meldanix.views.custom.utilities.GraphicsUtility.CurveType.All;

			buttonScripletContainer = new ScriptletContainer( "SystemToolsTonopahHomePageButtons", "TonopahDisplay", DisplayStyle.StatusButton, false );
			messageScripletContainer = new ScriptletContainer( "SystemToolsTonopahHomePageMessages", "MessageDisplay", null, false );

			this.panelTonopahMain.Controls.Add( buttonScripletContainer.WebBrowser );
			this.panelTonopahMain.Controls.Add( messageScripletContainer.WebBrowser );

			buttonScripletContainer.WebBrowser.Location = new Point( 5, 5 );
			// With the designer panel size of 874 by 465, the button view sits at (5,5) and is 874
			// - 10 = 864 wide by 180 high.
			buttonScripletContainer.WebBrowser.Size = new Size( this.panelTonopahMain.Width - 10, 180 );
			buttonScripletContainer.WebBrowser.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;

			messageScripletContainer.WebBrowser.Location = new Point( 5, 240 );
			// The message view starts at y 240 and is 864 wide by 465 - 242 = 223 high, sized from
			// the panel as it is at construction.
			messageScripletContainer.WebBrowser.Size = new Size( this.panelTonopahMain.Width - 10, this.panelTonopahMain.Height - 242 );
			// It is anchored to the bottom while the button view is anchored to the top, so a
			// change in panel height moves the message view rather than stretching either one.
			messageScripletContainer.WebBrowser.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;

			// Completion callback for the Tonopah category: it shows the two status buttons
			// without tooltips, the alerts and discovery containers with tooltips, and the support
			// container without. Each goes through the container method its delegate names, and a
			// name that is not loaded is skipped.
			OnCompleteDelegate delg = delegate( List<ViewableScriptlet> scripts ) {
				DisplaySpecificScriptlet( new DisplayScriptletDelegate( buttonScripletContainer.DisplayScriptlet ), "SystemHealthButton", "false" );
				DisplaySpecificScriptlet( new DisplayScriptletDelegate( buttonScripletContainer.DisplayScriptlet ), "SystemSecurityButton", "false" );

				DisplaySpecificScriptlet( new DisplayScriptletDelegate( messageScripletContainer.DisplayMessageContainer ), "AlertsMessageContainer", "true" );
				DisplaySpecificScriptlet( new DisplayScriptletDelegate( messageScripletContainer.DisplayMessageContainer ), "DiscoveryMessageContainer", "true" );
				DisplaySpecificScriptlet( new DisplayScriptletDelegate( messageScripletContainer.DisplayScriptlet ), "SupportMessageContainer", "false" );

				return null;
			};

			MainController.Instance.ScriptletLoader.LoadCategory( Category.Tonopah, delg );

			// Each handler is called with a file location and reads its items from the
			// ScriptletLoader by category.
			MainController.Instance.TonopahController.CriticalUpdateEvent.RegisterNewManifestAvailable( new TonopahEventHandler.DownloadCompleteDelegate( NewCriticalMessagesAvailable ) );
			MainController.Instance.TonopahController.OfferEvent.RegisterNewManifestAvailable( new TonopahEventHandler.DownloadCompleteDelegate( NewOffersAvailable ) );
			MainController.Instance.TonopahController.PopupEvent.RegisterNewManifestAvailable( new TonopahEventHandler.DownloadCompleteDelegate( NewPopupsAvailable ) );
		}

		/// <summary>
		/// Every loaded Offer scriptlet is switched to the OfferPreview style before it is handed
		/// to DisplayOfferPreview, so the preview is drawn in that style.
		/// </summary>
		private void NewOffersAvailable( string fileLocation ) {
			List<ViewableScriptlet> offers = MainController.Instance.ScriptletLoader.GetLoadedCategory( Category.Offer );
			foreach( ViewableScriptlet os in offers ) {
                os.Scriptlet.Style = DisplayStyle.OfferPreview;
                messageScripletContainer.DisplayOfferPreview(os);
			}

            // The badge is updated only for a nonzero count, so an empty list leaves the previous
            // number in place. With 3 offers the queued script is
            // meldanix.UpdateDivTag('DiscoveryMessageContainer', 'messagecontainer-number', '3');
            if (offers.Count > 0)
            {
                string jsCommand = "meldanix.UpdateDivTag('DiscoveryMessageContainer', 'messagecontainer-number', '" + (offers.Count) + "');";
                messageScripletContainer.JavaScriptQueue.AddJavaScript(jsCommand);
            }
		}

		private void NewPopupsAvailable(string fileLocation)
		{
		}

		/// <summary>
		/// Follows the same pattern as NewOffersAvailable, but for the Message category: each item
		/// gets the MessagePreview style and goes through DisplayScriptlet, and a nonzero count
		/// updates the alerts badge. With 2 messages, the queued number is '2'.
		/// </summary>
		private void NewCriticalMessagesAvailable( string fileLocation ) {
			List<ViewableScriptlet> criticals = MainController.Instance.ScriptletLoader.GetLoadedCategory( Category.Message );
			foreach( ViewableScriptlet cs in criticals ) {
				cs.Scriptlet.Style = DisplayStyle.MessagePreview;
				messageScripletContainer.DisplayScriptlet( cs );
			}
            if (criticals.Count > 0)
            {
                string jsCommand = "meldanix.UpdateDivTag('AlertsMessageContainer', 'messagecontainer-number', '" + (criticals.Count) + "');";
                messageScripletContainer.JavaScriptQueue.AddJavaScript(jsCommand);
            }
		}

		/// <summary>
		/// Looks the scriptlet up by name, and a missing name does nothing. The "display-tooltip"
		/// value is set on the scriptlet before CompleteScriptletConversion runs, so it is in place
		/// for the conversion.
		/// </summary>
		private void DisplaySpecificScriptlet( DisplayScriptletDelegate DisplayFunc, string name, string displayTooltip ) {
			Scriptlet loadedScriptlet = MainController.Instance.ScriptletLoader.GetLoadedScriptlet( name );
			if( loadedScriptlet != null ) {
				loadedScriptlet.setValue( "display-tooltip", displayTooltip );
				DisplayFunc.Invoke( ViewableScriptlet.CompleteScriptletConversion( loadedScriptlet ) );
			}
		}

		/// <summary>
		/// Fills the summary strip with a docked SystemSummaryTable, with serial and warranty
		/// hidden, over a stretched background image.
		/// </summary>
		private void InitSystemSummaryPanel() {
			SystemSummaryTable systemSummaryTable = new SystemSummaryTable();
			systemSummaryTable.Dock = DockStyle.Fill;
			systemSummaryTable.Margin = new Padding( 0 );
			systemSummaryTable.ShowSerial = false;
			systemSummaryTable.ShowWarranty = false;

			systemSummaryPanel.BackgroundImage = meldanix.models.properties.ImageManager.GetImage( "systemtools\\sys_info_breadcrumb_container" );
			systemSummaryPanel.BackgroundImageLayout = ImageLayout.Stretch;

			systemSummaryPanel.Controls.Add( systemSummaryTable );
		}
		/// <summary>
		/// Allocates the back buffer lazily at the current client size and draws it unscaled at
		/// (0,0).
		/// </summary>
		protected override void OnPaint( PaintEventArgs e ) {
			if( _backBuffer == null )
				_backBuffer = new Bitmap( this.ClientSize.Width, this.ClientSize.Height );
			Graphics g = Graphics.FromImage( _backBuffer );
			g.Dispose();
			e.Graphics.DrawImageUnscaled( _backBuffer, 0, 0 );
		}

		protected override void OnPaintBackground( PaintEventArgs pevent ) {
		}

		/// <summary>
		/// Dropping the buffer here makes the next OnPaint allocate one at the new client size.
		/// </summary>
		protected override void OnSizeChanged( EventArgs e ) {
			if( _backBuffer != null ) {
				_backBuffer.Dispose();
				_backBuffer = null;
			}
			base.OnSizeChanged( e );
		}
		#region Designer Code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// components is created in InitializeComponent, and it is the only thing disposed
			// here, and only when disposing is true.
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}


		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.panelTonopahMain = new meldanix.views.custom.controls.CurvedContainerPanel( this.components );
			this.systemSummaryPanel = new meldanix.views.custom.controls.BorderedImagePanel();
			this.SuspendLayout();
			// 
			// panelTonopahMain
			// 
			this.panelTonopahMain.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
						| System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.panelTonopahMain.AutoScroll = true;
			this.panelTonopahMain.CustomBrush = null;
			this.panelTonopahMain.GradientBackgroundColorEnd = System.Drawing.Color.White;
			this.panelTonopahMain.GradientBackgroundColorStart = System.Drawing.Color.Blue;
			this.panelTonopahMain.Location = new System.Drawing.Point( 3, 60 );
			this.panelTonopahMain.Name = "panelTonopahMain";
			this.panelTonopahMain.Size = new System.Drawing.Size( 874, 465 );
			this.panelTonopahMain.TabIndex = 1;
			this.panelTonopahMain.ThisThumbScroll = true;
			// 
			// systemSummaryPanel
			// 
			this.systemSummaryPanel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.systemSummaryPanel.BackColor = System.Drawing.Color.Transparent;
			this.systemSummaryPanel.ImageSet = "foobar";
			this.systemSummaryPanel.Location = new System.Drawing.Point( 3, 11 );
			this.systemSummaryPanel.Name = "systemSummaryPanel";
			this.systemSummaryPanel.Size = new System.Drawing.Size( 874, 35 );
			this.systemSummaryPanel.TabIndex = 0;
			// 
			// SystemToolsTonopahHomePage
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add( this.panelTonopahMain );
			this.Controls.Add( this.systemSummaryPanel );
			this.Name = "SystemToolsTonopahHomePage";
			this.Size = new System.Drawing.Size( 880, 531 );
			this.ResumeLayout( false );

		}
		#endregion
		#endregion

	}
}
