/*
 * Builds one tip row that shows an icon and a clickable label, and reads device details named in
 * an XML payload. The constructor lays out the two controls in a panel with one row and two
 * columns. Clicking the label queues a ShowRMAAction for the stored device, test and result as
 * background work. ExtractXMLValues deserializes the extended text into RMATipData, treats its
 * three strings as property names on the device, and writes the value of each property it finds
 * into the matching ref argument.
 */
namespace meldanix.views.custom.controls
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using asapi;
	using meldanix.controllers;
	using meldanix.models.properties;
    using meldanix.controllers.actions.pagenav;
    using System.Xml;
    using System.Xml.Serialization;
    using System.IO;
	
	/// <summary>
	/// Populate a tip row defined in the DAI that defined a RMA tip.
	/// </summary>
   public class  RMATipRow : DoubleBufferedTableLayoutPanel
    {
        private string m_tipText;
        private Device m_device;
        private TestResult m_result;
        private Test m_test;
        /// <summary>
        /// XML text that ExtractXMLValues deserializes into RMATipData.
        /// </summary>
        private string m_extendedText;
        private SmartLinkLabel  tipLabel;
        
        public RMATipRow(string tipText, Device device, Test test, TestResult result, string extendedText)
        {
            m_tipText = tipText;
            m_device = device;
            m_test = test;
            m_result = result;
            m_extendedText = extendedText;

            // The row grows and shrinks with its content and stretches horizontally between its
            // left and right edges.
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.GrowStyle = TableLayoutPanelGrowStyle.AddRows;
            this.Dock = DockStyle.Fill;
            this.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            
            this.RowCount = 1;
            this.ColumnCount = 2;

            tipLabel = new SmartLinkLabel();
            tipLabel.Text = tipText;
            tipLabel.AutoSizeVertical = true;
            tipLabel.Dock      = DockStyle.None;
            tipLabel.Anchor    = AnchorStyles.Left | AnchorStyles.Right;
            tipLabel.ForeColor = AppSetting.COLOR_CPANEL_BODY_FORECOLOR.ColorValue;
            tipLabel.PostResizeParentLayout = true;

            //add the icon
            DynamicPictureBox b = new DynamicPictureBox();
            b.Image = ImageManagerBase<Image, ImageManagerFactory>.GetImage16("na");
            b.Dock  = DockStyle.Fill;
            tipLabel.Click += new EventHandler(tipLabel_Click);
            // The icon goes in column 0 and the label in column 1 of the single row.
            Controls.Add(b, 0, 0);
            Controls.Add(this.tipLabel, 1, 0);
        }

        
        //go to the RMA page.
        private void tipLabel_Click(object sender, EventArgs e)
        {
            // Passes the device, test and result captured at construction to the action, which
            // runs as background work.
            MainController.Instance.ActionManager.ExecuteAsBackgroundWork(new ShowRMAAction(m_device, m_test, m_result));
         
        }

       //grab the model, serial and firmware
       private void ExtractXMLValues(ref string model, ref string serial, ref string firmware)
       {
           RMATipData data = new RMATipData();
           try
           {

               using (TextReader r = new StringReader(m_extendedText))
               {
                   XmlSerializer x = new XmlSerializer(typeof(RMATipData));
                   XmlReaderSettings settings = new XmlReaderSettings();
                   // The reader rejects DTDs and resolves no external resources while it reads the
                   // payload.
                   settings.DtdProcessing = DtdProcessing.Prohibit;
                   settings.XmlResolver = null;
                   using (XmlReader xr = XmlReader.Create(r, settings))
                   {
                       data = (RMATipData)x.Deserialize(xr);
                   }
               }
           }
           catch (Exception e)
           {
               // Any parse failure is absorbed here, so data stays the freshly constructed
               // RMATipData, whose fields are null.
               string s = e.Message;
           }

           string md = data.Model;
           string fw = data.Firmware;
           string sl = data.Serial;
           
            // The XML supplies property names, not values, and the device is queried by those
            // names.
            DeviceProperty p  = m_device.property(md);
            DeviceProperty p1 = m_device.property(sl);
            DeviceProperty p2 = m_device.property(fw);


            // A ref argument keeps the value the caller passed in when its property is not found.
            if(p != null)
               model = p.value().toString();
            if (p1 != null)
                serial = p1.value().toString();
            if (p2 != null)
                firmware = p2.value().toString();
       }
	}

    /// <summary>
    /// Its public fields let XmlSerializer map the elements Model, Serial and Firmware by name.
    /// </summary>
    public class RMATipData
    {
        public string Model;
        public string Serial;
        public string Firmware;
    }
}
