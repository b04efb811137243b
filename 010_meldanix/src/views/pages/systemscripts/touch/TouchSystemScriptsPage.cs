/*
 * Fills a touch-style icon slider with one icon for each top-level categorizer node that is a
 * UIElementNode of element type "linkpanelscript". Each icon keeps its node in Tag. A click looks
 * up the script specification by the node's key and opens the script confirmation page, or logs an
 * error if no specification matches. The slider's own Load is deferred until the page first
 * receives a client size change.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using asapi;

using log4net;
using meldanix.controllers;
using meldanix.controllers.actions;
using meldanix.controllers.actions.pagenav;
using meldanix.models.categorizer;
using meldanix.models.properties;
using meldanix.models.script.conditionalscripts;
using meldanix.views.custom.controls.iconslider;

namespace meldanix.views.pages.systemscripts.touch
{
	public class TouchSystemScriptsPage : UserControl
	{
		private bool loaded = false;
		
		private System.ComponentModel.IContainer components;
		private StaticIconSliderControl iconSliderControl1;
		
		// Logger
		private static log4net.ILog __log;
		/// <summary>
		/// Logger is created on first use and then reused.
		/// </summary>
		private static log4net.ILog LOG
		{
			get
			{
				if (__log == null)
				{
					__log = LogManager.GetLogger(typeof(TouchSystemScriptsPage));
				}
				return __log;
			}
		}
		
		public TouchSystemScriptsPage()
		{
			InitializeComponent();
			iconSliderControl1.LeftArrowImage = ImageManagerFactory.GetImage(@"jan\nav_arrow_left_small");
			iconSliderControl1.RightArrowImage = ImageManagerFactory.GetImage(@"jan\nav_arrow_right_small");
			iconSliderControl1.BackDropImage = ImageManagerFactory.GetImage(@"icon_channel_backdrop");
			
			List<ICategoryNode> nodes = CategorizerUtility.GetListOfTopLevelNodes();			
			foreach (ICategoryNode icn in nodes)
			{
				// Nodes of other kinds, or other element types, get no icon.
				if(icn is UIElementNode)
				{
					UIElementNode elemNode = icn as UIElementNode;
					if(elemNode.elementType() == "linkpanelscript")
					{
						StaticSlidingIcon ssi = new StaticSlidingIcon();
						ssi.Image = ImageManagerFactory.GetImage(@"jan\system_script");
						// The node is kept on the icon so the click handler can recover its key.
						ssi.Tag = elemNode;
						ssi.Title = elemNode.name();
						ssi.OnIconClicked += new StaticSlidingIcon.IconClicked(this.OnIconClicked);
						iconSliderControl1.AddStaticSlidingIcon(ssi);	
					}
				}
			}
		}
		
		private void OnIconClicked(Object source, StaticSlidingIconEventArgs args)
		{
			StaticSlidingIcon icon = (StaticSlidingIcon) source;
			UIElementNode uiel = (UIElementNode) icon.Tag;
			ScriptSpecification spec = ScriptSpecificationCache.Instance.GetSpecificationByKey(uiel.key());

			// The wait cursor is set before the branch, so it applies whether or not a
			// specification is found.
			this.Cursor = Cursors.WaitCursor;
			if (spec != null)
			{
				MainController.Instance.ActionManager.Execute(new controllers.actions.pagenav.ShowScriptConfirmationPage(spec, null, null));
			}
			else
			{
				TouchSystemScriptsPage.LOG.Error("Conditional Script with key (" + uiel.key() + ") could not be found.");
			}
		}
		
		void TouchSystemScriptsPage_ClientSizeChanged(object sender, EventArgs e)
		{
			// Only the first size change loads the slider; the flag stops repeated loads on later
			// resizes.
			if(loaded == false)
			{
				iconSliderControl1.Load();
				loaded = true;
			}
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			this.iconSliderControl1 = new StaticIconSliderControl();
			this.SuspendLayout();
			// 
			// iconSliderControl1
			// 
			this.iconSliderControl1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.iconSliderControl1.BackColor = Color.Transparent;
			this.iconSliderControl1.BackDropImage = null;
			this.iconSliderControl1.LeftArrowImage = null;
			this.iconSliderControl1.Location = new Point(20, 290);
			this.iconSliderControl1.Name = "iconSliderControl1";
			this.iconSliderControl1.RightArrowImage = null;
			this.iconSliderControl1.Size = new Size(760, 250);
			this.iconSliderControl1.TabIndex = 0;
			this.iconSliderControl1.Text = "iconSliderControl1";
			// 
			// TouchSystemScriptsPage
			// 
			this.AutoScaleMode = AutoScaleMode.None;
			this.Controls.Add(this.iconSliderControl1);
			this.Name = "TouchSystemScriptsPage";
			this.Size = new Size(800, 600);
			this.ClientSizeChanged += new EventHandler(this.TouchSystemScriptsPage_ClientSizeChanged);
			this.ResumeLayout(false);
		}
	}
}
