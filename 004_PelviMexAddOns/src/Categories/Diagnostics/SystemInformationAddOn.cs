/*
 * Builds a read-only summary card of the machine for the diagnostics category. When the view
 * container is the expander type, it fills a new ViewTemplateData with an action-item template, a
 * background image, and one button that opens the system information page. It also adds a
 * two-column table of eight rows whose values come from DeviceDetails, then passes the data to the
 * container. Any other container type returns without a body. Status is set to Informational on
 * every call, so this card never reports pass, warning or fail.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using PelviMex;
using PelviMex.AddOns.Templates.ActionItem;
using PelviMex.AddOn;
using PelviMex.AddOn.Text;
using PelviMex.Utilities.AddOn;
using PelviMex.Utilities.AddOn.Navigation;
using PelviMex.Utilities.AddOn.Text;
using PelviMex.Utilities.SystemInformation;
using Button = PelviMex.Utilities.AddOn.Navigation.Button;

namespace PelviMex.AddOns.Categories.Diagnostics
{
   /// <summary>
   /// ActionItem - SystemInformation
   /// </summary>
   [LogicalCategories ( typeof ( PelviMex.Utilities.LogicalCategory<DiagnosticsCategoryType> ) )]
   [Singleton()]
   public class SystemInformationAddOn : SingletonActionItemBase, IPriority
   {
      /// <summary>
      /// Constructor
      /// </summary>
      public SystemInformationAddOn ()
      {
         Priority = 2.3240860637146086;
         Label = GetLocalizedString ( "SystemInformation.title"  );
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
         // Status is set before the container check, so it changes even when the early return
         // below leaves the container without a template.
         Status = ActionItemStatus.Informational;
         //Set up View
         ViewTemplateData viewTemplateData = new ViewTemplateData ( this );

         // Only the expander container gets a body. The match is an exact string comparison on the
         // id from MissingInterfaceHandler.GetProcessUniqueId, so any other id falls through to
         // the return.
         if ( MissingInterfaceHandler.GetProcessUniqueId ( viewContainer.ViewContainerType ) == "wpfview.views.CustomControls.Expander.AddOnExpanderContainerType" )
         {
            viewTemplateData.TemplateType = typeof ( ActionItemTemplate );

            //Background
            viewTemplateData.ImagePaths = new List<string> { Application.StartupPath + "\\Images\\scriptlets\\backgrounds\\SystemInformation.png" };

            //Set Paraments for NavigationLinks
            viewTemplateData.NavigationLinks = new List<IViewNavigationLink[]>
            {
               new IViewNavigationLink[]
               {
                  new Button ( GetFormatedEnglishString ( "SystemInformation.advancedDetails.button" ) )
                  {
                     // The Button constructor receives the English form of the key and Label
                     // receives the localized form, so the button carries a language-independent
                     // string next to its displayed text.
                     Label = GetLocalizedString ( "SystemInformation.advancedDetails.button" ),
                     Action = Core.Instance.ActionFactory.CreateShowSystemInformationPage()
                  }
               }
            };

            //Set Paraments for Tables
            IParagraph[][] rows =
            {
               //Cell 1
               new IParagraph[]
               {
                  Paragraph.GetSimpleBoldParagraph ( GetLocalizedString ( "SystemInformation.operatingSystem.title" ) ), //Cell 1 => Paragraph 1
                  Paragraph.GetSimpleParagraph ( DeviceDetails.OperatingSystem() )//Cell 2 => Paragraph 1
               },

               //Cell 2
               new IParagraph[]
               {
                  Paragraph.GetSimpleBoldParagraph ( GetLocalizedString ( "SystemInformation.cpu.title" ) ), //Cell 1 => Paragraph 1
                  Paragraph.GetSimpleParagraph ( DeviceDetails.CPU() )//Cell 2 => Paragraph 1
               },

               //Cell 3
               new IParagraph[]
               {
                  Paragraph.GetSimpleBoldParagraph ( GetLocalizedString ( "SystemInformation.memory.title" ) ), //Cell 1 => Paragraph 1
                  Paragraph.GetSimpleParagraph ( DeviceDetails.Memory() )//Cell 2 => Paragraph 1
               },

               //Cell 4
               new IParagraph[]
               {
                  Paragraph.GetSimpleBoldParagraph ( GetLocalizedString ( "SystemInformation.hardDrive.title" ) ), //Cell 1 => Paragraph 1
                  Paragraph.GetSimpleParagraph ( DeviceDetails.HardDrive() )//Cell 2 => Paragraph 1
               },

               //Cell 5
               new IParagraph[]
               {
                  Paragraph.GetSimpleBoldParagraph ( GetLocalizedString ( "SystemInformation.networkCard.title" ) ), //Cell 1 => Paragraph 1
                  Paragraph.GetSimpleParagraph ( DeviceDetails.NetworkCard() )//Cell 2 => Paragraph 1
               },

               //Cell 6
               new IParagraph[]
               {
                  Paragraph.GetSimpleBoldParagraph ( GetLocalizedString ( "SystemInformation.videoCard.title" ) ), //Cell 1 => Paragraph 1
                  Paragraph.GetSimpleParagraph ( DeviceDetails.VideoCard() )//Cell 2 => Paragraph 1
               },

               //Cell 7
               new IParagraph[]
               {
                  Paragraph.GetSimpleBoldParagraph ( GetLocalizedString ( "SystemInformation.soundCard.title" ) ), //Cell 1 => Paragraph 1
                  Paragraph.GetSimpleParagraph ( DeviceDetails.SoundCard() )//Cell 2 => Paragraph 1
               },
               
               //Cell 8
               new IParagraph[]
               {
                  Paragraph.GetSimpleBoldParagraph ( GetLocalizedString ( "SystemInformation.printer.title" ) ), //Cell 1 => Paragraph 1
                  Paragraph.GetSimpleParagraph ( DeviceDetails.DefaultPrinter() )//Cell 2 => Paragraph 1
               }
            };

            // The eight rows form one table. Each row is a bold localized title followed by the
            // value DeviceDetails returns, for example the CPU title and then DeviceDetails.CPU().
            // Lists and TextBlocks below are set to empty lists rather than left unset.
            viewTemplateData.Tables = new List<IParagraph[][]>
            {
               rows
            };

            //Set Paraments for Lists
            viewTemplateData.Lists = new List<IParagraph[]>();

            //Set Paraments for Text
            viewTemplateData.TextBlocks = new List<IBlock>();
         }
         else
         {
            // Non-expander containers leave here without SetTemplate being called, so only the
            // Status change above has taken effect.
            return;
         }

         // Reached only from the expander branch, so every template section assigned above is
         // populated when the container receives it.
         viewContainer.SetTemplate ( viewTemplateData );
      }
      #endregion
   }
}
