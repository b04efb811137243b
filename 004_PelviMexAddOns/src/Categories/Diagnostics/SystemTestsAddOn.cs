/*
 * Defines two single-instance diagnostics action items. SystemTestsAddOn hosts a WPF user control:
 * AddBodyToContainer queues a task on the UI synchronization queue that creates
 * WPFSystemTestsContent and places it into a presentation container, and it throws for any
 * container that is not one. TestADeviceAddOn instead fills an action-item template with an image,
 * one button that shows the script confirmation page, and one paragraph. Like the bootable-media
 * item, it fills the template only for the expander container type.
 */
using System;
using System.Collections.Generic;

using PelviMex.AddOn;
using PelviMex.AddOn.Text;
using PelviMex.Utilities;
using PelviMex.Utilities.AddOn;
using PelviMex.Utilities.AddOn.Navigation;
using PelviMex.Utilities.AddOn.Text;
using PelviMex.View;

namespace PelviMex.AddOns.Categories.Diagnostics
{
    /// <summary>
    /// Diagnostics add-on that hosts the system tests page.
    /// </summary>
    [Singleton]
    [LogicalCategories(typeof(LogicalCategory<DiagnosticsCategoryType>))]
    public class SystemTestsAddOn : SingletonActionItemBase
    { 
        /// <summary>
        /// Holds the control created by the queued UI task; it is assigned inside that task, so it
        /// stays null until the task runs.
        /// </summary>
        private WPFSystemTestsContent content;
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemTestsAddOn"/> class.
        /// </summary>
        public SystemTestsAddOn()
        {
            Priority = 2.4603333277566657;

            Label = GetLocalizedString("SystemTests.title");
            OmitFromLayout = false;
        }

        /// <summary>
        /// Adds the body to container.
        /// </summary>
        /// <param name="viewContainer">The view container.</param>
        /// <exception cref="System.ApplicationException">The container is not a WPF container.</exception>
        [Dependencies(typeof(SystemInformationGathered))]
        public override void AddBodyToContainer(IViewContainer viewContainer)
        {
            Status = ActionItemStatus.NotRun;
            if (viewContainer is IViewContainerPresentation)
            {
                // The WPF control is both created and attached inside the queued task, because WPF
                // elements belong to the thread that creates them.
                Core.Instance.UISynchronization.QueueTask((UITaskDelegate)delegate()
                {
                    content = new WPFSystemTestsContent();
                    (viewContainer as IViewContainerPresentation).SetContentControl(content);
                });
            }
            else
            {
                // A container that is not a presentation container is rejected with an exception,
                // whereas the template-based items simply return.
                throw new ApplicationException("SystemTestsAddOn only supports WPF containers");
            }
        }
    }

    [Singleton]
    [LogicalCategories(typeof(LogicalCategory<DiagnosticsCategoryType>))]
    public class TestADeviceAddOn : SingletonActionItemBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TestADeviceAddOn"/> class.
        /// </summary>
        public TestADeviceAddOn()
        {
            Priority = 2.4294652582343126;

            Label = GetLocalizedString("TestADevice.title");
            OmitFromLayout = false;
        }

        /// <summary>
        /// Overridden with an empty body, so nothing extra runs after loading.
        /// </summary>
        public override void OnAfterLoaded()
        {
        }

        /// <summary>
        /// Adds the body to container.
        /// </summary>
        /// <param name="viewContainer">The view container.</param>
        [Dependencies(typeof(SystemInformationGathered))]
        public override void AddBodyToContainer(IViewContainer viewContainer)
        {
            Status = ActionItemStatus.NotRun;
            // Unlike CreateBootableDiagsAddOn, the template data is built from this instance
            // directly rather than from a provider looked up by process id.
            var viewTemplateData = new ViewTemplateData(this);

            // Same rule as the other template items: any container other than the expander type
            // returns here without a template.
            if (MissingInterfaceHandler.GetProcessUniqueId(viewContainer.ViewContainerType) !=
                "wpfview.views.CustomControls.Expander.AddOnExpanderContainerType")
            {
                return;
            }

            //Test A Device
            viewTemplateData.TemplateType = typeof(AddOns.Templates.ActionItem.ActionItemTemplate);
			viewTemplateData.ImagePaths = new List<string>()
			{
                System.Windows.Forms.Application.StartupPath + "\\Images\\scriptlets\\backgrounds\\TestADevice.png",
			};

			// A single button that uses the title key for both its English text and its localized
			// label; its action shows the script confirmation page and takes no arguments.
			viewTemplateData.NavigationLinks = new List<IViewNavigationLink[]>()
			{
				new IViewNavigationLink[]// Links show in flyout of singular primary link.
                {
                    new Button(GetFormatedEnglishString("TestADevice.title"))
                    {
                        Label = GetLocalizedString("TestADevice.title"),
                        Action = Core.Instance.ActionFactory.CreateShowScriptConfirmationPage(),
                    }
                }
            };
            viewTemplateData.Lists = new List<IParagraph[]>()
            {
            };

			viewTemplateData.Tables = new List<IParagraph[][]>();
			viewTemplateData.TextBlocks = new List<IBlock>()
			{
                new TextBlock()
                {	// Text in this block gets appended to FlowDoc1 OverriddenContent.
                    // The two localized strings are joined with a newline into one paragraph
                    // rather than kept as two paragraphs.
                    Paragraphs = new List<IParagraph>
                    {
                        Paragraph.GetSimpleParagraph(GetLocalizedString("TestADevice.graph1") + "\n" +
                                                     GetLocalizedString("TestADevice.graph2")),
                    }
                },
            };
            // The template is applied only after all of its fields are set.
            viewContainer.SetTemplate(viewTemplateData);
        }
    }
}
