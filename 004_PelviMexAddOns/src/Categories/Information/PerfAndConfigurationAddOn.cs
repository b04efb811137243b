/*
 * Shows a suppressed card that links to the performance and configuration history page. For the
 * expander container it builds a new ViewTemplateData with an action-item template, a background
 * image, one launch button, and a three-item bullet list from localized resources. Tables and text
 * blocks are left empty, and the data goes to SetTemplate. Other container types return before
 * SetTemplate, with only the status change applied.
 */
using System;
using System.Collections.Generic;
using PelviMex;
using System.Windows.Forms;
using PelviMex.AddOns.Templates.ActionItem;
using PelviMex.AddOn;
using PelviMex.AddOn.Text;
using PelviMex.Utilities.AddOn;
using PelviMex.Utilities.AddOn.Navigation;
using PelviMex.Utilities.AddOn.Text;
using Button = PelviMex.Utilities.AddOn.Navigation.Button;

namespace PelviMex.AddOns.Categories.Information
{
   /// <summary>
   /// ActionItem - PerfAndConfigurationAddOn
   /// </summary>
   [LogicalCategories(typeof(PelviMex.Utilities.LogicalCategory<InformationCategoryType>))]
   [Singleton()]
   public class PerfAndConfigurationAddOn : SingletonActionItemBase
   {
      /// <summary>
      /// Constructor
      /// </summary>
      public PerfAndConfigurationAddOn ()
      {
         Priority = 6.0027104880840945;
         Label = GetLocalizedString ( "PerformanceAndConfigueationHistory.title"  );
         OmitFromLayout = false;
      }


      #region IAddBodyToContainer Members

      /// <summary>
      /// Add Body to PelviMexViewContainer
      /// </summary>
      /// <param name="viewContainer"></param>
      [Dependencies ( typeof ( SystemInformationGathered ) )]
      public override void AddBodyToContainer ( IViewContainer viewContainer )
      {
         // Suppressed is set before the container check, so it applies on every call, including
         // the early return.
         Status = ActionItemStatus.Suppressed;
         //Set up View
         ViewTemplateData viewTemplateData = new ViewTemplateData ( this );

         // Exact string match on the container id; only the expander type continues past this
         // point.
         if ( MissingInterfaceHandler.GetProcessUniqueId ( viewContainer.ViewContainerType ) == "wpfview.views.CustomControls.Expander.AddOnExpanderContainerType" )
         {
            viewTemplateData.TemplateType = typeof ( PelviMex.AddOns.Templates.ActionItem.ActionItemTemplate );

            //Background
            viewTemplateData.ImagePaths = new List<string>
            {
               Application.StartupPath + "\\Images\\scriptlets\\backgrounds\\PerformanceAndConfigueationHistory.png"
            };

            //Set Paraments for NavigationLinks
            viewTemplateData.NavigationLinks = new List<IViewNavigationLink[]>
            {
               new IViewNavigationLink[]
               {
                  new Button ( GetFormatedEnglishString ( "PerformanceAndConfigueationHistory.button.launch" ) )
                  {
                     // The constructor receives the English string for the key and Label the
                     // localized string for the same key.
                     Label = GetLocalizedString ( "PerformanceAndConfigueationHistory.button.launch" ),
                     Action = Core.Instance.ActionFactory.CreateShowPerformanceAndConfigurationHistoryPage()
                  }
               }
            };

            //Set Paraments for Lists
            viewTemplateData.Lists = new List<IParagraph[]>
            {
               new IParagraph[]
               {
                  Paragraph.GetSimpleParagraph ( GetLocalizedString ( "PerformanceAndConfigueationHistory.bullet.1" ) ),
                  Paragraph.GetSimpleParagraph ( GetLocalizedString ( "PerformanceAndConfigueationHistory.bullet.2" ) ),
                  Paragraph.GetSimpleParagraph ( GetLocalizedString ( "PerformanceAndConfigueationHistory.bullet.3" ) )
               }
            };

            //Set Paraments for Tables
            viewTemplateData.Tables = new List<IParagraph[][]>();

            //Set Paraments for Text
            viewTemplateData.TextBlocks = new List<IBlock>();
         }
         else
         {
            // Leaves without calling SetTemplate, so the container receives no body.
            return;
         }

         // Reached only from the expander branch, with lists, tables and text blocks all assigned.
         viewContainer.SetTemplate ( viewTemplateData );
      }

      #endregion
   }
}
