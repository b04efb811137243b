using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using asapi;
using meldanix.helpers.Utilities;
using meldanix.models.categorizer;
using meldanix.models.device;
using meldanix.models.properties;
using meldanix.models.script.conditionalscripts;
using meldanix.helpers.externalinterfaces;
using meldanix.controllers.actions.pagenav;
using meldanix.views.custom.controls;
using meldanix.views.custom.utilities;
using meldanix.controllers;
using Timer = System.Timers.Timer;
using meldanix.views.custom.controls.iconslider;
using ImageManager = meldanix.models.properties.ImageManagerBase<System.Drawing.Image, meldanix.models.properties.ImageManagerFactory>;

namespace meldanix.views.pages.device.touch
{
    /// <summary>
    /// This class is used to display the Devices that can be tested for a specific operating
    /// system using touch screen technology.
    /// </summary>
    public partial class TouchDevicePage : UserControl
    {
        #region Member Variables
        private static log4net.ILog __log;
        CategoryNode category;
        bool toolsSet;

        bool loaded;

        #endregion

        /// <summary>
        /// Created on first access and shared by every instance, since the backing field is static.
        /// </summary>
        private static log4net.ILog LOG
        {
            get
            {
                if (__log == null)
                {
                    __log = log4net.LogManager.GetLogger(typeof(TouchDevicePage));
                }

                return __log;
            }
        }

        /// <summary>
        /// The constructor overwrites this with 179, so every open and close moves the controls by
        /// 179 pixels. Opening subtracts it and closing adds it back, so the controls return to
        /// their starting Top values.
        /// </summary>
        int ammountToMoveUpOnAnimation = 180;

        /// <summary>
        /// Constructor for TouchDevicePage
        /// </summary>
        /// <param name="category">The category (or directory) that holds the ICategoryNodes
        /// to display in the device slider</param>
        public TouchDevicePage(CategoryNode category)
        {
            InitializeComponent();
            this.category = category;

            titleLabel.SmartFont = new SmartFont(SmartFontSize.Header_2);
            ammountToMoveUpOnAnimation = 179;

            //setup the tools show//hide button
            showHideToolsButton.Text = MeldanixLocalization.GetString("AbstractDevicePage.showTools");
            showHideToolsButton.Image = ImageManager.GetImage24("arrow_up");

            titleLabel.Text = category.title();


            devicesSliderControl.LeftArrowImage = ImageManager.GetImage("jan\\nav_arrow_left_small");
            devicesSliderControl.RightArrowImage = ImageManager.GetImage("jan\\nav_arrow_right_small");
            devicesSliderControl.BackDropImage = ImageManager.GetImage("icon_channel_backdrop");


            // Only device and category nodes become icons; any other node type is skipped. Icons
            // appear in the slider in the order the nodes are returned.
            foreach (ICategoryNode icon in CategorizerUtility.GetListOfTopLevelNodes(category))
            {
                if (icon is DeviceNode)
                {
                    DeviceNode deviceNode = icon as DeviceNode;
                    AddDeviceNode(deviceNode);
                }
                else if (icon is CategoryNode)
                {
                    //we dont want to add folders that shouldn't be displayed
                    //this could be because of a data provider tag
                    CategoryNode cNode = icon as CategoryNode;
                    // Categories that fail the display check get no icon at all, rather than a
                    // disabled one.
                    if (CategorizerUtility.IsCategoryNodeOkToDisplay(cNode))
                    {
                        AddCategoryNode(cNode);
                    }
                    
                }
            }
        }

        /// <summary>
        /// The node is stored in Tag because the click handler decides what to launch from the
        /// Tag's type.
        /// </summary>
        private void AddCategoryNode(CategoryNode c)
        {
            StaticSlidingIcon ssi = new StaticSlidingIcon();
            ssi.Image = ImageManager.GetImage("jan\\" + c.icon());
            ssi.Tag = c;
            ssi.Title = c.name();
            ssi.SubTitle = c.description();
            ssi.OnIconClicked += new StaticSlidingIcon.IconClicked(OnDeviceIconClicked);
            devicesSliderControl.AddStaticSlidingIcon(ssi);
        }

