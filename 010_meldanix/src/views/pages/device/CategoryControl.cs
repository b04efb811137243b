/*
 * Builds a tile for one category that has a script: a bold name label, a 48-pixel icon and a run
 * link, with the information link hidden. Clicking the icon or the run link goes through
 * clickAction, which opens a script confirmation page (or a device page) via the main controller's
 * action manager. Hovering over the icon or either link animates the icon.
 */
using System;
using System.Drawing;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;

namespace meldanix.views.pages.device
{
	public partial class CategoryControl : System.Windows.Forms.UserControl, IDevicePageControl
	{

        /// <summary>
        /// Throws ApplicationException for a node without an explicit script, but only after
        /// InitializeComponent and the label, name and image setup have already run.
        /// </summary>
        public CategoryControl( asapi.CategoryNode categoryNode )
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            this.deviceType.SmartFont = new meldanix.views.custom.utilities.SmartFont( meldanix.views.custom.utilities.SmartFontStyle.Bold );

            this.categoryNode = categoryNode;
            // This Name is also what IDevicePageControl.Name returns.
            this.Name = categoryNode.name();
            
            deviceType.Text = categoryNode.name();

            categoryImage.Image = meldanix.models.properties.ImageManager.GetImage48( categoryNode.icon() );

            //assert: script it, get its info

            if ( categoryNode.hasExplicitScript() )
            {
                runTestLink.Text = meldanix.models.properties.MeldanixLocalization.GetString( "AbstractDevicePage.runTest" );
                deviceInformationLink.Visible = false;
            }
            else
                throw new ApplicationException( "Sub-categories are not supported" );
        }

        /// <summary>
        /// With an empty script description, the node's description is copied onto the script and
        /// the script itself is passed. Otherwise the description is used as a key into
        /// ScriptSpecificationCache, and the specification found there is passed instead.
        /// </summary>
        private void clickAction()
        {
            if ( categoryNode.hasExplicitScript() )
            {
                if( categoryNode.script().description() == "" )
                {
                    asapi.Script script = categoryNode.script();
                    script.setDescription( categoryNode.description() );
                    meldanix.controllers.MainController.Instance.ActionManager.Execute( 
                        new meldanix.controllers.actions.pagenav.ShowScriptConfirmationPage( script, null, categoryNode ) );
                }
                else
                {
                    meldanix.models.script.conditionalscripts.ScriptSpecification newSpec = meldanix.models.script.conditionalscripts.ScriptSpecificationCache.Instance.GetSpecificationByKey( categoryNode.script().description() );
                    meldanix.controllers.MainController.Instance.ActionManager.Execute( 
                    new meldanix.controllers.actions.pagenav.ShowScriptConfirmationPage(newSpec,null,categoryNode) );
                }
            }
            else
                meldanix.controllers.MainController.Instance.ActionManager.Execute( 
                    new meldanix.controllers.actions.pagenav.ShowDevicePage(categoryNode) );
        }

        private void runTestLink_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            clickAction();
            
        }

        private void deviceInformationLink_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {

        }

        private void categoryImage_Click(object sender, System.EventArgs e)
        {
            clickAction();
        }

        #region DynamicPictureBox Event Handlers
        /// <summary>
        /// Shared by the icon and both links, so moving between them calls StartShrink and then
        /// StartGrow on the same icon.
        /// </summary>
        private void DeviceControl_MouseEnter(object sender, EventArgs e)
        {
            this.categoryImage.StartGrow();
        }

        private void DeviceControl_MouseLeave(object sender, EventArgs e)
        {
            this.categoryImage.StartShrink();
        }
        #endregion
    }
}
