/*
 * Rates installed memory and builds the performance health card. GetProposedStatus gives Warning
 * when DeviceDetails.MemorySizeInGB is below GetMinRecommendedGB, which is 1 on Windows XP and 2
 * otherwise. It gives Pass in all other cases and never returns Fail. SetTemplateData fills the
 * inherited templateData with an intro paragraph, a red low-memory message under the same test, a
 * defragmentation button, and a memory offer button for three SettingsCountry values. It then
 * passes the buttons through GetModifiedNavigationLinksAndUpdateStatus. AddBodyToContainer
 * rebuilds this data for the expander container and registers a redraw delegate for every
 * container.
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
using PelviMex.View;
using PelviMex.Utilities.SystemInformation;
using Button = PelviMex.Utilities.AddOn.Navigation.Button;

namespace PelviMex.AddOns.Categories.Health
{
   /// <summary>
   /// ActionItem - Performance
   /// </summary>
   [LogicalCategories(typeof(PelviMex.Utilities.LogicalCategory<HealthCategoryType>))]
   [Singleton()]
   public class PerformanceAddOn : SingletonActionItemBaseWithTemplate, IPriority
   {
      /// <summary>
      /// Constructor
      /// </summary>
      public PerformanceAddOn ()
      {
         Priority = 8.004624585847203;
         Label = GetLocalizedString ( "Performance.title"  );
         OmitFromLayout = false;
      }

      /// <summary>
      /// Cauculate ItemStatus of Performance
      /// </summary>
      /// <returns></returns>
      protected override ActionItemStatus GetProposedStatus ()
      {
         // Example: with 1 GB on a non-XP system, 1 < 2 gives Warning; on XP, 1 < 1 is false, so
         // the result is Pass.
         if ( DeviceDetails.MemorySizeInGB () < GetMinRecommendedGB () )
            return ActionItemStatus.Warning;

         return ActionItemStatus.Pass;
      }

      /// <summary>
      /// The one threshold shared by GetProposedStatus and SetTemplateData, so the status and the
      /// red message use the same limit.
      /// </summary>
      private int GetMinRecommendedGB ()
      {
         if ( Core.Instance.SystemInformation.OS.IsWindowsXP )
         {
            return 1;
         }
         else
         {
            return 2;
         }
      }

      /// <summary>
      /// Setup ActionItem's Template
      /// </summary>
      /// <param name="proposedStatus"></param>
      protected override void SetTemplateData ( ActionItemStatus proposedStatus )
      {
         // Read once and reused in the list check below, which repeats the GetProposedStatus
         // comparison so the message appears exactly when the status is Warning.
         int minRecommendedSizeInGB = GetMinRecommendedGB ();

         templateData.TemplateType = typeof ( ActionItemTemplate );

         //Background
         templateData.ImagePaths = new List<string>
         {
            Application.StartupPath + "\\Images\\scriptlets\\backgrounds\\Performance.png"
         };

         //Set Paraments for Text
         templateData.TextBlocks = new List<IBlock>
         {
            new TextBlock
            {
               Paragraphs = new List<IParagraph>
               {
                  //Paragraph 1
                  Paragraph.GetSimpleParagraph ( GetLocalizedString ( "Performance.intro.paragraph" )       )
               }
            }
         };

         //Set Paraments for Lists
         List<IParagraph> specialRecommendations = new List<IParagraph> ();

         // An empty array is kept when memory meets the minimum, so the list section is always
         // present.
         if ( DeviceDetails.MemorySizeInGB () < minRecommendedSizeInGB )
         {
            specialRecommendations.Add ( new Paragraph
            {
               Spans = new List<ISpan>
               {
                  new Span
                  {
                     // The message text comes from MemoryError, which fills in the reported total
                     // memory.
                     Text = MemoryError (),
                     Color = new Color ( 255, 0, 0 )
                  }
               }
            } );
         }

         templateData.Lists = new List<IParagraph[]>
         {
            specialRecommendations.ToArray ()
         };

         //Set Paraments for Tables
         templateData.Tables = new List<IParagraph[][]>();

         //Set Paraments for NavigationLinks
         List<IViewNavigationLink> activeButtons = new List<IViewNavigationLink> ();

         activeButtons.Add ( new Button ( GetFormatedEnglishString ( "Performance.button.defrag" ) )
         {
            Label = GetLocalizedString ( "Performance.button.defrag" ),
            Action = Core.Instance.ActionFactory.CreateDiskDefragmentationGui()
         } );

         // The offer button is added only when SettingsCountry exactly matches one of three
         // strings; a null value or any other value leaves only the defragmentation button.
         if ( HasMemoryOffer () )
         {
            activeButtons.Add ( new Button ( GetFormatedEnglishString ( "Performance.minioffertext.lowmemory" ) )
            {
               Label = GetLocalizedString ( "Performance.minioffertext.lowmemory" ),
               Action = Core.Instance.ActionFactory.CreateLaunchWebPage( "proxy://6df35f30-2a3d-012d-b978-12313d01e201" )
            } );
         }

         // First assigned the raw buttons, then overwritten on the next line by the result of
         // GetModifiedNavigationLinksAndUpdateStatus, which receives this list and the proposed
         // status.
         templateData.NavigationLinks = new List<IViewNavigationLink[]>
         {
            activeButtons.ToArray()
         };

         templateData.NavigationLinks = GetModifiedNavigationLinksAndUpdateStatus ( templateData.NavigationLinks, proposedStatus );
      }

      #region IAddBodyToContainer Members

      /// <summary>
      /// Add Body to PelviMexViewContainer
      /// </summary>
      /// <param name="viewContainer"></param>
      [Dependencies ( typeof ( GUIDisplayed ), typeof ( PreEnumerationCompleted ) )]
      public override void AddBodyToContainer ( IViewContainer viewContainer )
      {
         // Status and template data are recomputed only for the expander container.
         if ( MissingInterfaceHandler.GetProcessUniqueId ( viewContainer.ViewContainerType ) == "wpfview.views.CustomControls.Expander.AddOnExpanderContainerType" )
         {
            SetTemplateData ( GetProposedStatus () );
         }

         // Registration happens for every container, so other container types receive templateData
         // as it already stands.
         templateData.AddRedrawTemplateDelegate ( viewContainer, viewContainer.SetTemplate ( templateData ) );
      }
      #endregion

      private bool HasMemoryOffer ()
      {
         // GetProperty is given null as its default. The comparisons are exact and case-sensitive,
         // so a null value or any other spelling yields false.
         string settingsCountry = Core.Instance.SystemInformation.GetProperty ( "SettingsCountry", null );
         return settingsCountry == "United States" || settingsCountry == "Canada" || settingsCountry == "United Kingdom";
      }

      private string MemoryError ()
      {
         string totalMemory = Core.Instance.SystemInformation.Devices.GetFirstProperty ( "System", "TotalMemory" );
         // Every occurrence of the {memory-size} placeholder in the localized text is replaced
         // with the System/TotalMemory device property string as stored, with no unit conversion.
         return GetLocalizedString ( "Performance.error.lowmemory" ).Replace ( "{memory-size}", totalMemory );
      }
  }
}
