/*
 * Builds a vertically scrolling list of large clickable buttons, one for each top-level
 * categorizer node whose element type is "linkpanelscript" or "linkpanelscripteditor". A script
 * node gets a button only when a cached ScriptSpecification exists for its key and has enumerated
 * tests, and clicking it starts the script on the running page. Editor nodes get a button that
 * opens the script editor page. Each button is a bordered panel holding a two-column table, with
 * the icon spanning both rows beside the title and description, and all its parts share the same
 * hover and click handlers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using asapi;
using meldanix.controllers.actions.pagenav;
using meldanix.models.categorizer;
using meldanix.models.properties;
using meldanix.models.script;
using meldanix.models.script.conditionalscripts;
using meldanix.views.custom.controls;
using meldanix.views.custom.utilities;
using meldanix.views.pages.testing.scriptconfirmation;
using MainController = meldanix.controllers.MainController;

namespace meldanix.views.pages.home.veldarex {
	public class VeldarexHomePage : UserControl {
		#region Private Members

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private meldanix.views.custom.controls.DoubleBufferedPanel scrollingPanel;
		private meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel contentPanel;
		#endregion Private Members
		public VeldarexHomePage()
			: base() {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// A node that is not a UIElementNode, or that has any other element type, adds
			// nothing.
			foreach( ICategoryNode node in CategorizerUtility.GetListOfTopLevelNodes() ) {
				if( node is UIElementNode ) {
					UIElementNode uinode = node as UIElementNode;
					if( uinode.elementType() == "linkpanelscript" ) {
						ScriptSpecification ss = ScriptSpecificationCache.Instance.GetSpecificationByKey( uinode.key() );
						if( ss != null && ss.HasEnumeratedTests ) {
							this.addScriptButton( uinode, setButtonClickMethod( ss ) );
						}
					}
					else if( uinode.elementType() == "linkpanelscripteditor" ) {
						this.addScriptButton( uinode, delegate( object a, EventArgs b ) {
							MainController.Instance.ActionManager.Execute( new ShowScriptEditorPage() );
						} );
					}
				}
			}
			// Appends one trailing empty row after the buttons, then sizes the scroll area to the
			// content's preferred size so scrollbars appear when the list is taller than the view.
			// For example, the designer's RowCount of 1 becomes 4 after three buttons are placed
			// at rows 1, 2 and 3, and this line makes it 5.
			contentPanel.RowCount++;
			contentPanel.RowStyles.Add( new RowStyle() );
			scrollingPanel.AutoScrollMinSize = contentPanel.PreferredSize;
		}
		/// <summary>
		/// Adds one button row to contentPanel. The click handler is attached to the panel, table,
		/// description and icon, and it reaches the title through LinkClicked.
		/// </summary>
		private void addScriptButton( UIElementNode uinode, EventHandler buttonClick ) {
			// initialize controls
			BorderedImagePanel buttonPanel = new BorderedImagePanel();
			DoubleBufferedTableLayoutPanel table = new DoubleBufferedTableLayoutPanel();
			SmartLabel desc = new SmartLabel();
			SmartLinkLabel title = new SmartLinkLabel();
			DynamicPictureBox icon = new DynamicPictureBox();

			// Shared by all five controls: moving the pointer from one to another raises leave on
			// the first and enter on the next, so the icon shrinks and then grows again in turn.
			EventHandler mouseOver = ( object a, EventArgs b ) => {
				icon.StartGrow();
			};

			EventHandler mouseOut = ( object a, EventArgs b ) => {
				icon.StartShrink();
			};

			// add button panel to row of panel to be shown in the content panel
			this.contentPanel.Controls.Add( buttonPanel, 0, this.contentPanel.RowCount++ );
			// The Add above places the panel at the old RowCount (1 for the first button) and
			// raises the count; this line supplies the style for that new row.
			this.contentPanel.RowStyles.Add( new RowStyle() );

			// button controls
			buttonPanel.AutoSize = true;
			buttonPanel.Controls.Add( table );
			buttonPanel.Cursor = Cursors.Hand;
			buttonPanel.Dock = DockStyle.Fill;
			buttonPanel.ImageSet = "tw_button";
			buttonPanel.Margin = new Padding( 20 );
			buttonPanel.Name = "buttonPanel";
			buttonPanel.MouseEnter += mouseOver;
			buttonPanel.MouseLeave += mouseOut;
			buttonPanel.Click += buttonClick;

			// content-holding table controls
			table.AutoSize = true;
			table.ColumnCount = 2;
			table.ColumnStyles.Add( new ColumnStyle() );
			table.ColumnStyles.Add( new ColumnStyle() );
			table.Controls.Add( desc, 1, 1 );
			table.Controls.Add( icon, 0, 0 );
			table.Controls.Add( title, 1, 0 );
			table.Cursor = Cursors.Hand;
			table.Dock = DockStyle.Fill;
			table.Name = "table";
			table.RowCount = 2;
			table.RowStyles.Add( new RowStyle() );
			table.RowStyles.Add( new RowStyle() );
			table.MouseEnter += mouseOver;
			table.MouseLeave += mouseOut;
			table.Click += buttonClick;

			// description controls
			desc.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			desc.AutoSizeVertical = true;
			desc.Cursor = Cursors.Hand;
			desc.Name = "description";
			desc.PostResizeParentLayout = true;
			desc.Text = uinode.description();
			desc.MouseEnter += mouseOver;
			desc.MouseLeave += mouseOut;
			desc.Click += buttonClick;

			// icon controls
			icon.Cursor = Cursors.Hand;
			icon.Image = ImageManager.GetImage64( uinode.icon() );
			icon.Name = "icon";
			// The icon sits in column 0 and spans both rows, while the title is at row 0 and the
			// description at row 1 of column 1.
			table.SetRowSpan( icon, 2 );
			icon.Size = new Size( 64, 64 );
			icon.MouseEnter += mouseOver;
			icon.MouseLeave += mouseOut;
			icon.Click += buttonClick;

			// title controls
			title.AutoSize = true;
			title.Name = "title";
			title.SmartFont = new SmartFont( SmartFontSize.Header_2, SmartFontStyle.Bold );
			title.TabIndex = 2;
			title.TabStop = true;
			title.Text = uinode.title();
			title.MouseEnter += mouseOver;
			title.MouseLeave += mouseOut;
			setButtonClickMethodLinkHack( title, buttonClick );
		}

		/// <summary>
		/// The returned handler captures ss. On each click it builds a fresh
		/// ScriptSpecificationControl with a null second argument, wraps its Script in a
		/// UIScriptContainer and executes ShowScriptRunningPage.
		/// </summary>
		private static EventHandler setButtonClickMethod( ScriptSpecification ss ) {
			EventHandler EHB = delegate( object a, EventArgs b ) {
				ScriptSpecificationControl scriptSpecConfirm = new ScriptSpecificationControl( ss, null );
				UIScriptContainer uiscript = new UIScriptContainer( scriptSpecConfirm.Script );
				ShowScriptRunningPage action = new ShowScriptRunningPage( uiscript );
				MainController.Instance.ActionManager.Execute( action );
			};
			return EHB;
		}

		/// <summary>
		/// A link label reports activation through LinkClicked rather than Click, so this forwards
		/// that event to the shared handler, with the title as sender and EventArgs.Empty.
		/// </summary>
		private static void setButtonClickMethodLinkHack( SmartLinkLabel title, EventHandler buttonClick ) {
			title.LinkClicked += delegate( object a, LinkLabelLinkClickedEventArgs b ) {
				buttonClick.Invoke( title, EventArgs.Empty );
			};
		}

		#region Designer Code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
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
			this.scrollingPanel = new meldanix.views.custom.controls.DoubleBufferedPanel( this.components );
			this.contentPanel = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel( this.components );
			this.scrollingPanel.SuspendLayout();
			this.contentPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// scrollingPanel
			// 
			this.scrollingPanel.AutoScroll = true;
			this.scrollingPanel.Controls.Add( this.contentPanel );
			this.scrollingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.scrollingPanel.Location = new System.Drawing.Point( 0, 0 );
			this.scrollingPanel.Name = "scrollingPanel";
			this.scrollingPanel.Padding = new System.Windows.Forms.Padding( 0, 20, 120, 0 );
			this.scrollingPanel.Size = new System.Drawing.Size( 498, 416 );
			this.scrollingPanel.TabIndex = 1;
			this.scrollingPanel.ThisThumbScroll = false;
			// 
			// contentPanel
			// 
			this.contentPanel.ColumnCount = 1;
			this.contentPanel.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle() );
			this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.contentPanel.Location = new System.Drawing.Point( 20, 20 );
			this.contentPanel.Name = "contentPanel";
			this.contentPanel.RowCount = 1;
			this.contentPanel.RowStyles.Add( new System.Windows.Forms.RowStyle() );
			this.contentPanel.Size = new System.Drawing.Size( 458, 376 );
			this.contentPanel.TabIndex = 1;
			// 
			// VeldarexHomePage
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add( this.scrollingPanel );
			this.Name = "VeldarexHomePage";
			this.Size = new System.Drawing.Size( 498, 416 );
			this.scrollingPanel.ResumeLayout( false );
			this.contentPanel.ResumeLayout( false );
			this.contentPanel.PerformLayout();
			this.ResumeLayout( false );

		}
		#endregion
		#endregion
	}
}
