/*
 * Builds a white panel that lists, under a localized prompt, one TonopahDeviceRow for each
 * top-level device or scripted subcategory of the assigned category, and turns link clicks into
 * page navigation. Set Category first, then call PopulateDevicesUnderCategory, which collapses the
 * panel and rebuilds its table from scratch on every call. CategoryItemClicked passes the clicked
 * link's Tag to the main controller's action manager as a ShowDevicePage action.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using asapi;
using meldanix.controllers;
using meldanix.controllers.actions.pagenav;
using meldanix.views.custom.controls;
using meldanix.models.categorizer;
using meldanix.models.properties;

namespace meldanix.tonopah.UI.controls
{
	public class DeviceButtonPanel : ButtonChildPanel
	{
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Root whose top-level children become rows; PopulateDevicesUnderCategory reads it and
		/// also passes it to every row it builds.
		/// </summary>
		private asapi.CategoryNode m_categoryNode = null;
		
		/// <summary>
		/// A device whose localized device-type description appears in this list gets no row.
		/// </summary>
		private List<string> capabilities = new List<string>();

		public DeviceButtonPanel() : base()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
			Panel.BackColor = Color.White;
			// The panel starts collapsed.
			this.Expand(false);
		}

		public asapi.CategoryNode Category
		{
			get => m_categoryNode;
			set => m_categoryNode = value;
		}
		
		public void PopulateDevicesUnderCategory()
		{
			// Collapses the panel and clears earlier rows, so repeated calls replace the list
			// rather than append to it.
			this.Expand(false);
			this.Panel.Controls.Clear();

			DoubleBufferedTableLayoutPanel tblLayout = new DoubleBufferedTableLayoutPanel();
			tblLayout.AutoSize = true;
			tblLayout.Dock = DockStyle.Fill;

			SmartLabel lblInstruct = new SmartLabel();
			lblInstruct.Text = MeldanixLocalization.GetString("AbstractDevicePage.chooseADevice");
			lblInstruct.AutoSize = true;
			lblInstruct.Padding = new Padding(10);
			tblLayout.Controls.Add(lblInstruct);

			// Only top-level nodes are walked, so deeper descendants get no row of their own here.
			foreach(ICategoryNode o in CategorizerUtility.GetListOfTopLevelNodes(this.m_categoryNode))
			{
				if(o is DeviceNode)
				{
					DeviceNode n = o as DeviceNode;
					// A device is listed only when it has a first test.
					if(n.device().firstTest() != null && ! capabilities.Contains(n.device().deviceType().localizedDescription()))
					{
						DoubleBufferedTableLayoutPanel tblDevice = new DoubleBufferedTableLayoutPanel();
						TonopahDeviceRow symptomNode = new TonopahDeviceRow(n.device(), ((ICategoryNode)n).script(), this.m_categoryNode);
						symptomNode.AutoSize = true;
						symptomNode.Margin = new Padding(10, 0, 0, 8);
						tblLayout.Controls.Add(symptomNode);
						tblLayout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
					}
				}
				else if (o is CategoryNode)
				{
					CategoryNode n = o as CategoryNode;
					// A subcategory gets a row only if it carries its own explicit script.
					if(((ICategoryNode)n).hasExplicitScript())
					{
						DoubleBufferedTableLayoutPanel tblDevice = new DoubleBufferedTableLayoutPanel ();
						TonopahDeviceRow symptomNode = new TonopahDeviceRow(n, this.m_categoryNode);
						symptomNode.Margin = new Padding(10, 0, 0, 8);
						symptomNode.AutoSize = true;
						tblLayout.RowStyles.Add (new RowStyle (SizeType.AutoSize));
						tblLayout.Controls.Add (symptomNode);
					}
				}
			}
			// The table is attached to the panel only after every row is added.
			this.Panel.Controls.Add(tblLayout);
		}
		
		#region Event Handlers
		protected void CategoryItemClicked(object source, LinkLabelLinkClickedEventArgs e)
		{
			SmartLinkLabel sender = source as SmartLinkLabel;
			// The Tag type picks the ShowDevicePage overload; a Tag of any other type does
			// nothing.
			if(sender.Tag is asapi.DeviceCapability)
			{
				MainController.Instance.ActionManager.Execute(new ShowDevicePage(sender.Tag as DeviceCapability));
			}
			else if(sender.Tag is asapi.CategoryNode)
			{
				MainController.Instance.ActionManager.Execute(new ShowDevicePage(sender.Tag as CategoryNode));
			}
		}

		#endregion

		#region Overrides
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on explicit disposal, before the base class
			// cleans up.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// DeviceButtonPanel
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Name = "DeviceButtonPanel";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
