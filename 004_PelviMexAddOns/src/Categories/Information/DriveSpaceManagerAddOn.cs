/*
 * Shows a card for the drive space tool in the information category. For the expander container it
 * sets an action-item template with a background image, one explanation paragraph, and a single
 * button that opens the disk utility page, leaving lists and tables empty. Status is set to
 * Suppressed on every call, before the container check. A new ViewTemplateData is built on each
 * call, and the Dependencies attribute is placed on the class rather than on the method.
 */
using System;
using System.Collections.Generic;
using PelviMex;
using PelviMex.AddOn;
using PelviMex.AddOn.Text;
using System.Windows.Forms;
using PelviMex.Utilities.AddOn;
using PelviMex.Utilities.AddOn.Navigation;
using PelviMex.Utilities.AddOn.Text;
using Button = PelviMex.Utilities.AddOn.Navigation.Button;

namespace PelviMex.AddOns.Categories.Information
{
   /// <summary>
   /// ActionItem - DriveSpaceManager
   /// </summary>
   [LogicalCategories(typeof(PelviMex.Utilities.LogicalCategory<InformationCategoryType>))]
   [Singleton()]
   [Dependencies(typeof(GUIDisplayed))]
   public class DriveSpaceManagerAddOn : SingletonActionItemBase
   {
      /// <summary>
      /// Constructor
      /// </summary>
      public DriveSpaceManagerAddOn ()
      {
         Priority = 6.007196259308037;
         Label = GetLocalizedString ( "DriveSpaceManager.title" );
         OmitFromLayout = false;
      }

      #region IAddBodyToContainer Members

      /// <summary>
      /// Add Body to PelviMexViewContainer
      /// </summary>
      /// <param name="viewContainer"></param>
      public override void AddBodyToContainer ( IViewContainer viewContainer )
      {
         // Set even when the container is not the expander type and the method returns early.
         Status = ActionItemStatus.Suppressed;
         //Set up View
         ViewTemplateData viewTemplateData = new ViewTemplateData ( this );

         // Exact string match on the container id; any other id skips to the return below.
         if ( MissingInterfaceHandler.GetProcessUniqueId ( viewContainer.ViewContainerType ) == "wpfview.views.CustomControls.Expander.AddOnExpanderContainerType" )
         {
            viewTemplateData.TemplateType = typeof ( PelviMex.AddOns.Templates.ActionItem.ActionItemTemplate );

            //Background
            viewTemplateData.ImagePaths = new List<string>
            {
               Application.StartupPath + "\\Images\\scriptlets\\backgrounds\\DriveSpaceManager.png"
            };

            //Set Paraments for NavigationLinks
            viewTemplateData.NavigationLinks = new List<IViewNavigationLink[]>
            {
               new IViewNavigationLink[]
               {
                  new Button ( GetFormatedEnglishString ( "DriveSpaceManager.button.launch" ) )
                  {
                     // The constructor receives the English string for the key and Label the
                     // localized string for the same key.
                     Label = GetLocalizedString ( "DriveSpaceManager.button.launch" ),
                     Action = Core.Instance.ActionFactory.CreateShowDiskUtilityAppPage ()
                  }
               }
            };

            //Set Paraments for Lists
            viewTemplateData.Lists = new List<IParagraph[]>();

            //Set Paraments for Tables
            viewTemplateData.Tables = new List<IParagraph[][]>();

            //Set Paraments for Text
            viewTemplateData.TextBlocks = new List<IBlock>
            {
               new TextBlock
               {
                  Paragraphs = new List<IParagraph>
                  {
                     //Paragraph 1
                     Paragraph.GetSimpleParagraph ( GetLocalizedString ( "DriveSpaceManager.explanation" ) )
                  }
               }
            };
         }
         else
         {
            // Other containers get no template; only the Suppressed status above has been applied.
            return;
         }

         // Reached only after the expander branch has filled every section.
         viewContainer.SetTemplate ( viewTemplateData );
      }

      #endregion
   }
}
