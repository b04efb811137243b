/*
 * Base class for the singleton panels. Subclasses set Label, Body, BackgroundImage and their
 * buttons in their constructors. AddBodyToContainer turns these into a panel template, but only
 * when a panel container asks for the view. Buttons are stored as factories and rebuilt each time
 * the template is filled.
 */
using System.Collections.Generic;
using PelviMex.AddOn;
using PelviMex.AddOn.Text;
using PelviMex.Utilities.AddOn;
using PelviMex.Utilities.AddOn.Navigation;
using PelviMex.Utilities.AddOn.Text;
using Core = PelviMex.Core;

namespace PelviMex.AddOns.Jaldalix.Common
{
    public class SingletonPanelBase : SingletonViewPriorityBase, ILabeled
    {
        /// <summary>
        /// Created once in the constructor and refilled on each render for a panel container.
        /// </summary>
        protected ViewTemplateData templateData;
        protected string BackgroundImage = "";

        private string label = "";
        private string body = "";
        /// <summary>
        /// Holds one factory per AddButton call, in call order, and that order sets the order of
        /// the buttons on the panel.
        /// </summary>
        private List<IViewNavigationLinkDelegate> buttonConstructors = new List<IViewNavigationLinkDelegate>();

        public SingletonPanelBase()
        {
            templateData = new ViewTemplateData(this);
        }

        public override void AddBodyToContainer(IViewContainer viewContainer)
        {
            string uniqueId = MissingInterfaceHandler.GetProcessUniqueId(viewContainer.ViewContainerType);
            // Only these two container types get a template. For any other container the method
            // returns before SetTemplate, so the panel adds nothing there.
            if (uniqueId == "wpfview.views.CustomControls.AddOnPanelContainerType" ||
                uniqueId == "PelviMex.Content.View.CustomControls.AddOnPanelContainerType")
            {
                templateData.TemplateType = typeof(Templates.Panel.PanelTemplate);
                templateData.ImagePaths = new List<string>();
                if (!string.IsNullOrEmpty (BackgroundImage)) {
                    // A name ending in ".png" is used as given with that extension removed; any
                    // other name is taken as relative to \jaldalix\home\. Replace strips every ".png"
                    // in the string, not just the trailing one.
                    if (BackgroundImage.ToLower().EndsWith(".png")) {
                        ((List<string>)templateData.ImagePaths).Add(BackgroundImage.Replace(".png", ""));
                    } else {
                        ((List<string>)templateData.ImagePaths).Add(@"\jaldalix\home\" + BackgroundImage);
                    }
                }
                // Label goes in the first text block and Body in the second, each as a single
                // simple paragraph.
                templateData.TextBlocks = new List<IBlock>
                {
                    new TextBlock{Paragraphs = new List<IParagraph>{Paragraph.GetSimpleParagraph(Label)}},
                    new TextBlock{Paragraphs = new List<IParagraph>{Paragraph.GetSimpleParagraph(Body)}},
                };
                templateData.NavigationLinks = new List<IViewNavigationLink[]>{GetButtons().ToArray()};
            }
            else
            {
                return;
            }

            // Reached only for panel containers. SetTemplate's result is registered with this
            // container on templateData.
            templateData.AddRedrawTemplateDelegate(viewContainer, viewContainer.SetTemplate(templateData));
        }

        /// <summary>
        /// Invokes each stored factory, so every call returns new Button objects whose tracking
        /// name, label and action are read from the delegates at that moment.
        /// </summary>
        protected List<IViewNavigationLink> GetButtons()
        {
            List <IViewNavigationLink> links = new List<IViewNavigationLink>();
            foreach (IViewNavigationLinkDelegate viewNavigationLinkDelegate in buttonConstructors)
            {
                links.Add(viewNavigationLinkDelegate.Invoke());
            }

            return links;
        }

        /// <summary>
        /// Wraps fixed values in delegates. The action was created once by the caller, so every
        /// button built from this entry shares that same action object.
        /// </summary>
        protected void AddButton(string trackingName, string label, Actions.IAction action)
        {
            AddButton(delegate { return trackingName; }, delegate { return label; }, delegate { return action; });
        }

        protected void AddButton(StringDelegate trackInfoDelegate, StringDelegate labelDelegate, IActionDelegate actionDelegate)
        {
            buttonConstructors.Add(delegate
            {
                return new Button(trackInfoDelegate.Invoke())
                {
                    Action = actionDelegate.Invoke(),
                    Label = labelDelegate.Invoke()
                };
            });
        }
        
        /// <summary>
        /// Virtual, with a protected setter so that only subclasses assign it; it starts as an
        /// empty string.
        /// </summary>
        public virtual string Body
        {
            get { return body; }
            protected set { body = value; }
        }

        public virtual string Label
        {
            get { return label; }
            protected set { label = value; }
        }
    }
}
