/*
 * Registers a single-instance diagnostics action item that offers a way to create bootable
 * diagnostics media. The constructor sets the item's priority and localized label.
 * AddBodyToContainer fills an action-item template with a background image, one button that opens
 * a web page through a proxy address, and two localized paragraphs, then hands the template to the
 * container with SetTemplate. For any container other than the expander type it returns before
 * filling anything.
 */
using System;
using System.Collections.Generic;

using PelviMex.AddOn;
using PelviMex.AddOn.Text;
using PelviMex.Utilities;
using PelviMex.Utilities.AddOn;
using PelviMex.Utilities.AddOn.Navigation;
using PelviMex.Utilities.AddOn.Text;

namespace PelviMex.AddOns.Categories.Diagnostics
{
    /// <summary>
    /// Diagnostics add-on offering a link to create bootable diagnostics media.
    /// </summary>
    [Singleton]
    [LogicalCategories(typeof(LogicalCategory<DiagnosticsCategoryType>))]
    public class CreateBootableDiagsAddOn : SingletonActionItemBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CreateBootableDiagsAddOn"/> class.
        /// </summary>
        public CreateBootableDiagsAddOn()
        {
            Priority = 2.3254984959506357;

            Label = GetLocalizedString("CreateBootableDiags.title");
            OmitFromLayout = false;
        }

        /// <summary>
        /// Adds the body to container.
        /// </summary>
        /// <param name="viewContainer">The view container.</param>
        public override void AddBodyToContainer(IViewContainer viewContainer)
        {
            // Status is reset to NotRun on every call, before the container check, so an
            // unsupported container still leaves the item reset.
            Status = ActionItemStatus.NotRun;
            var viewTemplateData = new ViewTemplateData(
                    Core.Instance.Providers.FindById(
                    MissingInterfaceHandler.Get<IProcessUniqueIdentification>(this)));

            // Only the expander container type is handled; any other type returns here and never
            // reaches SetTemplate, so that container stays empty.
            if (MissingInterfaceHandler.GetProcessUniqueId(viewContainer.ViewContainerType) !=
                "wpfview.views.CustomControls.Expander.AddOnExpanderContainerType")
            {
                return;
            }

            viewTemplateData.TemplateType = typeof(AddOns.Templates.ActionItem.ActionItemTemplate);
            // The path is built from the executable's startup folder, so the image has to ship
            // under Images\scriptlets\backgrounds beside it.
            viewTemplateData.ImagePaths = new List<string>()
            {
                System.Windows.Forms.Application.StartupPath + "\\Images\\scriptlets\\backgrounds\\CreateBootableDiags.png"
            };

            viewTemplateData.NavigationLinks = new List<IViewNavigationLink[]>()
            {
                new IViewNavigationLink[]// Links show in flyout of singular primary link.
                {
                    new Button(GetFormatedEnglishString("CreateBootableDiags.button1"))
                    {
                        // The button's constructor receives the English form of the key, while
                        // Label receives the localized form of the same key.
                        Label = GetLocalizedString("CreateBootableDiags.button1"),
                        Action = Core.Instance.ActionFactory.CreateLaunchWebPage(
                            @"proxy://f9b6b050-2a3d-012d-b978-12313d01e201")
                    },
                }
            };
            // Lists and Tables are set to empty collections rather than left unassigned, so the
            // template gets no list or table content.
            viewTemplateData.Lists = new List<IParagraph[]>()
            {
            };

            viewTemplateData.Tables = new List<IParagraph[][]>();
            viewTemplateData.TextBlocks = new List<IBlock>()
            {
                new TextBlock()
                {   // Text in this block gets appended to FlowDoc1 OverriddenContent.
                    Paragraphs = new List<IParagraph>
                    {
                        Paragraph.GetSimpleParagraph(GetLocalizedString("CreateBootableDiags.graph1")),
                        Paragraph.GetSimpleParagraph(GetLocalizedString("CreateBootableDiags.graph2")),
                    }
                },
            };
            // SetTemplate is called last, after every field of the template data has been filled.
            viewContainer.SetTemplate(viewTemplateData);
        }
    }
}
