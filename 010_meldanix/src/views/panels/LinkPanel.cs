/*
 * Builds a vertical navigation panel from the categorizer's top-level nodes, drawing each node as
 * a text link label or as an image hover button, and turns clicks into actions run by the main
 * controller's action manager. The constructor runs in a fixed order: designer layout, then the
 * optional powered-by logo, then the links, then the scroll size taken from the filled flow panel,
 * then a subscription to page-action events. Most clickable controls carry in their Tag what their
 * click handler needs: a CategoryNode, an action name, a URL, a script key or a tool name. The
 * resultAction field links the "lastTestResult" entry to the page-action events. That entry starts
 * disabled, and a copy of the latest executed ShowScriptResultsPage is stored so the link can
 * replay it. The same event handler disables the whole panel while a page action that requires it
 * is running.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using log4net;

using asapi;

using meldanix.controllers;
using meldanix.controllers.actions.pagenav;
using meldanix.controllers.actions.utility;
using meldanix.helpers.externalinterfaces;
using meldanix.models.alerts;
using meldanix.models.categorizer;
using meldanix.models.externaltools;
using meldanix.models.properties;
using meldanix.models.script;
using meldanix.models.script.conditionalscripts;
using meldanix.views.custom.controls;
using meldanix.views.custom.utilities;
using meldanix.views.pages.testing.scriptconfirmation;

namespace meldanix.views.panels
{
	public class LinkPanel : UserControl
	{
        /// <summary>
        /// Created lazily on the first read of LOG; in this class only the script click handler
        /// logs.
        /// </summary>
        private static ILog __log;
        private static ILog LOG
        {
            get
            {
                if (__log == null)
                {
                    __log = LogManager.GetLogger(typeof(meldanix.views.panels.LinkPanel));
                }

                return __log;
            }
        }

		/// <summary>
		/// Width for text-mode controls; image-mode buttons take flowLinkPanel's current width
		/// instead.
		/// </summary>
		private const int DEFAULT_ELEMENT_WIDTH = 200;

		/// <summary>
		/// LinkMargin is applied to text link labels, and SeperatorMargin to the title labels of
		/// text separators.
		/// </summary>
		private readonly Padding LinkMargin = new Padding(12, 8, 0, 0);
		private readonly Padding SeperatorMargin = new Padding(8, 10, 0, 0);

		/// <summary>
		/// Null until a ShowScriptResultsPage action executes. Adding a "lastTestResult" link
		/// resets it to null, and the link's click does nothing while it stays null.
		/// </summary>
		private IAction resultAction = null;

		private IContainer components;
		private FlowLayoutPanel flowLinkPanel;
		private DoubleBufferedPanel ScrollingPanel;
		private DynamicPictureBox poweredLogo;

		#region Construction and Destruction

		/// <summary>
		/// The parameterless constructor builds the text-link layout.
		/// </summary>
		public LinkPanel() :
			this(false)
		{
		}

		public LinkPanel(bool useImages)
		{
			InitializeComponent();

			// Must run before the links are added: when no logo image is configured it docks the
			// scroll panel to fill the control.
			IntializePoweredByLogo();

			this.Left = 0;

			AddLinks(useImages);

			// Set after AddLinks because the auto-sizing flow panel starts at 0x0 and only reaches
			// its full height once every link has been added; an earlier call would give no
			// vertical scroll range.
			ScrollingPanel.AutoScrollMinSize = new Size(0, this.flowLinkPanel.Height);

			// The action manager belongs to a singleton, so this subscription keeps the panel
			// referenced until Dispose removes it.
			MainController.Instance.ActionManager.OnPageActionExecuted += OnPageActionExecuted;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			// Unsubscribes whether or not disposing is true, so the handler is always detached
			// before base disposal.
			MainController.Instance.ActionManager.OnPageActionExecuted -= OnPageActionExecuted;
			base.Dispose(disposing);
		}

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Places flowLinkPanel inside ScrollingPanel and anchors the logo below it. The flow panel
		/// grows and shrinks top-down with its content, and the logo stays hidden until
		/// IntializePoweredByLogo shows it.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.flowLinkPanel = new FlowLayoutPanel();
			this.ScrollingPanel = new DoubleBufferedPanel(this.components);
			this.poweredLogo = new DynamicPictureBox();
			this.ScrollingPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// flowLinkPanel
			// 
			this.flowLinkPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.flowLinkPanel.AutoSize = true;
			this.flowLinkPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.flowLinkPanel.FlowDirection = FlowDirection.TopDown;
			this.flowLinkPanel.Location = new Point(0, 0);
			this.flowLinkPanel.Margin = new Padding(0);
			this.flowLinkPanel.Name = "flowLinkPanel";
			this.flowLinkPanel.Size = new Size(0, 0);
			this.flowLinkPanel.TabIndex = 0;
			// 
			// ScrollingPanel
			// 
			this.ScrollingPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.ScrollingPanel.AutoScroll = true;
			this.ScrollingPanel.Controls.Add(this.flowLinkPanel);
			this.ScrollingPanel.Location = new Point(0, 0);
			this.ScrollingPanel.Margin = new Padding(0);
			this.ScrollingPanel.Name = "ScrollingPanel";
			this.ScrollingPanel.Size = new Size(220, 455);
			this.ScrollingPanel.TabIndex = 0;
			this.ScrollingPanel.ThisThumbScroll = true;
			// 
			// poweredLogo
			// 
			this.poweredLogo.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.poweredLogo.AnimationInterval = 25;
			this.poweredLogo.BackColor = Color.Transparent;
			this.poweredLogo.Image = null;
			this.poweredLogo.Location = new Point(3, 458);
			this.poweredLogo.Name = "poweredLogo";
			this.poweredLogo.PercentageFinal = 100;
			this.poweredLogo.PercentageInitial = 80;
			this.poweredLogo.PictureAlignment = PictureAlignments.MIDDLE_LEFT;
			this.poweredLogo.Size = new Size(214, 23);
			this.poweredLogo.TabIndex = 1;
			this.poweredLogo.Text = "dynamicPictureBox1";
			this.poweredLogo.TimeToFinishAnimation = 0.2;
			this.poweredLogo.ToolTipText = "";
			this.poweredLogo.Visible = false;
			// 
			// LinkPanel
			// 
			this.AutoScaleMode = AutoScaleMode.None;
			this.AutoSize = true;
			this.Controls.Add(this.poweredLogo);
			this.Controls.Add(this.ScrollingPanel);
			this.Margin = new Padding(0);
			this.Name = "LinkPanel";
			this.Size = new Size(220, 484);
			this.ScrollingPanel.ResumeLayout(false);
			this.ScrollingPanel.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		#region Contruction Methods

        /// <summary>
        /// Initializes the Powered By design and image
        /// </summary>
        private void IntializePoweredByLogo()
        {
            // Docking to Fill also covers the 29-pixel strip (control height 484 minus scroll
            // panel height 455) that is otherwise kept for the logo.
            if (AppSetting.IMAGES_POWEREDBY_LOGO.StringValue == null)
            {
                // hide the powered by image since there was no image in the phdata
                ScrollingPanel.Dock = DockStyle.Fill;
            }
            else
            {
                poweredLogo.Visible = true;

                poweredLogo.Image = AppSetting.IMAGES_POWEREDBY_LOGO.ImageValue;
                
			    // Overrides the designer's initial value of 80. Unless a URL is configured below,
			    // PercentageFinal keeps the designer's 100, equal to this value.
			    poweredLogo.PercentageInitial = 100;
                
			    if (AppSetting.URL_POWERBY_LOGO.StringValue != null)
			    {
				    // poweredLogo_Click reads this URL back from Tag. The hover and click handlers
				    // are wired only when a URL exists.
				    poweredLogo.Tag = AppSetting.URL_POWERBY_LOGO.StringValue;
				    poweredLogo.Click += new EventHandler(poweredLogo_Click);
				    poweredLogo.MouseEnter += new EventHandler(feedback_MouseEnter);
				    poweredLogo.MouseLeave += new EventHandler(feedback_MouseLeave);
				    poweredLogo.Cursor = Cursors.Hand;
				    poweredLogo.PercentageFinal = 95;
			    }
            }
        }

		private void AddLinks(bool useImages)
		{
			
			// Nodes become controls top-down in list order; nodes that are neither CategoryNode
			// nor UIElementNode are skipped.
			foreach (ICategoryNode node in CategorizerUtility.GetListOfTopLevelNodes())
			{
				if (node is CategoryNode)
				{
					AddCategoryNode(node as CategoryNode, useImages);
				}
				else if (node is UIElementNode)
				{
					AddUIElementNode(node as UIElementNode, useImages);
				}
			}
		}

		private void AddCategoryNode(CategoryNode categoryNode, bool useImages)
		{
			if (!useImages)
			{
				AddTextCategoryNode(categoryNode);
				return;
			}

			AddImageCategoryNode(categoryNode);
		}

		private void AddImageCategoryNode(CategoryNode categoryNode)
		{
			// Image names are "gaming\" plus the key plus a state suffix, e.g. key "storage" gives
			// "gaming\storage_active" and "gaming\storage_inactive".
			Image imageActive = ImageManager.GetImage("gaming\\" + categoryNode.key() + "_active");
			Image imageInactive = ImageManager.GetImage("gaming\\" + categoryNode.key() + "_inactive");

			ImageHoverButtonControl ibc = new ImageHoverButtonControl(imageActive, imageInactive);
			ibc.Cursor = Cursors.Hand;
			ibc.Margin = new Padding(0);
			// Taking the taller of the two images keeps either state from being clipped.
			ibc.Height = Math.Max(imageActive.Height, imageInactive.Height);
			ibc.Width = this.flowLinkPanel.Width;
			ibc.Text = categoryNode.name();
			ibc.ToolTipText = categoryNode.description();
			// OnCategoryNodeLinkClicked casts Tag straight back to CategoryNode, so it must hold
			// the node itself.
			ibc.Tag = categoryNode;
			ibc.Click += OnCategoryNodeLinkClicked;

			this.flowLinkPanel.Controls.Add(ibc);
		}

		private void AddTextCategoryNode(CategoryNode categoryNode)
		{
			SmartLinkLabel ll = new SmartLinkLabel();
			ll.AutoSizeVertical = true;
			ll.LinkClicked += OnCategoryNodeLinkClicked;
			ll.Margin = LinkMargin;
			ll.Tag = categoryNode;
			ll.Text = categoryNode.name();
			ll.ToolTipText = categoryNode.description();
			ll.Width = LinkPanel.DEFAULT_ELEMENT_WIDTH;
			this.flowLinkPanel.Controls.Add(ll);
		}

		private void AddUIElementNode(UIElementNode UIElementNode, bool useImages)
		{
			if (!useImages)
			{
				AddTextUIElementNode(UIElementNode);
				return;
			}

			AddImageUIElementNode(UIElementNode);
		}

		private void AddImageUIElementNode(UIElementNode UIElementNode)
		{
			// An image separator uses one unsuffixed image for both states, is PrettyEnabled false
			// and gets no click handler. Its Tag holds the node, not a string, so
			// OnPageActionExecuted never matches it.
			if (UIElementNode.elementType() == "separator")
			{
				Image aii = ImageManager.GetImage("gaming\\" + UIElementNode.key());
				ImageHoverButtonControl ibc = new ImageHoverButtonControl(aii, aii);
				ibc.Cursor = Cursors.Hand;
				ibc.PrettyEnabled = false;
				ibc.Margin = new Padding(0);
				ibc.Height = aii.Height;
				ibc.Width = this.flowLinkPanel.Width;
				ibc.Text = UIElementNode.name();
				ibc.ToolTipText = UIElementNode.description();
				ibc.Tag = UIElementNode;
				this.flowLinkPanel.Controls.Add(ibc);
			}
			else if (UIElementNode.elementType() == "linkpanelaction")
			{
				Image imageActive = ImageManager.GetImage("gaming\\" + UIElementNode.key() + "_active");
				Image imageInactive = ImageManager.GetImage("gaming\\" + UIElementNode.key() + "_inactive");

				ImageHoverButtonControl ibc = new ImageHoverButtonControl(imageActive, imageInactive);
				ibc.Cursor = Cursors.Hand;
				ibc.Margin = new Padding(0);
				ibc.Height = Math.Max(imageActive.Height, imageInactive.Height);
				ibc.Width = this.flowLinkPanel.Width;
				ibc.Text = UIElementNode.name();
				ibc.ToolTipText = UIElementNode.description();
				// This string is the action name compared in OnLinkPanelActionClicked.
				ibc.Tag = UIElementNode.elementData();

				if (UIElementNode.elementData() == "alerts")
				{
					// With no cached alerts, the alerts button is shown disabled and does not
					// blink.
					if (AlertsCache.Instance.Alerts.Count == 0)
					{
						ibc.PrettyEnabled = false;
					}
					else
					{
						ibc.LinkColor = AppSetting.COLOR_ALERTSHEADER_LINK.ColorValue;

						// A blink count of 0 means no blinking. A negative count never reaches the
						// decrement below, so it blinks until the panel goes away.
						if (AppSetting.ALERTS_BLINK_COUNT.IntValue != 0)
						{
							Timer t = new Timer();
							bool active = false;
							int count = AppSetting.ALERTS_BLINK_COUNT.IntValue;

							t.Interval = 1000;
							// Each tick flips the image, and count drops only on the flip from
							// active to inactive. With count 3: tick 1 shows active, tick 2 shows
							// inactive (3 to 2), and so on until tick 6 brings it to 0, stops the
							// timer and leaves the inactive image, six seconds in all.
							t.Tick += delegate(object o, EventArgs a)
							{
								if (active)
								{
									ibc.ShowInactiveImage();

									if (count > 0)
									{
										if (--count == 0)
										{
											t.Stop();
										}
									}
								}
								else
								{
									ibc.ShowActiveImage();
								}

								active = !active;
							};
							t.Start();
						}
					}
				}
				else if (UIElementNode.elementData() == "lastTestResult")
				{
					ibc.PrettyEnabled = false;
					// Disabled and cleared until OnPageActionExecuted sees a script results page
					// and turns the link back on.
					resultAction = null;
				}
				else if ((UIElementNode.elementData() == "createBootableCd") &&
					(asapicsharp.firstDevice(DeviceCapability.CDR()) == null))
				{
					ibc.PrettyEnabled = false;
				}

				ibc.Click += OnLinkPanelActionClicked;

				this.flowLinkPanel.Controls.Add(ibc);
			}
			else if (UIElementNode.elementType() == "linkpanelurlaction")
			{
				Image imageActive = ImageManager.GetImage("gaming\\" + UIElementNode.key() + "_active");
				Image imageInactive = ImageManager.GetImage("gaming\\" + UIElementNode.key() + "_inactive");

				ImageHoverButtonControl ibc = new ImageHoverButtonControl(imageActive, imageInactive);
				ibc.Cursor = Cursors.Hand;
				ibc.Margin = new Padding(0);
				ibc.Height = Math.Max(imageActive.Height, imageInactive.Height);
				ibc.Width = this.flowLinkPanel.Width;
				ibc.Text = UIElementNode.name();
				ibc.ToolTipText = UIElementNode.description();
				ibc.Tag = UIElementNode.elementData();

				// For contactUs, a configured URL replaces the raw element data. Otherwise
				// elementData itself is passed on as the target of RunExternalToolAction.
				if ((UIElementNode.elementData() == "contactUs") &&
					(AppSetting.HELP_CONTACTUS_URL.StringValue != null))
				{
					ibc.Tag = AppSetting.HELP_CONTACTUS_URL.StringValue;
				}
				else
				{
					ibc.Tag = UIElementNode.elementData();
				}

				ibc.Click += new EventHandler(OnLinkPanelUrlActionClicked);
				this.flowLinkPanel.Controls.Add(ibc);
			}
			else if (UIElementNode.elementType() == "linkpanelscript")
			{
				Image imageActive = ImageManager.GetImage("gaming\\" + UIElementNode.key() + "_active");
				Image imageInactive = ImageManager.GetImage("gaming\\" + UIElementNode.key() + "_inactive");

				ImageHoverButtonControl ibc = new ImageHoverButtonControl(imageActive, imageInactive);
				ibc.Cursor = Cursors.Hand;
				ibc.Margin = new Padding(0);
				ibc.Height = Math.Max(imageActive.Height, imageInactive.Height);
				ibc.Width = this.flowLinkPanel.Width;
				ibc.Text = UIElementNode.name();
				ibc.ToolTipText = UIElementNode.description();
				// The node key is used by OnLinkPanelScriptClicked to look up the script
				// specification.
				ibc.Tag = UIElementNode.key();

				ibc.Click += new EventHandler(OnLinkPanelScriptClicked);
				this.flowLinkPanel.Controls.Add(ibc);
			}
			else if (UIElementNode.elementType() == "linkpanelscripteditor")
			{
				Image imageActive = ImageManager.GetImage("gaming\\" + UIElementNode.key() + "_active");
				Image imageInactive = ImageManager.GetImage("gaming\\" + UIElementNode.key() + "_inactive");

				ImageHoverButtonControl ibc = new ImageHoverButtonControl(imageActive, imageInactive);
				ibc.Cursor = Cursors.Hand;
				ibc.Margin = new Padding(0);
				ibc.Height = Math.Max(imageActive.Height, imageInactive.Height);
				ibc.Width = this.flowLinkPanel.Width;
				ibc.Text = UIElementNode.name();
				ibc.ToolTipText = UIElementNode.description();
				ibc.Tag = UIElementNode.key();
				// In image mode the script editor entry opens the script editor page.
				ibc.Click += new EventHandler(OnLinkPanelScriptEditorClicked);

				this.flowLinkPanel.Controls.Add(ibc);
			}
		}

		private void AddTextUIElementNode(UIElementNode UIElementNode)
		{
			// A text separator adds two controls: a bold title label and a one-pixel line under
			// it.
			if (UIElementNode.elementType() == "separator")
			{
				SmartLabel sl = new SmartLabel();
				sl.AutoSizeVertical = true;
				sl.Margin = SeperatorMargin;
				sl.SmartFont = new SmartFont(SmartFontSize.Header_4, SmartFontStyle.Bold);
				sl.Text = UIElementNode.name();
				sl.TitleStyle = true;
				sl.Width = LinkPanel.DEFAULT_ELEMENT_WIDTH;
				this.flowLinkPanel.Controls.Add(sl);

				SeparatorLine separator = new SeparatorLine();
				separator.AutoSize = true;
				separator.BackColor = Color.Transparent;
				separator.ForeColor = Color.Transparent;
				separator.Margin = new Padding(10, 4, 0, 0);
				// The minimum size keeps the line at least 200 pixels wide even when the flow
				// panel is narrower.
				separator.MinimumSize = new Size(LinkPanel.DEFAULT_ELEMENT_WIDTH, 1);
				separator.Size = new Size(this.flowLinkPanel.Width, 1);
				this.flowLinkPanel.Controls.Add(separator);
			}
			else if (UIElementNode.elementType() == "linkpanelaction")
			{
				SmartLinkLabel ll = new SmartLinkLabel();
				ll.AutoSizeVertical = true;
				ll.Margin = LinkMargin;
				ll.Tag = UIElementNode.elementData();
				ll.Text = UIElementNode.name();
				ll.ToolTipText = UIElementNode.description();
				ll.Width = LinkPanel.DEFAULT_ELEMENT_WIDTH;

				if (UIElementNode.elementData() == "alerts")
				{
					if (AlertsCache.Instance.Alerts.Count == 0)
					{
						ll.PrettyEnabled = false;
					}
					else
					{
						ll.LinkColor = AppSetting.COLOR_ALERTSHEADER_LINK.ColorValue;

						if (AppSetting.ALERTS_BLINK_COUNT.IntValue != 0)
						{
							Timer t = new Timer();
							bool active = false;
							int count = AppSetting.ALERTS_BLINK_COUNT.IntValue;

							t.Interval = 1000;
							// Alternates between the active link colour and the alerts header
							// colour, with the same count rules as the image version, and ends on
							// the header colour.
							t.Tick += delegate(object o, EventArgs a)
							{
								if (active)
								{
									ll.LinkColor = AppSetting.COLOR_ALERTSHEADER_LINK.ColorValue;

									if (count > 0)
									{
										if (--count == 0)
										{
											t.Stop();
										}
									}
								}
								else
								{
									ll.LinkColor = AppSetting.COLOR_FORECOLOR_LINK_ACTIVE.ColorValue;
								}

								active = !active;
							};
							t.Start();
						}
					}
				}
				else if (UIElementNode.elementData() == "lastTestResult")
				{
					ll.PrettyEnabled = false;
					resultAction = null;
				}
				else if ((UIElementNode.elementData() == "createBootableCd") &&
					(asapicsharp.firstDevice(DeviceCapability.CDR()) == null))
				{
					ll.PrettyEnabled = false;
				}

				ll.LinkClicked += OnLinkPanelActionClicked;

				this.flowLinkPanel.Controls.Add(ll);
			}
			else if (UIElementNode.elementType() == "linkpanelurlaction")
			{
				SmartLinkLabel ll = new SmartLinkLabel();
				ll.AutoSizeVertical = true;
				ll.Margin = LinkMargin;
				ll.Text = UIElementNode.name();
				ll.ToolTipText = UIElementNode.description();
				ll.Width = LinkPanel.DEFAULT_ELEMENT_WIDTH;

				if ((UIElementNode.elementData() == "contactUs") &&
					(AppSetting.HELP_CONTACTUS_URL.StringValue != null))
				{
					ll.Tag = AppSetting.HELP_CONTACTUS_URL.StringValue;
				}
				else
				{
					ll.Tag = UIElementNode.elementData();
				}

				ll.LinkClicked += OnLinkPanelUrlActionClicked;
				this.flowLinkPanel.Controls.Add(ll);
			}
			else if (UIElementNode.elementType() == "linkpanelmixedaction")
			{
				SmartLinkLabel ll = new SmartLinkLabel();
				ll.AutoSizeVertical = true;
				ll.Margin = LinkMargin;
				ll.Text = UIElementNode.name();
				ll.ToolTipText = UIElementNode.description();
				ll.Width = LinkPanel.DEFAULT_ELEMENT_WIDTH;

				// Chooses both the Tag and the click handler for this label from its element data.
				ParseNodeDataForOperatingSystemClickType(UIElementNode, ll);
				
				this.flowLinkPanel.Controls.Add(ll);
			}
			else if (UIElementNode.elementType() == "linkpanelscript")
			{
				SmartLinkLabel ll = new SmartLinkLabel();
				ll.AutoSize = true;
				ll.Margin = LinkMargin;
				ll.Tag = UIElementNode.key();
				ll.Text = UIElementNode.name();
				ll.ToolTipText = UIElementNode.description();
				ll.Width = LinkPanel.DEFAULT_ELEMENT_WIDTH;
				ll.LinkClicked += new LinkLabelLinkClickedEventHandler(OnLinkPanelScriptClicked);
				this.flowLinkPanel.Controls.Add(ll);
			}
			else if (UIElementNode.elementType() == "linkpanelscripteditor")
			{
				SmartLinkLabel ll = new SmartLinkLabel();
				ll.AutoSize = true;
				ll.Margin = LinkMargin;
				ll.Tag = UIElementNode.key();
				ll.Text = UIElementNode.name();
				ll.ToolTipText = UIElementNode.description();
				ll.Width = LinkPanel.DEFAULT_ELEMENT_WIDTH;
				ll.LinkClicked += new LinkLabelLinkClickedEventHandler(OnLinkPanelScriptEditorClicked);

				this.flowLinkPanel.Controls.Add(ll);
			}

		}

		#endregion
		
		/// <summary>
		/// Element data is a list of entries separated by ';', each holding "clickType, target, OS"
		/// separated by commas. Every entry needs at least three fields, or the indexing below
		/// throws. The first entry whose OS matches and whose type is "exe" or "url" wins.
		/// </summary>
		private void ParseNodeDataForOperatingSystemClickType(UIElementNode UIElementNode, SmartLinkLabel ll)
        {
			string data = UIElementNode.elementData();
			
			string[] clickTypeArray = data.Split(';');
			
			bool validNodeInfoFound = false;
			
			foreach (string clickTypeArrayElement in clickTypeArray)
			{
				validNodeInfoFound = false;
				
				string[] clickSubArray = clickTypeArrayElement.Split(',');
				
				// Trims the fields in place, so spaces around separators do not affect the OS and
				// type comparisons.
				TrimArray(clickSubArray);
				
				OperatingSystem currentOS = OperatingSystem.getCurrentOperatingSystem();

                // Builds "<platform> <major> <architecture>" with single spaces, which must equal
                // the entry's third field exactly.
                string strCurrentOS = currentOS.getPlatform().toString() + " " +
					currentOS.getMajor().toString() + " " +
					currentOS.getArchitecture().toString();
				
				string clickType = clickSubArray[0];
				string tag = clickSubArray[1];
				string opsys = clickSubArray[2];
			
				// Tag is assigned before the OS test. If nothing matches, the label therefore
				// keeps the last entry's target.
				ll.Tag = tag;
				
				if (opsys == strCurrentOS)
                {
					if(clickType == "exe")
					{
						ll.LinkClicked += OnLinkPanelExternalToolClicked;
						validNodeInfoFound = true;
						break;
					}
					else if(clickType == "url")
					{
						ll.LinkClicked += OnLinkPanelUrlActionClicked;
						validNodeInfoFound = true;
						break;
					}
				}
            }

			// The flag is reset at the start of each entry, so it is true only when the loop broke
			// on a match. Otherwise the URL handler is attached as a fallback.
			if(!validNodeInfoFound)
			{
				ll.LinkClicked += new LinkLabelLinkClickedEventHandler(OnLinkPanelUrlActionClicked);
			}
		}

		private void OnLinkPanelExternalToolClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			Control senderControl = sender as Control;
			string toolName = senderControl.Tag as string;

			// Launches applauncher.exe with the tool name from Tag as its argument.
			MainController.Instance.ActionManager.Execute(new RunExternalToolAction("applauncher.exe", toolName));
		}

		private void TrimArray(string[] subarray)
        {
            for (int i=0; i<subarray.Length; i++)
            {
                subarray[i] = subarray[i].Trim();
            }
        }

		/// <summary>
		/// Dispatches on the action-name string in Tag; unknown names do nothing. The source must
		/// be a Control, since its Tag is read without a null check.
		/// </summary>
		public void OnLinkPanelActionClicked(object source, EventArgs args)
		{
			Control control = source as Control;
			string actionName = control.Tag as string;

			if (actionName == "exit")
			{
				MainController.Instance.ActionManager.Execute(new ExitAction(true));
			}
			else if (actionName == "remoteAssistance")
			{
				MainController.Instance.ActionManager.Execute(ExternalToolsUtility.REMOTE_ASSISTANCE);
			}
			else if (actionName == "contactUs")
			{
				MainController.Instance.ActionManager.Execute(new ShowContactPage());
			}
			else if (actionName == "offersLink")
			{
				MainController.Instance.ActionManager.Execute(new ShowOffersLinkPage());
			}
			else if (actionName == "solutionsLink")
			{
				MainController.Instance.ActionManager.Execute(new ShowSolutionsLinkPage("BeginDiagnosis"));
			}
			else if (actionName == "alerts")
			{
				MainController.Instance.ActionManager.Execute(new ShowAlertsPage());
			}
			else if (actionName == "systemInformation")
			{
				MainController.Instance.ActionManager.Execute(new ShowSystemInformationPage());
			}
			else if (actionName == "systemProfile")
			{
				MainController.Instance.ActionManager.Execute(new ShowSystemProfilePage());
			}
			else if (actionName == "lastTestResult")
			{
				// Does nothing until a results page has run since the link was created.
				if (resultAction != null)
				{
					MainController.Instance.ActionManager.Execute(resultAction);
				}
			}
			else if (actionName == "opticalMediaChecker")
			{
				MainController.Instance.ActionManager.Execute(new LaunchToolModuleAction("pcdrmediachecker.p5x"));
			}
			else if (actionName == "versionInformation")
			{
				MainController.Instance.ActionManager.Execute(new ShowVersionInformationPage());
			}
			else if (actionName == "refreshDevices")
			{
				bool showSystemProfile = true;
				// The second argument tells the hardware enumeration to show the system profile
				// page.
				MainController.Instance.ActionManager.Execute(new EnumerateHardwareAction(true, showSystemProfile));
			}
			else if (actionName == "openHelp")
			{
				MainController.Instance.ActionManager.Execute(new ShowHelpWindow());
			}
			else if (actionName == "createBootableCd")
			{
				MainController.Instance.ActionManager.Execute(ExternalToolsUtility.CREATE_BOOTABLE_CD);
			}
			else if (actionName == "showSettingsPage")
			{
				MainController.Instance.ActionManager.Execute(new ShowApplicationSettingsPage());
			}
			else if (actionName == "performanceAndConfigurationHistory")
			{
				MainController.Instance.ActionManager.Execute(new ShowPerformanceAndConfigurationHistoryPage());
			}
		}

		/// <summary>
		/// Ignores sources that are not controls and tags that are not strings; otherwise the Tag
		/// is run as a URL or tool target.
		/// </summary>
		public void OnLinkPanelUrlActionClicked(object source, EventArgs e)
		{
			Control control = source as Control;
			if (control != null)
			{
				string url = control.Tag as string;
				if (url != null)
				{
					MainController.Instance.ActionManager.Execute(new RunExternalToolAction(url));
				}
			}
		}

		public void OnLinkPanelScriptClicked(object source, EventArgs e)
		{
			// Tag holds the node key set in the script branches. A missing specification is
			// logged, and any other setting value does nothing.
			string key = ((Control)source).Tag.ToString();

			ScriptSpecification scriptSpecification = ScriptSpecificationCache.Instance.GetSpecificationByKey(key);

			if (scriptSpecification != null)
			{
				if (AppSetting.LINKPANEL_SCRIPTACTION.EnumValue<LinkPanelScriptAction>() ==
					LinkPanelScriptAction.ShowScriptConfirmationPage)
				{
					MainController.Instance.ActionManager.Execute(
						new ShowScriptConfirmationPage(scriptSpecification, (Device)null, (CategoryNode)null));
				}
				else if (AppSetting.LINKPANEL_SCRIPTACTION.EnumValue<LinkPanelScriptAction>() ==
					LinkPanelScriptAction.ShowScriptRunningPage)
				{
					// The specification control is built only to obtain its Script for the running
					// page.
					ScriptSpecificationControl sc = new ScriptSpecificationControl(scriptSpecification, null);
					MainController.Instance.ActionManager.Execute(
						new ShowScriptRunningPage(new UIScriptContainer(sc.Script)));
				}
			}
			else
			{
				LOG.Error("Conditional Script with key (" + key + ") could not be found.");
			}
		}
		
		public void OnLinkPanelScriptEditorClicked(object source, EventArgs e)
		{
			MainController.Instance.ActionManager.Execute(new ShowScriptEditorPage());
		}

		public void OnCategoryNodeLinkClicked(object source, EventArgs e)
		{
			// Tag must be a CategoryNode, or this cast throws.
			CategoryNode categoryNode = (CategoryNode) ((Control) source).Tag;
			MainController.Instance.ActionManager.Execute(new ShowDevicePage(categoryNode));
		}

		private void OnPageActionExecuted(object source, PageActionExecutedEvtArgs args)
		{
			// Called for every executed page action. The panel stays disabled until a later action
			// that does not require disabling runs.
			this.Enabled = !args.PageAction.RequiresDisablingToRunTests();

			if (args.PageAction is ShowScriptResultsPage)
			{
				// Links are re-enabled only on the first results page; later ones just replace the
				// stored action.
				if (resultAction == null)
				{
					foreach (Control control in flowLinkPanel.Controls)
					{
						if ((control is IPrettyEnable) &&
							(control.Tag is string) &&
							(control.Tag.ToString() == "lastTestResult"))
						{
							(control as IPrettyEnable).PrettyEnabled = true;
						}
					}
				}

				// Stores a clone made by Clone() rather than the executed action itself; the
				// "lastTestResult" link re-executes this stored action.
				resultAction = (ShowScriptResultsPage)((ShowScriptResultsPage)args.PageAction).Clone();
			}
		}

        #region POWERED BY methods

		private void poweredLogo_Click(object sender, EventArgs e)
		{
			Control button = (Control)sender;
			string secondaryLink = button.Tag as string;
			// A null or empty Tag is ignored. Otherwise the URL goes to Process.Start.
			if (!string.IsNullOrEmpty(secondaryLink))
			{
				Process.Start(secondaryLink);
			}
		}

		private void feedback_MouseEnter(object sender, EventArgs e)
		{
			// Hover handlers are attached only when a logo URL is configured.
			poweredLogo.StartGrow();
		}

		private void feedback_MouseLeave(object sender, EventArgs e)
		{
			poweredLogo.StartShrink();
		}

        #endregion
	}
}
