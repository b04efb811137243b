/*
 * Builds a page that lists each top-level category as a group box, each category's devices as
 * checkboxes, and each device's tests as checkboxes laid out in two columns beneath it. Every test
 * checkbox carries a TestRunSpec in its Tag and is kept in testCheckboxen, which drives both the
 * run button's enabled state and the script built on click. Checking a device copies its state
 * onto that device's tests. Clicking run appends the checked tests' specs to a new Script and
 * navigates to the script-running page.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using meldanix.controllers;
using meldanix.controllers.actions.pagenav;
using meldanix.models.categorizer;
using meldanix.models.properties;
using meldanix.models.script;
using meldanix.views.custom;
using meldanix.views.custom.controls;
using meldanix.views.custom.utilities;
using asapi;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace meldanix.views.pages.testing.scriptconfirmation.veldarex
{
	public partial class ScriptEditorConfirmationPage : UserControl
	{
		/// <summary>
		/// Holds every test checkbox made by AddTest, in creation order; device checkboxes are
		/// never added, so only tests count toward enabling run or go into the script.
		/// </summary>
		private List<CheckBox> testCheckboxen=new List<CheckBox>();
		
		public ScriptEditorConfirmationPage()
		{
			InitializeComponent();
			
			titleIcon.Image=ImageManager.GetImage48("log");
			titleLabel.Text=MeldanixLocalization.GetString("generic_RUNNING_TITLE");
			runButton.Text=MeldanixLocalization.GetString("DevicePage.runtest");
			
			// The designer's default row and column styles are cleared so each category can be
			// appended as its own auto-sized row.
			contentPanel.RowCount=0;
			contentPanel.ColumnCount=1;
			contentPanel.RowStyles.Clear();
			contentPanel.ColumnStyles.Clear();
			contentPanel.ColumnStyles.Add(new ColumnStyle());
			
			foreach(ICategoryNode n in CategorizerUtility.GetListOfTopLevelNodes())
			{
				CategoryNode cn=n as CategoryNode;
				if(cn!=null)
				{
					AddCategory(cn);
				}
			}
			
			// Called once with nulls to set the initial button state; since no test starts
			// checked, run begins disabled.
			cb_CheckedChanged(null,null);
		}
		
		private void AddCategory(CategoryNode cn)
		{
			SmartGroupBox test=new SmartGroupBox();
			test.AutoSize=true;
			test.Dock=DockStyle.Fill;
			test.Text=cn.title();
			
			// The post-increment places the group box in the current last row and then grows the
			// count, e.g. the first category goes to row 0 and RowCount becomes 1.
			contentPanel.Controls.Add(test,0,contentPanel.RowCount++);
			contentPanel.RowStyles.Add(new RowStyle());
			
			DoubleBufferedTableLayoutPanel deviceTable=new DoubleBufferedTableLayoutPanel();
			deviceTable.AutoSize=true;
			deviceTable.ColumnCount=1;
			deviceTable.ColumnStyles.Add (new ColumnStyle ());
			deviceTable.Dock=DockStyle.Fill;
			deviceTable.RowCount=0;
			deviceTable.Size=new System.Drawing.Size (50, 50);
				
			deviceTable.CellPaint+=new TableLayoutCellPaintEventHandler(tlp_CellPaint);
		
			
			test.Controls.Add(deviceTable);
			foreach(ICategoryNode child in CategorizerUtility.GetListOfTopLevelNodes(cn))
			{
				DeviceNode dn=child as DeviceNode;
				if(dn!=null)
				{
					AddDevice(deviceTable,dn);
				}
			}
		}
		
		private void tlp_CellPaint (Object sender, TableLayoutCellPaintEventArgs e)
		{
			// Each device adds two rows (checkbox, then its tests), so even rows are the device
			// checkbox rows: 0, 2, 4.
			if (e.Row%2==0)
			{
				e.Graphics.FillPath (new LinearGradientBrush(e.CellBounds,Color.SlateGray,Color.Transparent,0f),GraphicsUtility.RoundACorner(e.CellBounds,3,GraphicsUtility.CurveType.All));
			}
		}

		private void AddDevice(TableLayoutPanel deviceTable, DeviceNode dn)
		{
			SmartCheckBox device=new SmartCheckBox();
			device.AutoSize=true;
			device.Dock=DockStyle.Fill;
			device.Text=dn.title();
			
			
			DoubleBufferedTableLayoutPanel testTable=new DoubleBufferedTableLayoutPanel();
			testTable.AutoSize=true;
			testTable.ColumnCount=2;
			testTable.ColumnStyles.Add(new ColumnStyle (SizeType.Percent,33));
			testTable.ColumnStyles.Add (new ColumnStyle (SizeType.Percent,33));
			testTable.ColumnStyles.Add (new ColumnStyle (SizeType.Percent,33));
			testTable.Dock=DockStyle.Fill;
			testTable.Margin=new Padding(10,0,0,0);
			testTable.RowCount=0;
			testTable.Size=new System.Drawing.Size (50, 50);
			
			// Setting each test's Checked raises that test's own CheckedChanged when the value
			// changes, so the run button is re-evaluated too.
			device.CheckedChanged+=CopyDeviceCheckToTests(device,testTable);
			
			Device d=dn.device();
			Test t=d.firstTest();
			
			while(t!=null)
			{	
				AddTest(testTable,d,t);
				t=d.nextTest();
			}
			
			// Devices with no tests are left out; otherwise the device checkbox and its test table
			// take two consecutive rows.
			if(testTable.Controls.Count>0)
			{
				
				deviceTable.Controls.Add(device,0,deviceTable.RowCount++);
				deviceTable.RowStyles.Add(new RowStyle());
				deviceTable.Controls.Add(testTable,0,deviceTable.RowCount++);
				deviceTable.RowStyles.Add(new RowStyle());
			}
		}
		
		private EventHandler CopyDeviceCheckToTests(CheckBox devicecb,TableLayoutPanel tlp)
		{
			return delegate(object a, EventArgs b)
			{
				foreach(Control c in tlp.Controls)
				{
					CheckBox cb=c as CheckBox;
					if(cb!=null)
					{
						cb.Checked=devicecb.Checked;
					}
				}
			};
		}
		
		
		private void AddTest(TableLayoutPanel testTable, Device d, Test t)
		{
			SmartCheckBox cb=new SmartCheckBox();
			cb.AutoSize=true;
			cb.Text=t.localizedName();
			cb.Tag=new TestRunSpec(asapicsharp.deviceByGuid(d.guid()),asapicsharp.testByGuid(t.guid()));
			
			cb.CheckedChanged+=new EventHandler(cb_CheckedChanged);
			
			testCheckboxen.Add(cb);
			
			// The column is the count before adding modulo the two columns, e.g. tests go to
			// (0,0), (1,0), then (0,1).
			testTable.Controls.Add
				(
					cb,
					testTable.Controls.Count%testTable.ColumnCount,
					testTable.RowCount
				);

			// Once a row holds ColumnCount checkboxes the row count advances so the next test
			// starts a new row.
			if(testTable.Controls.Count%testTable.ColumnCount==0)
			{
				testTable.RowCount++;
				testTable.RowStyles.Add(new RowStyle());
			}
		}
		
		private void cb_CheckedChanged(object sender, EventArgs e)
		{
			runButton.Enabled=false;
			foreach(CheckBox cb in testCheckboxen)
			{
				if(cb.Checked)
				{
					runButton.Enabled=true;
				}
			}
		}
		
		private void runButton_Click(object sender, EventArgs e)
		{
	        Script s=new Script();
			s.setDescription(MeldanixLocalization.GetString("generic_RUNNING_TITLE"));
			
			foreach(CheckBox cb in testCheckboxen)
			{
				// Specs are appended in checkbox creation order, i.e. category, then device, then
				// test order.
				if(cb.Checked && cb.Tag is TestRunSpec)
				{
					s.append(cb.Tag as TestRunSpec);
				}
			}
			MainController.Instance.ActionManager.Execute(new ShowScriptRunningPage(new UIScriptContainer(s)));
		}
	}
}
