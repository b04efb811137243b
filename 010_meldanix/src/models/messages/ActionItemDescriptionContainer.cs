/*
 * Holds a plain-text description taken from a view template. SetTemplate fills Description at once
 * and returns a delegate that fills it again from the same template data. The action item and view
 * setters do nothing.
 */
using System;
using System.Linq;
using PelviMex;
using PelviMex.AddOn;
using PelviMex.AddOn.Text;
using PelviMex.Utilities.AddOn.Text;

namespace meldanix.models.messages
{
    public class ActionItemDescriptionContainer : IViewContainer
    {
        public readonly ITypeProvider AddOn;

        public String Description
        {
            get; private set;
        }

        public ActionItemDescriptionContainer(ITypeProvider addOn)
        {
            AddOn = addOn;
        }

        public IViewContainerType ViewContainerType
        {
            get { return ActionItemDescriptionContainerType.Instance; }
        }

        public void SetActionItem(IActionItem actionItem)
        {}

        public void SetView(IView view)
        {}

        public RedrawTemplateDelegate SetTemplate(IViewTemplateData templateData)
        {
            RedrawTemplate(templateData);
            return () => RedrawTemplate(templateData);
        }

        private void RedrawTemplate(IViewTemplateData templateData)
        {
            Description = GetText(templateData);
        }

        /// <summary>
        /// Returns the joined span text of the first paragraph found and skips blocks that have no
        /// paragraphs. Later paragraphs and blocks are ignored, and when there is no paragraph at
        /// all the result is an empty string.
        /// </summary>
        private static String GetText(IViewTemplateData templateData)
        {
            foreach (IBlock block in templateData.TextBlocks)
            {
                foreach (IParagraph paragraph in block.Paragraphs)
                    return String.Concat(paragraph.Spans.Select(span => span.Text));
            }

            return "";
        }
    }

    /// <summary>
    /// The single shared instance identifies this container type.
    /// </summary>
    public class ActionItemDescriptionContainerType : IViewContainerType, ITypeIsIdentity
    {
        public static readonly IViewContainerType Instance = new ActionItemDescriptionContainerType();
    }
}
