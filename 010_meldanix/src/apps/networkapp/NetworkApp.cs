/*
 * Builds a network status panel: a row of images linking the adapter, firewall, default gateway
 * and internet with traffic indicators between them, a details table for the chosen adapter and
 * the default browser, speed-test and byte-count readouts, and a tools list that is filled on
 * first expansion. The constructor lays out these parts in a fixed order and then hooks
 * network-availability events. Choosing an adapter rebuilds the details table and caches that
 * adapter, whose byte-count timer drives the traffic indicators and counters. Handlers that can
 * run off the UI thread go through adapterUpdate and byteUpdates, which re-post themselves with
 * BeginInvoke when InvokeRequired. Row shading in the details table reads the status image name
 * stored in each row's icon Tag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using meldanix.controllers;
using meldanix.models;

using meldanix.helpers.externalinterfaces;
using meldanix.models.externaltools;
using meldanix.views.custom.controls;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using meldanix.controllers.actions.utility;
using meldanix.models.properties;
using meldanix.views.custom.utilities;
using meldanix.apps.networkapp;

namespace meldanix.apps.networkapp
{
	/// <summary>
	/// Summary description for NetworkApp.
	/// </summary>
	/// 
	public class NetworkApp : UserControl, IDisposable
	{

		/// <summary>
		/// Signature of adapterUpdate, kept so an adapter refresh can be marshaled onto the UI
		/// thread through BeginInvoke.
		/// </summary>
		private delegate void UpdateAdapter(string nicID);
		/// <summary>
		/// Signature of byteUpdates, used to marshal the transfer flags and byte totals onto the UI
		/// thread.
		/// </summary>
		private delegate void UpdatesBytes(Boolean bIncoming, Boolean bOutgoing, long nBytesSent, long nBytesReceived);

		/// <summary>
		/// Topography images in layout order are adapter (tmcAdapters), firewall, modem (default
		/// gateway) and globe (internet).
		/// </summary>
		private TopographyControl tcFirewall;
		private TopographyControl tcModem;
		private TopographyControl tcGlobe;
		private TopographyMultiDeviceControl tmcAdapters;
		private SmartLabel slAdapter;
		private SmartLabel slFirewall;
		private SmartLabel slGlobe;
		private SmartLabel slModem;

		/// <summary>
		/// The traffic indicators sit between the images: tf1 in column 1 (adapter to firewall),
		/// tf2 in column 3 (firewall to modem) and tf3 in column 5 (modem to globe).
		/// </summary>
		private TrafficControl tf1;
		private TrafficControl tf2;
		private TrafficControl tf3;

		/// <summary>
		/// Status image names; AddRow also stores them in each row's icon Tag, which
		/// tlpNetworkDetails_CellPaint compares against failImageName and warningImageName to shade
		/// rows.
		/// </summary>
		private string passImageName = "pass";
		private string failImageName = "fail";
		private string warningImageName = "warning";
		/// <summary>
		/// An address equal to this text is treated as missing, the same as a null or empty one.
		/// </summary>
		private string zeroIP = "0.0.0.0";
		private NetworkToolkit ntk = new NetworkToolkit();

		/// <summary>
		/// Light red fill for rows whose icon is the fail image.
		/// </summary>
		private System.Drawing.SolidBrush m_failBrush = new SolidBrush(Color.FromArgb(255, 229, 229));
		/// <summary>
		/// Light yellow fill for rows whose icon is the warning image.
		/// </summary>
		private System.Drawing.SolidBrush m_warningBrush = new SolidBrush(Color.FromArgb(255, 254, 229));
		/// <summary>
		/// A transparent fill is used for the header, column 0 and rows without a problem.
		/// </summary>
		private System.Drawing.SolidBrush m_okBrush = new SolidBrush(Color.Transparent);

		/// <summary>
		/// Set once by CacheWebBrowserInfo at construction, so rebuilding the details table does
		/// not fetch the home page icon again; it stays empty or null when the network or browser
		/// information is unavailable.
		/// </summary>
		private string m_cachedURIFavIcon = "";
		private System.Drawing.Image m_cachedURIFavIconImage = null;
		/// <summary>
		/// The adapter currently shown and subscribed to. It is null until PopulateAdapterDetails
		/// finds a match, and while it is null the availability handler, IsBadRouter and the
		/// properties button do nothing.
		/// </summary>
		private NetworkAdapterInfo myCachedAdapter = null;

		/// <summary>
		/// Point at adapterUpdate and byteUpdates; the background handlers call through these so
		/// the work lands on the UI thread.
		/// </summary>
		private UpdateAdapter UpdateAdapterCallback = null;
		private UpdatesBytes UpdateBytesCallback = null;
		private static MeldanixLog LOG = MeldanixLog.GetLogger(typeof(NetworkApp)); 
        #region Designer
        
		private System.ComponentModel.IContainer components;
		private DoubleBufferedPanel doubleBufferedPanel1;
		private DoubleBufferedTableLayoutPanel doubleBufferedTableLayoutPanel1;
		private DoubleBufferedTableLayoutPanel tlpAdapterButtons;
		private DoubleBufferedFlowLayoutPanel doubleBufferedFlowLayoutPanel1;
		private SmartButton btnViewProperties;
		private SmartButton btnRepairConnections;
		private SmartButton btnTestConnectionSpeed;
		private DoubleBufferedFlowLayoutPanel doubleBufferedFlowLayoutPanel2;
		private SmartLabel downloadSpeed;
		private SmartLabel downloadSpeedValue;
		private SmartLabel latency;
		private SmartLabel latencyValue;
		private CollapsableControl collapsibleTools;
		private DoubleBufferedTableLayoutPanel doubleBufferedTableLayoutPanel2;
		private SmartLabel lastTest;
		private SmartLabel lastTestValue;
		private SmartLabel bytesSent;
		private SmartLabel bytesSentValue;
		private SmartLabel bytesReceived;
		private SmartLabel bytesReceivedValue;
		private CurvedContainerPanel panelCurveTopography;
		private DoubleBufferedTableLayoutPanel tlpNetworkTopography;
		private DoubleBufferedTableLayoutPanel tlpNetworkTopographyImage;
		private DoubleBufferedTableLayoutPanel tlpNetworkDetails;
        #endregion

        #region Construcors
        /// <summary>
        /// The order matters because InitTopographyText creates the caption labels that
        /// InitTopograhpy then writes into. Calling them the other way round would dereference null
        /// labels.
        /// </summary>
        public NetworkApp()
		{
			InitializeComponent();

			doubleBufferedPanel1.Dock = DockStyle.Fill;

			// Runs before the details table can be populated, so AddWebBrowserInfo can use the
			// cached icon image.
			CacheWebBrowserInfo();

			// draw the topography
			InitCurveTopographyPanel();

			InitTopographyText();

			InitAdapterDetails();

			InitTopograhpy();

			InitAdapterButtons();

			InitSpeedValues();

			InitTools();

			// Subscribed last, so an availability event cannot reach
			// ReceiveNetworkAvailabilityUpdates before the callbacks below are assigned.
			ntk.UpdateNetworkAvailabilityEvent += new NetworkToolkit.UpdateNetworkAvailability(ReceiveNetworkAvailabilityUpdates);
			UpdateAdapterCallback = new UpdateAdapter(adapterUpdate);
			UpdateBytesCallback = new UpdatesBytes(byteUpdates);
		}

        /// <summary>
        /// Detaching from ntk and stopping the cached adapter's timer keeps their events from
        /// calling into this control after it is disposed. This happens only when disposing and
        /// components is not null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                ntk.UpdateNetworkAvailabilityEvent -= new NetworkToolkit.UpdateNetworkAvailability(ReceiveNetworkAvailabilityUpdates);
                UpdateAdapterCallback -= new UpdateAdapter(adapterUpdate);
                UpdateBytesCallback -= new UpdatesBytes(byteUpdates);
                UnsubscribeToAdapterEvents();
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public bool IsBadRouter
		{
			get
			{
				if (myCachedAdapter != null)
				{
					String data = myCachedAdapter.GetIP4Subnet();

					if (string.IsNullOrEmpty(data) || data == zeroIP)
					{
						return true;
					}
				
					data = myCachedAdapter.GetGateway();
				
					if (string.IsNullOrEmpty(data) || data == zeroIP)
					{
						return true;
					}
				
					data = myCachedAdapter.GetIP4Address();
				
					if (string.IsNullOrEmpty(data) || data == zeroIP)
					{
						return true;
					}
				}
				
				return false;
			}

		}
		#endregion


		#region Private Methods

		#region Layout

		#region LoadToolbar
		/// <summary>
		/// The width is set before asking for the preferred size so the size is measured for the
		/// panel's width. The tools themselves are added only on the first expansion.
		/// </summary>
		private void InitTools()
		{
			collapsibleTools.Width = this.Width;
			collapsibleTools.Size = collapsibleTools.GetPreferredSize(collapsibleTools.Size);
			collapsibleTools.Dock = DockStyle.Fill;

			collapsibleTools.Title = MeldanixLocalization.GetString("AbstractDevicePage.tools");

			collapsibleTools.OnFirstContentPanelExpansion += new CollapsableControl.FirstContentPanelExpansion(AddToolsFirstPanelExpansion);
		}

		/// <summary>
		/// Runs once, on the first expansion. It builds a three-column table of equal width and
		/// fills it with LoadTools before attaching it to the content panel.
		/// </summary>
		private void AddToolsFirstPanelExpansion(object source, EventArgs e)
		{
			
			DoubleBufferedTableLayoutPanel tlp = new DoubleBufferedTableLayoutPanel();

			tlp.ColumnCount = 3;
			tlp.AutoSize = false;
			tlp.Dock = DockStyle.Fill;

			tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.0F));
			tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.0F));
			tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.0F));

			LoadTools(tlp);

			collapsibleTools.ContentPanel.Controls.Add(tlp);
		}
		

		/// <summary>
		/// Reads the tool list filtered by a platform, major version and architecture string. It
		/// adds one link per tool, in order, and skips the Bluetooth file transfer tool when ntk
		/// reports no Bluetooth.
		/// </summary>
		private void LoadTools(DoubleBufferedTableLayoutPanel table)
		{
			LOG.Debug("Entering LoadTools");
			NetworkToolParser parser = new NetworkToolParser();

            LOG.Debug("I'm about to call OperatingSystem.getCurrentOperatingSystem()");

			OperatingSystem os = OperatingSystem.getCurrentOperatingSystem();
            LOG.Debug("Done calling getCurrentOperatingSystem");

			string osFilter = os.getPlatform().toString() + " " + os.getMajor().toString() + " " + os.getArchitecture().toString();
			LOG.Debug("OS Filter: " + osFilter);

            LOG.Debug("About to call parser.GetToolList(osFilter)");
			List<NetworkToolData> toolList = parser.GetToolList(osFilter);
	        LOG.Debug("Done calling getCurrentOperatingSystem3");
			// Incremented only for tools that are actually added, so a skipped tool leaves no
			// empty column.
			int col = 0;

			foreach (NetworkToolData ntd in toolList)
			{
				if ((!ntk.IsBlueToothCapable()) && (ntd.Key == "keyBlueToothFileTransferWizard"))
				{
                    // Won't add this tool, because we don't have bluetooth.
                    continue;
				}

				LOG.Debug("Before AddTool with " + ntd.Name);
				AddTool(table, MeldanixLocalization.GetString(ntd.Name), ntd, col++);
				LOG.Debug("Done with AddTool with " + ntd.Name);
			}
			LOG.Debug("Finished LoadTools");
		}

		/// <summary>
		/// The link's Tag keeps the tool data for HandleToolLaunchEvent. Each link goes into the
		/// row given by the table's current RowCount, at column col.
		/// </summary>
		private void AddTool(DoubleBufferedTableLayoutPanel table, string toolName, NetworkToolData method, int col)
		{
			SmartLinkLabel tool = new SmartLinkLabel();
			
			tool.Text = toolName;
			tool.AutoSize = true;
			tool.Dock = DockStyle.Fill;
			tool.Tag = method;
			tool.LinkClicked += new LinkLabelLinkClickedEventHandler(HandleToolLaunchEvent);

			table.Controls.Add(tool, col, table.RowCount);
		}

		/// <summary>
		/// KeyExternalTool must name a public static property of ExternalToolsUtility whose value
		/// is an IAction. GetProperty returns null for an unknown name, and the next line would
		/// then throw. The null target passed to GetValue reads the static value.
		/// </summary>
		private void HandleToolLaunchEvent(object source, LinkLabelLinkClickedEventArgs e)
		{
			SmartLinkLabel sl = (SmartLinkLabel)source;
			NetworkToolData ntd = (NetworkToolData)sl.Tag;

			System.Reflection.PropertyInfo prop = typeof(ExternalToolsUtility).GetProperty(ntd.KeyExternalTool);

			MainController.Instance.ActionManager.Execute((IAction)prop.GetValue(null, null));
		}

		#endregion

		/// <summary>
		/// Sets the bold captions and the regular value fonts, restores the stored speed-test
		/// results, and starts both byte counters at 0 until the first byteUpdates call.
		/// </summary>
		private void InitSpeedValues()
		{
			// need to figure out new column type
			downloadSpeed.Text = MeldanixLocalization.GetString("NetworkConnections.DownloadSpeed") + ":";
			downloadSpeed.SmartFont = new SmartFont(SmartFontSize.Small_2, SmartFontStyle.Bold);

			latency.Text = MeldanixLocalization.GetString("NetworkConnections.Latency") + ":";
			latency.SmartFont = new SmartFont(SmartFontSize.Small_2, SmartFontStyle.Bold);

			lastTest.Text = "Last Tested:";
			lastTest.SmartFont = new SmartFont(SmartFontSize.Small_2, SmartFontStyle.Bold);

			bytesSent.Text = "Bytes Sent:";
			bytesSent.SmartFont = new SmartFont(SmartFontSize.Small_2, SmartFontStyle.Bold);

			bytesReceived.Text = "Bytes Received:";
			bytesReceived.SmartFont = new SmartFont(SmartFontSize.Small_2, SmartFontStyle.Bold);

			lastTestValue.SmartFont = new SmartFont(SmartFontSize.Small_2);
			bytesReceivedValue.SmartFont = new SmartFont(SmartFontSize.Small_2);
			bytesSentValue.SmartFont = new SmartFont(SmartFontSize.Small_2);
			latencyValue.SmartFont = new SmartFont(SmartFontSize.Small_2);
			downloadSpeedValue.SmartFont = new SmartFont(SmartFontSize.Small_2);
			lastTestValue.SmartFont = new SmartFont(SmartFontSize.Small_2);

			LoadSpeedTestValues();

			bytesReceivedValue.Text = "0";
			bytesReceivedValue.AutoSize = true;

			bytesSentValue.Text = "0";
			bytesSentValue.AutoSize = true;

		}

		/// <summary>
		/// A missing stored value shows "Not Tested". Stored values are shown as they are,
		/// including their unit suffixes.
		/// </summary>
		private void LoadSpeedTestValues()
		{
			latencyValue.Text = RegistrySetting.LATENCY_VALUE.StringValue ?? "Not Tested";
			downloadSpeedValue.Text = RegistrySetting.DOWNLOAD_SPEED.StringValue ?? "Not Tested";
			lastTestValue.Text = RegistrySetting.LAST_TEST_DATE.StringValue ?? "Not Tested";
		}

		/// <summary>
		/// Writes the three displayed strings to the registry settings that LoadSpeedTestValues
		/// reads back when the control is next built.
		/// </summary>
		private void SaveSpeedTestValues(string latency, string downloadSpeed, string lastTest)
		{
			RegistrySetting.LATENCY_VALUE.StringValue = latency;
			RegistrySetting.DOWNLOAD_SPEED.StringValue = downloadSpeed;
			RegistrySetting.LAST_TEST_DATE.StringValue = lastTest;
		}

		private void InitAdapterButtons()
		{
			// run repair connection vbs
			this.btnRepairConnections.AutoSize = true;
			this.btnRepairConnections.Text =  MeldanixLocalization.GetString("NetworkConnections.RepairConnections");

			// make appropriate calls to the ASAPI calls to retreive a device's property
			this.btnViewProperties.AutoSize = true;
			this.btnViewProperties.Text =  MeldanixLocalization.GetString("NetworkConnections.ViewProperties");

			// Test connection Speed
			this.btnTestConnectionSpeed.AutoSize = true;
			this.btnTestConnectionSpeed.Text =  MeldanixLocalization.GetString("NetworkConnections.TestConnectionSpeed");
		}

		/// <summary>
		/// Replaces the designer's gradient with a light-to-dark grey fill at 260 degrees and no
		/// border.
		/// </summary>
		private void InitCurveTopographyPanel()
		{
			panelCurveTopography.BrushType = CurvedContainerPanel.BRUSH_TYPE.GRADIENT_BRUSH;
			panelCurveTopography.GradientBackgroundColorStart = Color.FromArgb(229, 229, 229);
			panelCurveTopography.GradientBackgroundColorEnd = Color.FromArgb(127, 127, 127);
			panelCurveTopography.BorderWidth = 0;
			panelCurveTopography.GradientAngle = 260; 
		}

		/// <summary>
		/// Creates the four caption labels that the topography methods and AddAdapter fill in. It
		/// must run before InitTopograhpy.
		/// </summary>
		private void InitTopographyText()
		{
			int col = 0;

			int row = 1;

			this.slAdapter = new meldanix.views.custom.controls.SmartLabel();
			this.slAdapter.AutoSize = true;
			this.slAdapter.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.slAdapter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.slAdapter.SmartFont = new meldanix.views.custom.utilities.SmartFont(SmartFontSize.Small_2);
			
			this.slFirewall = new meldanix.views.custom.controls.SmartLabel();
			this.slFirewall.AutoSize = true;
			this.slFirewall.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.slFirewall.Dock = System.Windows.Forms.DockStyle.Fill;
			this.slFirewall.SmartFont = new meldanix.views.custom.utilities.SmartFont(SmartFontSize.Small_2);

			this.slModem = new meldanix.views.custom.controls.SmartLabel();
			this.slModem.AutoSize = true;
			this.slModem.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.slModem.Dock = System.Windows.Forms.DockStyle.Fill;
			this.slModem.SmartFont = new meldanix.views.custom.utilities.SmartFont(SmartFontSize.Small_2);

			this.slGlobe = new meldanix.views.custom.controls.SmartLabel();
			this.slGlobe.AutoSize = true;
			this.slGlobe.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.slGlobe.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.slGlobe.SmartFont = new meldanix.views.custom.utilities.SmartFont(SmartFontSize.Small_2);;

			// The captions go in row 1 under the images in row 0 of the same seven-column table:
			// each sits in its image's even column and spans the traffic column after it, if any.
			tlpNetworkTopographyImage.Controls.Add(this.slAdapter, 2 * col++, row);
			this.tlpNetworkTopographyImage.SetColumnSpan(this.slAdapter, 2);
			
			tlpNetworkTopographyImage.Controls.Add(this.slFirewall, 2 * col++, row);
			this.tlpNetworkTopographyImage.SetColumnSpan(this.slFirewall, 2);
			
			tlpNetworkTopographyImage.Controls.Add(this.slModem, 2 * col++, row);
			this.tlpNetworkTopographyImage.SetColumnSpan(this.slModem, 2);
			
			tlpNetworkTopographyImage.Controls.Add(this.slGlobe, 2 * col++, row);
			this.tlpNetworkTopographyImage.SetColumnSpan(this.slGlobe, 1);
		}
		#region InitTopography & InitTopograhpy
		/// <summary>
		/// Each Init method adds its image and then its traffic indicator, advancing col. Adapter
		/// ends at 2, firewall at 4, modem at 6 and internet at 7, matching the seven-column table.
		/// </summary>
		private void InitTopograhpy()
		{
			tlpNetworkTopographyImage.Dock = DockStyle.Fill;

			int col = 0;
			InitAdapterTopography(ref col);
			InitFirewallTopography(ref col);
			InitModemTopography(ref col);
			InitInternetTopography(ref col);

			
		}

		
		/// <summary>
		/// The update handler is attached before InitalizeAdapters runs, so a notification raised
		/// during initialization still reaches ReceiveAdapterUpdates. At that point the modem and
		/// globe controls do not exist yet, which is why the image updates check for null.
		/// </summary>
		private void InitAdapterTopography(ref int col)
		{
			tmcAdapters = new TopographyMultiDeviceControl();
			tmcAdapters.Anchor = System.Windows.Forms.AnchorStyles.None;
			tmcAdapters.NotifyParenEvent += new TopographyMultiDeviceControl.NotifyParent(ReceiveAdapterUpdates);
			tmcAdapters.InitalizeAdapters();

			tlpNetworkTopographyImage.Controls.Add(tmcAdapters, col++, 0);
			// This is the first caption. AddAdapter later replaces it with the selected adapter's
			// description.
			slAdapter.Text = tmcAdapters.NetworkDeviceName;

			tf1 = new TrafficControl();
			tf1.Anchor = System.Windows.Forms.AnchorStyles.None;
			tlpNetworkTopographyImage.Controls.Add(tf1, col++, 0);
		}

		/// <summary>
		/// The globe always starts with the pass image. AddDefaultGateway and
		/// PopulateAdapterDetails change it later.
		/// </summary>
		private void InitInternetTopography(ref int col)
		{
			string networkPropertyName = MeldanixLocalization.GetString("NetworkConnections.Internet");
			tcGlobe = new TopographyControl("Network\\globe", this.passImageName, networkPropertyName, "");
			tcGlobe.Anchor = System.Windows.Forms.AnchorStyles.None;
			tlpNetworkTopographyImage.Controls.Add(tcGlobe, col++, 0);

			slGlobe.Text = networkPropertyName;

		}

		/// <summary>
		/// The modem represents the default gateway and starts as pass until AddDefaultGateway
		/// checks the gateway address.
		/// </summary>
		private void InitModemTopography(ref int col)
		{
			string networkPropertyName = MeldanixLocalization.GetString("NetworkConnections.DefaultGateway");
			tcModem = new TopographyControl("Network\\modem", this.passImageName, networkPropertyName, "");
			tcModem.Anchor = System.Windows.Forms.AnchorStyles.None;
			tlpNetworkTopographyImage.Controls.Add(tcModem, col++, 0);

			tf3 = new TrafficControl();
			tf3.Anchor = System.Windows.Forms.AnchorStyles.None;
			tlpNetworkTopographyImage.Controls.Add(tf3, col++, 0);

			slModem.Text = networkPropertyName;
		}

		/// <summary>
		/// ntk fills in the firewall name, whether one is enabled and how many there are. More than
		/// one gives warning even when disabled. Otherwise a disabled firewall gives fail. Example:
		/// count 2 with enabled false gives the warning image, and count 1 with enabled false gives
		/// the fail image.
		/// </summary>
		private void InitFirewallTopography(ref int col)
		{
			string val = "";
			bool isFirewallEnabled = false;
			int count = 0;
			string imageName = this.passImageName;

			// retrieve the firewall data
			ntk.IsFirewallEnabled(ref val, ref isFirewallEnabled, ref count);

			if (count > 1)
			{
				imageName = this.warningImageName;
			}

			else if (!isFirewallEnabled)
			{
				imageName = this.failImageName;
			}
			
			// Falls back to the localized generic firewall name when ntk reports no name. The same
			// text is used for the image and the caption.
			if (string.IsNullOrEmpty(val))
			{
				val = MeldanixLocalization.GetString("firewallToolName");
			}
			
			tcFirewall = new TopographyControl("img64_64\\firewall76", imageName, val, "");
			tcFirewall.Anchor = System.Windows.Forms.AnchorStyles.None;
			tlpNetworkTopographyImage.Controls.Add(tcFirewall, col++, 0);
			
			tf2 = new TrafficControl();
			tf2.Anchor = System.Windows.Forms.AnchorStyles.None;
			tlpNetworkTopographyImage.Controls.Add(tf2, col++, 0);
			
			slFirewall.Text = val;
		}
		#endregion
		#endregion

		#region Methods

		/// <summary>
		/// The selected item's tag is read as the NIC id. A tag that is not a string becomes null
		/// here.
		/// </summary>
		private void ReceiveAdapterUpdates(object sender, TopographyMultiDeviceEventArgs e)
		{
			// when the talk to the adapters we need to get a pretty name of it
			
			this.PopulateAdapterDetails( e.si.tag as string );	   
		}

		/// <summary>
		/// The NetworkItems argument is not used. The handler rescans all adapters and refreshes
		/// the details for every entry matching the cached adapter's id, going through the callback
		/// because this may run off the UI thread.
		/// </summary>
		private void ReceiveNetworkAvailabilityUpdates(NetworkItems ni)
		{
			if (this.myCachedAdapter == null)
			{
				return;
			}

			List<NetworkAdapterInfo> adapterInfos = ntk.GetNetworkAdapterInfo(true);

			foreach (NetworkAdapterInfo nai in adapterInfos)
			{
				if (nai.IsNicMatch(this.myCachedAdapter.nic.Id))
				{
					UpdateAdapterCallback.Invoke(nai.nic.Id);
				}
			}
		}

		
		/// <summary>
		/// Animates the indicators in the direction of travel: incoming runs from the internet side
		/// inward (tf3, tf2, tf1) and outgoing runs from the adapter outward. When IsBadRouter is
		/// true, tf3 is left out because the path ends at the gateway.
		/// </summary>
		private void FlashTraffic(Boolean bIncoming)
		{
			// The indicators are null only before the topography is built. Flashing is skipped
			// rather than risking a null reference.
			if ((tf3 == null) || (tf2 == null) || (tf1 == null))
			{
				// something bad happened..
				// don't flash..
				return;
			}
            try
            {
                if (IsBadRouter)
                {
                    if (bIncoming)
                    {
                        tf2.UpdateTraffic(bIncoming);
                        tf1.UpdateTraffic(bIncoming);
                    }
                    else
                    {
                        tf1.UpdateTraffic(bIncoming);
                        tf2.UpdateTraffic(bIncoming);
                    }
                }
                else	// all three
                {
                    if (bIncoming)
                    {
                        tf3.UpdateTraffic(bIncoming);
                        tf2.UpdateTraffic(bIncoming);
                        tf1.UpdateTraffic(bIncoming);
                    }
                    else
                    {
                        tf1.UpdateTraffic(bIncoming);
                        tf2.UpdateTraffic(bIncoming);
                        tf3.UpdateTraffic(bIncoming);
                    }
                }
            }
            catch(Exception e)
            {
                // Any exception from the indicators is only logged, so a byte update is never
                // stopped by the animation.
                LOG.Debug("Network App - flash traffic threw an exception: " + e.Message);
            }
		}
		
		#region Adapter Details

        /// <summary>
        /// InitAdapterDetails
        /// </summary>
        private void InitAdapterDetails()
		{
			// header
			this.AdapterDetailsColumnHeader();
		}

		/// <summary>
		/// Formats the details table and writes header row 0: an empty 24x24 icon cell followed by
		/// the Item, Description and Details captions in columns 1 to 3.
		/// </summary>
		private void AdapterDetailsColumnHeader()
		{
			this.tlpNetworkDetails.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this.tlpNetworkDetails.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
			this.tlpNetworkDetails.AutoSize = true;
			this.tlpNetworkDetails.AutoScroll = true;
			this.tlpNetworkDetails.Dock = DockStyle.Fill;
			DynamicPictureBox statusIcon = new DynamicPictureBox();

			statusIcon.Size = new Size(24, 24);
			tlpNetworkDetails.Controls.Add(statusIcon, 0, 0);
			SmartLabel smartLabel = new SmartLabel();
			smartLabel.AutoSize = true;
			smartLabel.SmartFont = new SmartFont(SmartFontSize.Small_2, SmartFontStyle.Bold);
			smartLabel.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			smartLabel.Text = MeldanixLocalization.GetString("NetworkConnections.Item");
			tlpNetworkDetails.Controls.Add(smartLabel, 1, 0);

			smartLabel = new SmartLabel();
			smartLabel.AutoSize = true;
			smartLabel.SmartFont = new SmartFont(SmartFontSize.Small_2, SmartFontStyle.Bold);
			smartLabel.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			smartLabel.Text = MeldanixLocalization.GetString("NetworkConnections.Description");
			tlpNetworkDetails.Controls.Add(smartLabel, 2, 0);

			smartLabel = new SmartLabel();
			smartLabel.AutoSize = true;
			smartLabel.SmartFont = new SmartFont(SmartFontSize.Small_2, SmartFontStyle.Bold);
			smartLabel.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			smartLabel.Text = MeldanixLocalization.GetString("NetworkConnections.Details");
			tlpNetworkDetails.Controls.Add(smartLabel, 3, 0);
		}

		/// <summary>
		/// Clears the whole table and rebuilds the header. Each adapter matching nicID gets five
		/// rows starting at row 1, and the browser rows follow. Example with one match and a home
		/// page: adapter 1, IP 2, MAC 3, subnet 4, gateway 5, browser 6, home page 7.
		/// </summary>
		private void PopulateAdapterDetails(string nicID)
		{
			this.tlpNetworkDetails.Controls.Clear();
			this.AdapterDetailsColumnHeader();

			List<NetworkAdapterInfo> adapterInfos = ntk.GetNetworkAdapterInfo(true);
			int row = 1;
			int col = 0;

			foreach (NetworkAdapterInfo nai in adapterInfos)
			{
				if (nai.IsNicMatch(nicID))
				{
					this.AddAdapter(row++, col, nai);
					this.AddIP4Address(row++, col, nai);
					this.AddMac(row++, col, nai);
					this.AddSubNet(row++, col, nai);
					this.AddDefaultGateway(row++, col, nai);

					// check the adapter's status, update the appropriate nodes if...
					if (nai.nic.OperationalStatus != OperationalStatus.Up)
					{
						// we can't guarantee that these are enabled
						if (tcModem != null)
						{
							tcModem.ReceiveNetworkImageUpdates(failImageName);
							tcGlobe.ReceiveNetworkImageUpdates(failImageName);
						}
					}

					// Makes this adapter the cached one. If several adapters match, the last one
					// stays subscribed.
					this.SubscribeToAdapterEvents(nai);
				}
			}
			
			// add in the default browser information
			row = this.AddWebBrowserInfo(row++, col);
		}
		#endregion

		#region WebBrowser 
		/// <summary>
		/// Uses its own NetworkToolkit instance. It stops early, leaving the icon image null, when
		/// the network is unavailable or no default browser information is returned.
		/// </summary>
		private void CacheWebBrowserInfo()
		{
			NetworkToolkit ntk = new NetworkToolkit();
			
			if (!ntk.IsNetworkAvailable)
			{
				return;
			}
			
			WebbrowserItems webbrowsereItem = ntk.GetASAPIDefaultWebBrowser();

			if (webbrowsereItem == null)
			{
				return;
			}

			if (!string.IsNullOrEmpty(webbrowsereItem.defaultHomePage))
			{
				this.m_cachedURIFavIcon = URLParser.FindFavIconPath(webbrowsereItem.defaultHomePage);
				m_cachedURIFavIconImage = WebbrowserItems.URItoBitmap(m_cachedURIFavIcon);
			}
		}

		/// <summary>
		/// Adds a browser row and, if a home page is set, a home page link row. It returns the next
		/// free row, or 0 when no browser information is available, in which case nothing is added.
		/// </summary>
		private int AddWebBrowserInfo(int row, int col)
		{
			string item;
			string description;
			string details;
			string image;
			System.Drawing.Image urlImage;
			WebbrowserItems webbrowserItems = this.ntk.GetASAPIDefaultWebBrowser();

			if (webbrowserItems == null)
			{
				return 0;
			}

			item = "Web Browser";
			description = webbrowserItems.browserName;
			details = "Version: " + webbrowserItems.version;
			// The browser icon value is passed on as an image name and loaded through AddRow like
			// the status images.
			image = webbrowserItems.iconBrowser;
			
			this.AddRow(row++, col, image, item, description, details);

			if (!string.IsNullOrEmpty(webbrowserItems.defaultHomePage))
			{
				item = "Default Home Page";
				description = webbrowserItems.defaultHomePage;
				details = "";
				urlImage = this.m_cachedURIFavIconImage;

				this.AddRowAsURL(row++, col, urlImage, item, description, details);
			}

			return row;
		}
		#endregion

		#region Subscribe, Unsuscribe, & handlers
		/// <summary>
		/// Stops the timer and detaches the handler on the cached adapter, if any. It leaves
		/// myCachedAdapter set.
		/// </summary>
		private void UnsubscribeToAdapterEvents()
		{
			if (this.myCachedAdapter != null)
			{
				this.myCachedAdapter.StopTimerBytesTransferred();
				this.myCachedAdapter.UpdateBytesTransferredEvent -= new NetworkAdapterInfo.UpdateBytesTransferred(this.myCachedAdapter_UpdateBytesTransferredEvent);
			}
		}

		/// <summary>
		/// The previous adapter is unsubscribed first, so only one adapter's timer feeds the
		/// counters at a time.
		/// </summary>
		private void SubscribeToAdapterEvents(NetworkAdapterInfo nai)
		{
			this.UnsubscribeToAdapterEvents();
			this.myCachedAdapter = nai;
			this.myCachedAdapter.UpdateBytesTransferredEvent += new NetworkAdapterInfo.UpdateBytesTransferred(myCachedAdapter_UpdateBytesTransferredEvent);
			this.myCachedAdapter.StartTimerBytesTransferred();
		}

		/// <summary>
		/// A nonzero delta in either direction marks traffic for flashing. Both totals go through
		/// UpdateBytesCallback because the adapter's timer may fire off the UI thread.
		/// </summary>
		private void myCachedAdapter_UpdateBytesTransferredEvent(object source, BytesTransferredEventArgs e)
		{
			Boolean bIncoming = false;
			Boolean bOutgoing = false;

			if (e.deltaReceived != 0)
			{
				bIncoming = true;
			}

			if (e.deltaSent != 0)
			{
				bOutgoing = true;
			}

			if (this.UpdateBytesCallback != null)
			{
				this.UpdateBytesCallback.Invoke(bIncoming, bOutgoing, e.newBytesSent, e.oldBytesReceived);
			}
		}
		#endregion

		#region Add Rows
		/// <summary>
		/// Always uses the pass image. It also renames the adapter caption under the topography to
		/// the adapter's description.
		/// </summary>
		private void AddAdapter(int row, int col, NetworkAdapterInfo ndi)
		{
			string item = ndi.nic.Name;
			string description = ndi.nic.Description;
			string details = ndi.nic.NetworkInterfaceType.ToString();

			this.slAdapter.Text = description;

			this.AddRow(row, col, passImageName, item, description, details);
		}

		private void AddIP4Address(int row, int col, NetworkAdapterInfo ndi)
		{
			string item = MeldanixLocalization.GetString("NetworkConnections.IPAddress");
			string description = ndi.GetIP4Address();
			string details = "";
			string img = passImageName;

			if (string.IsNullOrEmpty(description) || description == zeroIP)
			{
				img = failImageName;
			}

			this.AddRow(row, col, img, item, description, details);
		}

		/// <summary>
		/// PhysicalAddress.ToString gives hex digits without separators and an empty string when
		/// there is no address, which shows the fail image.
		/// </summary>
		private void AddMac(int row, int col, NetworkAdapterInfo ndi)
		{
			string item = MeldanixLocalization.GetString("NetworkConnections.PhysicalAddress");
			string description = ndi.nic.GetPhysicalAddress().ToString();
			string details = "";
			string img = passImageName;

			if (string.IsNullOrEmpty(description))
			{
				img = failImageName;
			}

			this.AddRow(row, col, img, item, description, details);
		}

		private void AddSubNet(int row, int col, NetworkAdapterInfo ndi)
		{
			string item = MeldanixLocalization.GetString("NetworkConnections.SubnetMask");
			string description = ndi.GetIP4Subnet();
			string details = "";
			string img = passImageName;

			if (string.IsNullOrEmpty(description) || description == zeroIP)
			{
				img = failImageName;
			}


			this.AddRow(row, col, img, item, description, details);
		}

		private void AddDefaultGateway(int row, int col, NetworkAdapterInfo ndi)
		{
			string item = MeldanixLocalization.GetString("NetworkConnections.DefaultGateway");
			string description = ndi.GetGateway();
			string details = " ";
			string img = passImageName;


			if (string.IsNullOrEmpty(description) || description == zeroIP)
			{
				img = warningImageName;
				details = "NetworkConnections.RepairWarningMessage";
			}
			
			if (tcModem != null)
			{
				tcModem.ReceiveNetworkImageUpdates(img);
			}

			if (tcGlobe != null)
			{
				tcGlobe.ReceiveNetworkImageUpdates(img);
			}

			this.AddRow(row, col, img, item, description, details);
		}

		/// <summary>
		/// Same layout as AddRow but with a link in the description column. The icon's Tag is
		/// empty, so this row never matches a status name and is never shaded. The details cell is
		/// added only when there is text.
		/// </summary>
		private void AddRowAsURL(int row, int col, Image img, string item, string description, string details)
		{
			int tempCol = col;

			// add in graphic
			DynamicPictureBox myAdapterImage = new DynamicPictureBox();
			myAdapterImage.PercentageInitial = 100;
			myAdapterImage.PercentageFinal = 100;
			myAdapterImage.Dock = DockStyle.Fill;
			myAdapterImage.Image = img;
			myAdapterImage.Tag = "";
			tlpNetworkDetails.Controls.Add(myAdapterImage, tempCol++, row);

			// this is the item "Default Home Page"
			SmartLabel mysmartLabel = new SmartLabel();
			mysmartLabel.Text = item;
			mysmartLabel.AutoSize = true;
			mysmartLabel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			mysmartLabel.SmartFont = new SmartFont(SmartFontSize.Small_2);
			tlpNetworkDetails.Controls.Add(mysmartLabel, tempCol++, row);

			// this is the URL 
			SmartLinkLabel myURL = new SmartLinkLabel();
			myURL.Text = description;
			myURL.AutoSize = true;
			myURL.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			myURL.SmartFont = new SmartFont(SmartFontSize.Small_2);
			myURL.LinkClicked += new LinkLabelLinkClickedEventHandler(LaunchDefaultHomePage);
			tlpNetworkDetails.Controls.Add(myURL, tempCol++, row);

			// item details, not required
			if (details.Length > 0)
			{
				mysmartLabel = new SmartLabel();
				mysmartLabel.Text = details;
				mysmartLabel.AutoSize = true;
				mysmartLabel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
				mysmartLabel.SmartFont = new SmartFont(SmartFontSize.Small_2);
				tlpNetworkDetails.Controls.Add(mysmartLabel, tempCol++, row);
			}

			// Removed first so that each row's call leaves the handler subscribed once.
			this.tlpNetworkDetails.CellPaint -= new System.Windows.Forms.TableLayoutCellPaintEventHandler(this.tlpNetworkDetails_CellPaint);
this.tlpNetworkDetails.CellPaint += new System.Windows.Forms.TableLayoutCellPaintEventHandler(this.tlpNetworkDetails_CellPaint);
		}

		/// <summary>
		/// Runs the clicked link's text, the home page address, as an external tool action.
		/// </summary>
		protected void LaunchDefaultHomePage(object source, LinkLabelLinkClickedEventArgs e)
		{
			SmartLinkLabel sll = source as SmartLinkLabel;

			MainController.Instance.ActionManager.Execute(new RunExternalToolAction(sll.Text));
		}

		/// <summary>
		/// Fills columns col to col+3 of one row: icon, item, description and details. The icon's
		/// Tag keeps the image name that tlpNetworkDetails_CellPaint reads.
		/// </summary>
		private void AddRow(int row, int col, string image, string item, string description, string details)
		{
			int tempCol = col;

			// add in graphic

			DynamicPictureBox myAdapterImage = new DynamicPictureBox();
			myAdapterImage.PercentageInitial = 100;
			myAdapterImage.PercentageFinal = 100;
			myAdapterImage.Image = ImageManagerFactory.GetImage24(image);
			myAdapterImage.Tag = image;

			myAdapterImage.Margin = new Padding(2,0,0,0);
			myAdapterImage.Padding = new Padding(0);
			myAdapterImage.Dock = DockStyle.Fill;
			tlpNetworkDetails.Controls.Add(myAdapterImage, tempCol++, row);


			// this is the item
			SmartLabel mysmartLabel = new SmartLabel();
			mysmartLabel.Text = item;
			mysmartLabel.AutoSize = true;
			mysmartLabel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			mysmartLabel.SmartFont = new SmartFont(SmartFontSize.Small_2);
			tlpNetworkDetails.Controls.Add(mysmartLabel, tempCol++, row);

			// this is the item - description
			mysmartLabel = new SmartLabel();
			mysmartLabel.Text = description;
			mysmartLabel.AutoSize = true;
			mysmartLabel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			mysmartLabel.SmartFont = new SmartFont(SmartFontSize.Small_2);
			tlpNetworkDetails.Controls.Add(mysmartLabel, tempCol++, row);

			// details
			mysmartLabel = new SmartLabel();
			mysmartLabel.Text = details;
			mysmartLabel.AutoSize = true;
			mysmartLabel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			mysmartLabel.SmartFont = new SmartFont(SmartFontSize.Small_2);
			tlpNetworkDetails.Controls.Add(mysmartLabel, tempCol++, row);
			// Removed first so that each row's call leaves the handler subscribed once.
			this.tlpNetworkDetails.CellPaint -= new System.Windows.Forms.TableLayoutCellPaintEventHandler(this.tlpNetworkDetails_CellPaint);
			this.tlpNetworkDetails.CellPaint +=new System.Windows.Forms.TableLayoutCellPaintEventHandler(this.tlpNetworkDetails_CellPaint);
		}

		// Shading the row that has a problem
		void tlpNetworkDetails_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
		{
			// Painting is done cell by cell. Each fill runs from the cell's left edge to the
			// table's full width, so across a shaded row every cell repaints the rest of the row
			// with the same colour.
			SolidBrush fillColor = this.m_okBrush;
			Rectangle rc = e.CellBounds;

			rc.Width = this.tlpNetworkDetails.Width;

			// The row's status comes from its column 0 icon. Rows with no control there, such as
			// the empty rows below the content, are not painted at all.
			Control colorIdentifier = tlpNetworkDetails.GetControlFromPosition(0, e.Row);

			if (colorIdentifier == null)
			{
				return;
			}

			// The header row and the icon column are only filled with the transparent brush.
			if (e.Row > 0 & e.Column > 0)
			{
				if (colorIdentifier.Tag as string == failImageName)
				{
					fillColor = this.m_failBrush;
				}

				else if (colorIdentifier.Tag as string == warningImageName)
				{
					fillColor = this.m_warningBrush;
				}
			}

			e.Graphics.FillRectangle(fillColor, rc);
		}
        #endregion

        #region event handlers

        /// <summary>
        /// Does nothing until an adapter has been cached; otherwise it opens the properties dialog
        /// for that adapter's id.
        /// </summary>
        private void btnViewProperties_Click(object sender, EventArgs e)
        {
            if (this.myCachedAdapter == null)
            {
                return;
            }

            NetworkUtils.displayNetworkPropertiesDialog(this.myCachedAdapter.nic.Id);
        }

        private void btnRepairConnections_Click(object sender, EventArgs e)
        {
            // The batch path is relative to the working directory of the launched process.
            IAction action = new RunExternalToolAction("applauncher.exe", "Resources\\networkapp\\networkrepair.bat");
            MainController.Instance.ActionManager.Execute(action);
        }

        private void btnTestConnectionSpeed_Click(object sender, EventArgs e)
        {
            // need to open up the speadtest view window... 
            NetworkSpeedTestView nstv = new NetworkSpeedTestView();
            // ShowDialog blocks until the speed test window closes, so the values read below are
            // final.
            nstv.ShowDialog();

            // Only a positive result replaces the shown value. For example, a latency of 0.25
            // shows "0.25sec", and a download speed of 12345 shows "12,345 bytes/sec" under a
            // culture whose group separator is a comma. The texts are saved even when no test
            // value changed.
            if (nstv.saveLatency > 0d)
            {
                double x = nstv.saveLatency;
                latencyValue.Text = x.ToString() + "sec";
                lastTestValue.Text = DateTime.Now.ToString();
            }

            if (nstv.saveDownloadSpeed > 0)
            {
                downloadSpeedValue.Text = String.Format("{0:0,0}", nstv.saveDownloadSpeed) + " bytes/sec";
                lastTestValue.Text = DateTime.Now.ToString();
            }

            // The unit suffixes are shown and stored with the numbers, and LoadSpeedTestValues shows
            // the stored strings as they are.
            SaveSpeedTestValues(latencyValue.Text, downloadSpeedValue.Text, lastTestValue.Text);
        }
		#endregion

        #region Network Invoke
        /// <summary>
        /// When called off the UI thread, it posts itself back through UpdateAdapterCallback and
        /// returns. The re-posted call then sees InvokeRequired as false and rebuilds the table.
        /// </summary>
        public void adapterUpdate(string nicID)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(this.UpdateAdapterCallback, new object[] { nicID });
                return;
            }

            this.PopulateAdapterDetails(nicID);
        }

        /// <summary>
        /// Posts itself to the UI thread like adapterUpdate. Outgoing traffic flashes before
        /// incoming, and Refresh repaints the counters right away instead of waiting for the next
        /// paint.
        /// </summary>
        public void byteUpdates(Boolean bIncoming, Boolean bOutgoing, long nBytesSent, long nBytesReceived)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(this.UpdateBytesCallback, new object[] { bIncoming, bOutgoing, nBytesSent, nBytesReceived });
                return;
            }

            if (bOutgoing)
            {
                this.FlashTraffic(false);
            }

            if (bIncoming)
            {
                this.FlashTraffic(true);
            }

            bytesSentValue.Text = Convert.ToString(nBytesSent);
            bytesSentValue.Refresh();
            bytesReceivedValue.Text = Convert.ToString(nBytesReceived);
            bytesReceivedValue.Refresh();
        }
		#endregion 
		#endregion
		#endregion

		#region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.doubleBufferedPanel1 = new DoubleBufferedPanel(this.components);
            this.doubleBufferedTableLayoutPanel2 = new DoubleBufferedTableLayoutPanel(this.components);
            this.doubleBufferedTableLayoutPanel1 = new DoubleBufferedTableLayoutPanel(this.components);
            this.panelCurveTopography = new meldanix.views.custom.controls.CurvedContainerPanel(this.components);
            this.tlpNetworkTopography = new DoubleBufferedTableLayoutPanel(this.components);
            this.tlpNetworkTopographyImage = new DoubleBufferedTableLayoutPanel(this.components);
            this.tlpAdapterButtons = new DoubleBufferedTableLayoutPanel(this.components);
            this.doubleBufferedFlowLayoutPanel1 = new DoubleBufferedFlowLayoutPanel(this.components);
            this.btnViewProperties = new SmartButton();
            this.btnRepairConnections = new SmartButton();
            this.btnTestConnectionSpeed = new SmartButton();
            this.bytesSent = new SmartLabel();
            this.bytesSentValue = new SmartLabel();
            this.bytesReceived = new SmartLabel(); 
            this.bytesReceivedValue = new SmartLabel();
            this.doubleBufferedFlowLayoutPanel2 = new DoubleBufferedFlowLayoutPanel(this.components);    
            this.downloadSpeed = new SmartLabel();
            this.downloadSpeedValue = new SmartLabel();
            this.latency = new SmartLabel();
            this.latencyValue = new SmartLabel(); 
            this.lastTest = new SmartLabel();
            this.lastTestValue = new SmartLabel();
            this.tlpNetworkDetails = new DoubleBufferedTableLayoutPanel(this.components);
            this.collapsibleTools = new meldanix.views.custom.controls.CollapsableControl();
            this.doubleBufferedPanel1.SuspendLayout();
            this.doubleBufferedTableLayoutPanel2.SuspendLayout();
            this.doubleBufferedTableLayoutPanel1.SuspendLayout();
            this.panelCurveTopography.SuspendLayout();
            this.tlpNetworkTopography.SuspendLayout();
            this.tlpAdapterButtons.SuspendLayout();
            this.doubleBufferedFlowLayoutPanel1.SuspendLayout();
            this.doubleBufferedFlowLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // doubleBufferedPanel1
            // 
            this.doubleBufferedPanel1.Controls.Add(this.doubleBufferedTableLayoutPanel2);
            this.doubleBufferedPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doubleBufferedPanel1.Location = new System.Drawing.Point(0, 0);
            this.doubleBufferedPanel1.Name = "doubleBufferedPanel1";
            this.doubleBufferedPanel1.Size = new System.Drawing.Size(767, 540);
            this.doubleBufferedPanel1.TabIndex = 1;
            // 
            // doubleBufferedTableLayoutPanel2
            // 
            this.doubleBufferedTableLayoutPanel2.AutoScroll = true;
            this.doubleBufferedTableLayoutPanel2.ColumnCount = 1;
            this.doubleBufferedTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.doubleBufferedTableLayoutPanel2.Controls.Add(this.doubleBufferedTableLayoutPanel1, 0, 0);
            this.doubleBufferedTableLayoutPanel2.Controls.Add(this.collapsibleTools, 0, 1);
            this.doubleBufferedTableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doubleBufferedTableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.doubleBufferedTableLayoutPanel2.Name = "doubleBufferedTableLayoutPanel2";
            this.doubleBufferedTableLayoutPanel2.RowCount = 2;
            this.doubleBufferedTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.doubleBufferedTableLayoutPanel2.Size = new System.Drawing.Size(767, 540);
            this.doubleBufferedTableLayoutPanel2.TabIndex = 4;
            // 
            // doubleBufferedTableLayoutPanel1
            // 
            this.doubleBufferedTableLayoutPanel1.ColumnCount = 1;
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.panelCurveTopography, 0, 0);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.tlpNetworkDetails, 0, 1);
            this.doubleBufferedTableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.doubleBufferedTableLayoutPanel1.Name = "doubleBufferedTableLayoutPanel1";
            this.doubleBufferedTableLayoutPanel1.RowCount = 2;
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.doubleBufferedTableLayoutPanel1.Size = new System.Drawing.Size(761, 424);
            this.doubleBufferedTableLayoutPanel1.TabIndex = 2;
            // 
            // panelCurveTopography
            // 
            this.panelCurveTopography.BackColor = System.Drawing.Color.Transparent;
            this.panelCurveTopography.Controls.Add(this.tlpNetworkTopography);
            this.panelCurveTopography.CustomBrush = null;
            this.panelCurveTopography.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelCurveTopography.GradientBackgroundColorEnd = System.Drawing.Color.White;
            this.panelCurveTopography.GradientBackgroundColorStart = System.Drawing.Color.Blue;
            this.panelCurveTopography.Location = new System.Drawing.Point(3, 3);
            this.panelCurveTopography.Name = "panelCurveTopography";
            this.panelCurveTopography.Size = new System.Drawing.Size(755, 206);
            this.panelCurveTopography.TabIndex = 5;
            // 
            // tlpNetworkTopography
            // 
            this.tlpNetworkTopography.BackColor = System.Drawing.Color.Transparent;
            this.tlpNetworkTopography.ColumnCount = 1;
            this.tlpNetworkTopography.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpNetworkTopography.Controls.Add(this.tlpNetworkTopographyImage, 0, 0);
            this.tlpNetworkTopography.Controls.Add(this.tlpAdapterButtons, 0, 1);
            this.tlpNetworkTopography.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpNetworkTopography.Location = new System.Drawing.Point(0, 0);
            this.tlpNetworkTopography.Name = "tlpNetworkTopography";
            this.tlpNetworkTopography.RowCount = 2;
            this.tlpNetworkTopography.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.tlpNetworkTopography.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tlpNetworkTopography.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpNetworkTopography.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpNetworkTopography.Size = new System.Drawing.Size(755, 206);
            this.tlpNetworkTopography.TabIndex = 3;
            // 
            // tlpNetworkTopographyImage
            // 
            this.tlpNetworkTopographyImage.BackColor = System.Drawing.Color.Transparent;
            this.tlpNetworkTopographyImage.ColumnCount = 7;
            this.tlpNetworkTopographyImage.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
            this.tlpNetworkTopographyImage.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28572F));
            this.tlpNetworkTopographyImage.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28572F));
            this.tlpNetworkTopographyImage.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28572F));
            this.tlpNetworkTopographyImage.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28572F));
            this.tlpNetworkTopographyImage.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28572F));
            this.tlpNetworkTopographyImage.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28572F));
            this.tlpNetworkTopographyImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpNetworkTopographyImage.Location = new System.Drawing.Point(3, 3);
            this.tlpNetworkTopographyImage.Name = "tlpNetworkTopographyImage";
            this.tlpNetworkTopographyImage.RowCount = 2;
            this.tlpNetworkTopographyImage.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 75F));
            this.tlpNetworkTopographyImage.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpNetworkTopographyImage.Size = new System.Drawing.Size(749, 117);
            this.tlpNetworkTopographyImage.TabIndex = 0;
            // 
            // tlpAdapterButtons
            // 
            this.tlpAdapterButtons.ColumnCount = 4;
            this.tlpAdapterButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpAdapterButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpAdapterButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpAdapterButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpAdapterButtons.Controls.Add(this.doubleBufferedFlowLayoutPanel1, 3, 0);
            this.tlpAdapterButtons.Controls.Add(this.doubleBufferedFlowLayoutPanel2, 3, 1);
            this.tlpAdapterButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpAdapterButtons.Location = new System.Drawing.Point(3, 126);
            this.tlpAdapterButtons.Name = "tlpAdapterButtons";
            this.tlpAdapterButtons.RowCount = 2;
            this.tlpAdapterButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpAdapterButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpAdapterButtons.Size = new System.Drawing.Size(749, 77);
            this.tlpAdapterButtons.TabIndex = 0;
            // 
            // doubleBufferedFlowLayoutPanel1
            // 
            this.doubleBufferedFlowLayoutPanel1.Controls.Add(this.btnViewProperties);
            this.doubleBufferedFlowLayoutPanel1.Controls.Add(this.btnRepairConnections);
            this.doubleBufferedFlowLayoutPanel1.Controls.Add(this.btnTestConnectionSpeed);
            this.doubleBufferedFlowLayoutPanel1.Controls.Add(this.bytesSent);
            this.doubleBufferedFlowLayoutPanel1.Controls.Add(this.bytesSentValue);
            this.doubleBufferedFlowLayoutPanel1.Controls.Add(this.bytesReceived);
            this.doubleBufferedFlowLayoutPanel1.Controls.Add(this.bytesReceivedValue);
            this.doubleBufferedFlowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doubleBufferedFlowLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.doubleBufferedFlowLayoutPanel1.Name = "doubleBufferedFlowLayoutPanel1";
            this.doubleBufferedFlowLayoutPanel1.Size = new System.Drawing.Size(755, 32);
            this.doubleBufferedFlowLayoutPanel1.TabIndex = 0;
            // 
            // btnViewProperties
            // 
            this.btnViewProperties.ApplyDialogStyle = true;
            this.btnViewProperties.Location = new System.Drawing.Point(3, 3);
            this.btnViewProperties.Name = "btnViewProperties";
            this.btnViewProperties.Size = new System.Drawing.Size(75, 23);
            this.btnViewProperties.TabIndex = 0;
            this.btnViewProperties.Text = "btnViewProperties";
            this.btnViewProperties.ToolTipText = "";
            this.btnViewProperties.UseVisualStyleBackColor = true;
            this.btnViewProperties.Click += new System.EventHandler(this.btnViewProperties_Click);
            // 
            // btnRepairConnections
            // 
            this.btnRepairConnections.ApplyDialogStyle = true;
            this.btnRepairConnections.Location = new System.Drawing.Point(84, 3);
            this.btnRepairConnections.Name = "btnRepairConnections";
            this.btnRepairConnections.Size = new System.Drawing.Size(75, 23);
            this.btnRepairConnections.TabIndex = 1;
            this.btnRepairConnections.Text = "btnRepairConnections";
            this.btnRepairConnections.ToolTipText = "";
            this.btnRepairConnections.UseVisualStyleBackColor = true;
            this.btnRepairConnections.Click += new System.EventHandler(this.btnRepairConnections_Click);
            // 
            // btnTestConnectionSpeed
            // 
            this.btnTestConnectionSpeed.ApplyDialogStyle = true;
            this.btnTestConnectionSpeed.Location = new System.Drawing.Point(165, 3);
            this.btnTestConnectionSpeed.Name = "btnTestConnectionSpeed";
            this.btnTestConnectionSpeed.Size = new System.Drawing.Size(75, 23);
            this.btnTestConnectionSpeed.TabIndex = 2;
            this.btnTestConnectionSpeed.Text = "btnTestConnectionSpeed";
            this.btnTestConnectionSpeed.ToolTipText = "";
            this.btnTestConnectionSpeed.UseVisualStyleBackColor = true;
            this.btnTestConnectionSpeed.Click += new System.EventHandler(this.btnTestConnectionSpeed_Click);
            // 
            // bytesSent
            // 
            this.bytesSent.ApplyDialogStyle = true;
            this.bytesSent.AutoSize = true;
            this.bytesSent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bytesSent.Location = new System.Drawing.Point(246, 0);
            this.bytesSent.Name = "bytesSent";
            this.bytesSent.Size = new System.Drawing.Size(55, 29);
            this.bytesSent.TabIndex = 4;
            this.bytesSent.Text = "bytes sent";
            this.bytesSent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // bytesSentValue
            // 
            this.bytesSentValue.ApplyDialogStyle = true;
            this.bytesSentValue.AutoSize = true;
            this.bytesSentValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bytesSentValue.Location = new System.Drawing.Point(307, 0);
            this.bytesSentValue.Name = "bytesSentValue";
            this.bytesSentValue.Size = new System.Drawing.Size(84, 29);
            this.bytesSentValue.TabIndex = 5;
            this.bytesSentValue.Text = "bytes sent value";
            this.bytesSentValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // bytesReceived
            // 
            this.bytesReceived.ApplyDialogStyle = true;
            this.bytesReceived.AutoSize = true;
            this.bytesReceived.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bytesReceived.Location = new System.Drawing.Point(397, 0);
            this.bytesReceived.Name = "bytesReceived";
            this.bytesReceived.Size = new System.Drawing.Size(76, 29);
            this.bytesReceived.TabIndex = 6;
            this.bytesReceived.Text = "bytes received";
            this.bytesReceived.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // bytesReceivedValue
            // 
            this.bytesReceivedValue.ApplyDialogStyle = true;
            this.bytesReceivedValue.AutoSize = true;
            this.bytesReceivedValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bytesReceivedValue.Location = new System.Drawing.Point(479, 0);
            this.bytesReceivedValue.Name = "bytesReceivedValue";
            this.bytesReceivedValue.Size = new System.Drawing.Size(105, 29);
            this.bytesReceivedValue.TabIndex = 7;
            this.bytesReceivedValue.Text = "bytes recevied value";
            this.bytesReceivedValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // doubleBufferedFlowLayoutPanel2
            // 
            this.doubleBufferedFlowLayoutPanel2.Controls.Add(this.downloadSpeed);
            this.doubleBufferedFlowLayoutPanel2.Controls.Add(this.downloadSpeedValue);
            this.doubleBufferedFlowLayoutPanel2.Controls.Add(this.latency);
            this.doubleBufferedFlowLayoutPanel2.Controls.Add(this.latencyValue);
            this.doubleBufferedFlowLayoutPanel2.Controls.Add(this.lastTest);
            this.doubleBufferedFlowLayoutPanel2.Controls.Add(this.lastTestValue);
            this.doubleBufferedFlowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doubleBufferedFlowLayoutPanel2.Location = new System.Drawing.Point(3, 41);
            this.doubleBufferedFlowLayoutPanel2.Name = "doubleBufferedFlowLayoutPanel2";
            this.doubleBufferedFlowLayoutPanel2.Size = new System.Drawing.Size(755, 33);
            this.doubleBufferedFlowLayoutPanel2.TabIndex = 1;
            // 
            // downloadSpeed
            // 
            this.downloadSpeed.ApplyDialogStyle = true;
            this.downloadSpeed.AutoSize = true;
            this.downloadSpeed.Dock = System.Windows.Forms.DockStyle.Fill;
            this.downloadSpeed.Location = new System.Drawing.Point(3, 0);
            this.downloadSpeed.Name = "downloadSpeed";
            this.downloadSpeed.Size = new System.Drawing.Size(62, 13);
            this.downloadSpeed.TabIndex = 0;
            this.downloadSpeed.Text = "downspeed";
            // 
            // downloadSpeedValue
            // 
            this.downloadSpeedValue.ApplyDialogStyle = true;
            this.downloadSpeedValue.AutoSize = true;
            this.downloadSpeedValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.downloadSpeedValue.Location = new System.Drawing.Point(71, 0);
            this.downloadSpeedValue.Name = "downloadSpeedValue";
            this.downloadSpeedValue.Size = new System.Drawing.Size(62, 13);
            this.downloadSpeedValue.TabIndex = 1;
            this.downloadSpeedValue.Text = "down value";
            // 
            // latency
            // 
            this.latency.ApplyDialogStyle = true;
            this.latency.AutoSize = true;
            this.latency.Dock = System.Windows.Forms.DockStyle.Fill;
            this.latency.Location = new System.Drawing.Point(139, 0);
            this.latency.Name = "latency";
            this.latency.Size = new System.Drawing.Size(41, 13);
            this.latency.TabIndex = 2;
            this.latency.Text = "latency";
            // 
            // latencyValue
            // 
            this.latencyValue.ApplyDialogStyle = true;
            this.latencyValue.AutoSize = true;
            this.latencyValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.latencyValue.Location = new System.Drawing.Point(186, 0);
            this.latencyValue.Name = "latencyValue";
            this.latencyValue.Size = new System.Drawing.Size(68, 13);
            this.latencyValue.TabIndex = 3;
            this.latencyValue.Text = "latencyValue";
            // 
            // lastTest
            // 
            this.lastTest.ApplyDialogStyle = true;
            this.lastTest.AutoSize = true;
            this.lastTest.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lastTest.Location = new System.Drawing.Point(260, 0);
            this.lastTest.Name = "lastTest";
            this.lastTest.Size = new System.Drawing.Size(43, 13);
            this.lastTest.TabIndex = 4;
            this.lastTest.Text = "last test";
            // 
            // lastTestValue
            // 
            this.lastTestValue.ApplyDialogStyle = true;
            this.lastTestValue.AutoSize = true;
            this.lastTestValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lastTestValue.Location = new System.Drawing.Point(309, 0);
            this.lastTestValue.Name = "lastTestValue";
            this.lastTestValue.Size = new System.Drawing.Size(72, 13);
            this.lastTestValue.TabIndex = 5;
            this.lastTestValue.Text = "last test value";
            // 
            // tlpNetworkDetails
            // 
            this.tlpNetworkDetails.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tlpNetworkDetails.BackColor = System.Drawing.Color.Transparent;
            this.tlpNetworkDetails.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tlpNetworkDetails.ColumnCount = 4;
            this.tlpNetworkDetails.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpNetworkDetails.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tlpNetworkDetails.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tlpNetworkDetails.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tlpNetworkDetails.Location = new System.Drawing.Point(3, 215);
            this.tlpNetworkDetails.Name = "tlpNetworkDetails";
            this.tlpNetworkDetails.RowCount = 8;
            this.tlpNetworkDetails.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpNetworkDetails.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpNetworkDetails.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpNetworkDetails.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpNetworkDetails.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpNetworkDetails.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpNetworkDetails.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpNetworkDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpNetworkDetails.Size = new System.Drawing.Size(755, 206);
            this.tlpNetworkDetails.TabIndex = 1;
            // 
            // collapsibleTools
            // 
            this.collapsibleTools.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.collapsibleTools.Dock = System.Windows.Forms.DockStyle.Fill;
            this.collapsibleTools.Location = new System.Drawing.Point(3, 433);
            this.collapsibleTools.Name = "collapsibleTools";
            this.collapsibleTools.Size = new System.Drawing.Size(761, 247);
            this.collapsibleTools.TabIndex = 3;
            this.collapsibleTools.Title = "Title for the control";
            // 
            // NetworkApp
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.doubleBufferedPanel1);
            this.Name = "NetworkApp";
            this.Size = new System.Drawing.Size(767, 540);
            this.doubleBufferedPanel1.ResumeLayout(false);
            this.doubleBufferedTableLayoutPanel2.ResumeLayout(false);
            this.doubleBufferedTableLayoutPanel1.ResumeLayout(false);
            this.panelCurveTopography.ResumeLayout(false);
            this.tlpNetworkTopography.ResumeLayout(false);
            this.tlpAdapterButtons.ResumeLayout(false);
            this.doubleBufferedFlowLayoutPanel1.ResumeLayout(false);
            this.doubleBufferedFlowLayoutPanel1.PerformLayout();
            this.doubleBufferedFlowLayoutPanel2.ResumeLayout(false);
            this.doubleBufferedFlowLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