        /// <summary>
        /// Adds an icon only for a device that has a test or is not in the functional state. A
        /// device with no test still shows, so its state can be reported.
        /// </summary>
        private void AddDeviceNode(DeviceNode deviceNode)
        {
            //hack for ui requirements ( this device needs to be show if no drivers have been found )
            if (!UtilIncludeDeviceNodeHacks.IncludeDeviceNode(deviceNode))
                return;

            Test oTest = deviceNode.device().firstTest();
            DeviceState oState = deviceNode.device().deviceState();

            ScriptSpecification scriptSpec = ScriptSpecificationCache.Instance.GetSpecificationByDevice(deviceNode.device());

            // A functional device with no test is left out of the slider.
            if (oTest != null || oState.operatorNotEquals(DeviceState.FUNCTIONAL()))
            {
                StaticSlidingIcon ssi = new StaticSlidingIcon();
                // The icon comes from the device type unless the device's script specification
                // names its own icon.
                ssi.Image = ImageManager.GetImage("jan\\" + deviceNode.device().deviceType().iconName());
                
                //if the script spec has a custom icon name, set the image here
                if (scriptSpec != null)
                {
                    if (scriptSpec.IconName != null)
                    {
                        ssi.Image = ImageManager.GetImage("jan\\" + scriptSpec.IconName);
                    }
                }
                
                ssi.Tag = deviceNode;
                ssi.Title = deviceNode.device().description();
                ssi.SubTitle = deviceNode.device().name();
                ssi.OnIconClicked += new StaticSlidingIcon.IconClicked(OnDeviceIconClicked);

                //set Hardware features
                ssi.Disabled = !(DeviceUtility.CanRunTests(deviceNode.device()));
                // The reason is set even when the icon is enabled. The handler is attached to
                // disabled icons as well.
                ssi.DisabledReason = DeviceUtility.DeviceStatus(deviceNode.device());

                devicesSliderControl.AddStaticSlidingIcon(ssi);
            }            
        }

