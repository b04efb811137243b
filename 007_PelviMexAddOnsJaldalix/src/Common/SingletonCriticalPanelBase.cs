/*
 * A base class for panels drawn with the critical panel template. Subclasses set Label, Body and
 * the optional link through protected setters, and AddBodyToContainer turns these into template
 * data. It handles only two container types: for them the label is bolded above the body, and one
 * link is added when LinkText is non-empty. The template data object is created once in the
 * constructor and reused, so each call overwrites its parts before registering the container for
 * redraws.
 */
using System;
using System.Collections.Generic;

using PelviMex;
using PelviMex.AddOn;
using PelviMex.AddOn.Text;
using PelviMex.Actions;
using PelviMex.Utilities;
using PelviMex.AddOns.Templates.Panel;
using PelviMex.AddOns.Jaldalix.Goal;
using PelviMex.Utilities.AddOn;
using PelviMex.AddOns.Jaldalix.Categories;


namespace PelviMex.AddOns.Jaldalix.Common
{
	public class SingletonCriticalPanelBase : SingletonViewPriorityBase, PelviMex.ILabeled
	{
		#region Constructors
		
		public SingletonCriticalPanelBase()
		{
			// Created here so that it exists before any AddBodyToContainer call writes to it.
			templateData = new ViewTemplateData(this);
		}
		
		#endregion


		#region IAddOn Members

		public override void AddBodyToContainer(IViewContainer viewContainer)
		{
			String UniqueContainerID = PelviMex.MissingInterfaceHandler.GetProcessUniqueId(viewContainer.ViewContainerType);
			// Any other container type returns before the template is touched or a redraw delegate
			// is registered.
			if (UniqueContainerID == "wpfview.views.CustomControls.AddOnCriticalAlertPanelContainerType" || UniqueContainerID == "PelviMex.Content.View.CustomControls.AddOnPanelContainerType")
			{
				this.templateData.TemplateType = typeof(CriticalPanelTemplate);

				this.templateData.ImagePaths = new List<string>();

				this.templateData.TextBlocks = new List<IBlock>()
				{
					new PelviMex.Utilities.AddOn.Text.TextBlock()
					{
						Paragraphs = new List<IParagraph>()
						{
							PelviMex.Utilities.AddOn.Text.Paragraph.GetSimpleParagraph("<b>" + Label + "</b>" + "\n" + Body)
						}
					}
				};

				List<IViewNavigationLink> links = new List<IViewNavigationLink>();
				
				// LinkText defaults to empty, so the links array stays empty unless a subclass
				// sets the text.
				if (String.IsNullOrEmpty(this.LinkText) == false)
				{
					links.Add(new PelviMex.Utilities.AddOn.Navigation.Link(LinkTrackInfo)
					{
						Label = this.LinkText,
						Action = LinkAction
					});
				}

				this.templateData.NavigationLinks = new List<IViewNavigationLink[]>()
				{
					links.ToArray()
				};
			}
			else
				return;

			templateData.AddRedrawTemplateDelegate(viewContainer, viewContainer.SetTemplate(templateData));
		}
		
		#endregion

		private string body = "";

		public virtual string Body
		{
			get { return body; }
			protected set { this.body = value; }	
		}

		#region Link properties

		private string linkText = "";

		public virtual string LinkText
		{
			get { return linkText; }
			protected set { this.linkText = value; }	
		}

		/// <summary>
		/// The tracking value passed to the Link constructor when a subclass leaves it unchanged.
		/// </summary>
		private string linkTrackInfo = "NotImplemented";

		public virtual string LinkTrackInfo
		{
			get { return linkTrackInfo; }
			protected set { this.linkTrackInfo = value; }	
		}
		
		private PelviMex.Actions.IAction linkAction;

		public virtual PelviMex.Actions.IAction LinkAction
		{
			get { return linkAction; }
			protected set { this.linkAction = value; }	
		}

		#endregion
		
		#region Label

		private string label;

		public virtual string Label
		{
			get { return label; }
			protected set { this.label = value; }	
		}

		#endregion
		

		#region Protected members

		protected ViewTemplateData templateData;

		#endregion
	}
}