        /// <summary>
        /// This is the event handler for when the user clicks on a specific icon.
        /// This is the launching point for many different things.
        /// </summary>
        private void OnDeviceIconClicked(object source, StaticSlidingIconEventArgs args)
        {
            
            //we dont actually care about the event, the stuff we put in the OnIconClicked()
            //is the stuff we care about.

            if (((StaticSlidingIcon)source).Tag is DeviceNode)
            {
                IAction action;
                DeviceNode deviceNode = (DeviceNode)((StaticSlidingIcon)source).Tag;

                // A script specification for the device takes priority over the node's own script.
                ScriptSpecification specification = ScriptSpecificationCache.Instance.GetSpecificationByDevice(deviceNode.device());
                if (specification != null)
                {
                    action = new ShowScriptConfirmationPage(specification, deviceNode.device(), null);
                }
                else
                {
                    //if not, fall back to the default running of a test
                    Script script = deviceNode.script();
                    // The node's script gets the device name as its description before it is shown
                    // for confirmation.
                    script.setDescription(deviceNode.device().name());
                    action = new ShowScriptConfirmationPage(script, deviceNode.device(), null);   
                }

                MainController.Instance.ActionManager.Execute(action);                
            }
            else if (((StaticSlidingIcon)source).Tag is CategoryNode)
            {
                CategoryNode categoryNode = (CategoryNode)((StaticSlidingIcon)source).Tag;
                // A category with its own script launches that script instead of opening a
                // sub-page.
                if (categoryNode.hasExplicitScript())
                {
                    // An empty description means the script is used directly, labelled with the
                    // category's description. Otherwise the description is used as the key for a
                    // cached script specification.
                    if (categoryNode.script().description() == "")
                    {
                        Script s = categoryNode.script();
                        s.setDescription(categoryNode.description());
                        MainController.Instance.ActionManager.Execute(
                            new ShowScriptConfirmationPage(s,null, categoryNode));
                    }
                    else
                    {
                        ScriptSpecification specification =
                            ScriptSpecificationCache.Instance.GetSpecificationByKey(categoryNode.script().description());

                        MainController.Instance.ActionManager.Execute(
                            new ShowScriptConfirmationPage(specification, null, categoryNode));
                    }
                }
                else
                {
                    // A category without a script opens another device page listing its contents.
                    MainController.Instance.ActionManager.Execute(new ShowDevicePage(categoryNode));
                }
                
            }

        }
        #region UI Evemt Handlers
        /// <summary>
        /// Toggles the tools panel by sliding four controls up or down together. Clicks while the
        /// state is GROWING or SHRINKING match neither branch and are ignored, so a second
        /// animation never starts mid-move.
        /// </summary>
        private void glossyButton1_Click(object sender, EventArgs e)
        {
            //if it's the first time opening the controls, we need to set the settings panel.
            if (!toolsSet)
            {
                // The tools are filled on the first click only, not when the page is built.
                toolsForCategoryControl1.SetTools(category);
                toolsSet = true;
            }
            //if the animation is closed, we need to open it.
            if (animationState == AnimationStates.CLOSED)
            {
                // the "Hide Tools" button animation.
                AnimationUtility aUtil2 = AnimationUtility.StepBasedAnimationUtility(showHideToolsButton.Top, showHideToolsButton.Top - ammountToMoveUpOnAnimation, 10, 10);
                aUtil2.Tag = showHideToolsButton;
                aUtil2.AnimationProgress += new AnimationUtility.AnimationProgressEvent(aUtil_AnimationProgress);
                // Only the button's animation reports completion, so the state changes once per
                // toggle rather than once per control.
                aUtil2.AnimationFinished += new AnimationUtility.AnimationFinishedEvent(aUtil_AnimationFinished);

                // the "Hide Tools" button cover's animation (this is the box below the button)
                AnimationUtility aUtil3 = AnimationUtility.StepBasedAnimationUtility(showHideToolsButtonCover.Top, showHideToolsButtonCover.Top - ammountToMoveUpOnAnimation, 10, 10);
                aUtil3.Tag = showHideToolsButtonCover;
                aUtil3.AnimationProgress += new AnimationUtility.AnimationProgressEvent(aUtil_AnimationProgress);

                // the devices slider control's animation
                AnimationUtility aUtil4 = AnimationUtility.StepBasedAnimationUtility(devicesSliderControl.Top, devicesSliderControl.Top - ammountToMoveUpOnAnimation, 10, 10);
                aUtil4.Tag = devicesSliderControl;
                aUtil4.AnimationProgress += new AnimationUtility.AnimationProgressEvent(aUtil_AnimationProgress);

                // the tool panel cover's animation
                AnimationUtility aUtil5 = AnimationUtility.StepBasedAnimationUtility(toolCoverPanel.Top, toolCoverPanel.Top - ammountToMoveUpOnAnimation, 10, 10);
                aUtil5.Tag = toolCoverPanel;
                aUtil5.AnimationProgress += new AnimationUtility.AnimationProgressEvent(aUtil_AnimationProgress);

                // All four animations get the same start offset, distance and step arguments, so
                // the controls move in step.
                aUtil2.Start();
                aUtil3.Start();
                aUtil4.Start();
                aUtil5.Start();
                
                // The state is set right after the animations start and stays GROWING until the
                // button's animation finishes.
                animationState = AnimationStates.GROWING;
            }
            else if (animationState == AnimationStates.OPEN)
            {
                // the "Show Tools" button animation.
                AnimationUtility aUtil = AnimationUtility.StepBasedAnimationUtility(showHideToolsButton.Top, showHideToolsButton.Top + ammountToMoveUpOnAnimation, 10, 10);
                aUtil.Tag = showHideToolsButton;
                aUtil.AnimationProgress += new AnimationUtility.AnimationProgressEvent(aUtil_AnimationProgress);
                aUtil.AnimationFinished += new AnimationUtility.AnimationFinishedEvent(aUtil_AnimationFinished);

                // the "Show Tools" button cover's animation (this is the box below the button)
                AnimationUtility aUtil1 = AnimationUtility.StepBasedAnimationUtility(showHideToolsButtonCover.Top, showHideToolsButtonCover.Top + ammountToMoveUpOnAnimation, 10, 10);
                aUtil1.Tag = showHideToolsButtonCover;
                aUtil1.AnimationProgress += new AnimationUtility.AnimationProgressEvent(aUtil_AnimationProgress);

                // the devices slider control's animation
                AnimationUtility aUtil2 = AnimationUtility.StepBasedAnimationUtility(devicesSliderControl.Top, devicesSliderControl.Top + ammountToMoveUpOnAnimation, 10, 10);
                aUtil2.Tag = devicesSliderControl;
                aUtil2.AnimationProgress += new AnimationUtility.AnimationProgressEvent(aUtil_AnimationProgress);

                // the tool panel cover's animation
                AnimationUtility aUtil3 = AnimationUtility.StepBasedAnimationUtility(toolCoverPanel.Top, toolCoverPanel.Top + ammountToMoveUpOnAnimation, 10, 10);
                aUtil3.Tag = toolCoverPanel;
                aUtil3.AnimationProgress += new AnimationUtility.AnimationProgressEvent(aUtil_AnimationProgress);

                aUtil.Start();
                aUtil1.Start();
                aUtil2.Start();
                aUtil3.Start();                
                animationState = AnimationStates.SHRINKING;
                
            }
        }
        /// <summary>
        /// Settles the state after the button's animation ends. The button's text and arrow are
        /// changed here, not when the click starts, so they match the final position.
        /// </summary>
        private void aUtil_AnimationFinished(object sender)
        {
            if (((AnimationUtility)sender).Tag is Control)
            {
                if (animationState == AnimationStates.GROWING)
                {
                    //we set the proper text & image in case the sizing changed
                    //during the animation.
                    showHideToolsButton.Text = MeldanixLocalization.GetString("AbstractDevicePage.hideTools");
                    showHideToolsButton.Image = ImageManager.GetImage24("arrow_down");
                    animationState = AnimationStates.OPEN;
                }
                else if (animationState == AnimationStates.SHRINKING)
                {
                    //we set the proper text & image in case the sizing changed
                    //during the animation.
                    showHideToolsButton.Text = MeldanixLocalization.GetString("AbstractDevicePage.showTools");
                    showHideToolsButton.Image = ImageManager.GetImage24("arrow_up");

                    animationState = AnimationStates.CLOSED;
                }

            }         

        }

        /// <summary>
        /// Moves the animated control to the reported position. The cast truncates, so 548.7
        /// becomes 548.
        /// </summary>
        private void aUtil_AnimationProgress(object sender, double value)
        {
            if (((AnimationUtility)sender).Tag is Control)
            {
                Control c = ((AnimationUtility)sender).Tag as Control;
                c.Top = (int)value; 
            }
        }

        public enum AnimationStates { GROWING, SHRINKING, CLOSED, OPEN };
        
        /// <summary>
        /// The panel starts closed, matching the initial "show tools" text and up arrow set in the
        /// constructor.
        /// </summary>
        AnimationStates animationState = AnimationStates.CLOSED;

        /// <summary>
        /// The slider is loaded on the first client size change, once the page has its size, rather
        /// than in the constructor. Later resizes do not reload it.
        /// </summary>
        private void TouchDevicePage_ClientSizeChanged(object sender, EventArgs e)
        {
            if (!loaded)
            {
                devicesSliderControl.Load();
                loaded = true;
            }
        }

        #endregion        
    }
}
