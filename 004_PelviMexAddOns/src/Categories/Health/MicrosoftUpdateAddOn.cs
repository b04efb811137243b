/*
 * Rates how current Microsoft Update is and builds the matching health card. GetProposedStatus
 * returns Fail when updates have never run, or when the last update is unknown or 60 or more days
 * old. It returns Warning when updates are disabled or 30 or more days old, and Pass otherwise.
 * SetTemplateData writes into the inherited templateData: an intro paragraph and red error lines
 * for each problem found. It also adds a table of auto-update settings and last check time once
 * updates have run, plus buttons chosen by whether the OS is Windows XP. AddBodyToContainer runs
 * both steps for the expander container and then registers a redraw delegate with the container.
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
using PelviMex.Utilities.SystemInformation.OperatingSystem;
using PelviMex.View;
using Button = PelviMex.Utilities.AddOn.Navigation.Button;

namespace PelviMex.AddOns.Categories.Health
{
   /// <summary>
   /// Action Item, MicrosoftUpdate page
   /// </summary>
   [Singleton ()]
   public class MicrosoftUpdateAddOn : SingletonActionItemBaseWithTemplate, IPriority
   {
      /// <summary>
      /// Constructor
      /// </summary>
      public MicrosoftUpdateAddOn ()
      {
         Priority = 2.8640566799702434;
         Label = GetLocalizedString ( "MicrosoftUpdate.title" );
         OmitFromLayout = false;
      }

      #region ActionItem Methods

      /// <summary>
      /// Query the current MicrosoftUpdate status
      /// </summary>
      protected override ActionItemStatus GetProposedStatus ()
      {
         // Checked first, so a system that has never run updates is Fail even when updates are
         // also disabled.
         if ( !MicrosoftUpdate.HasBeenRun () || FailCondition () )
            return ActionItemStatus.Fail;

         // Reached only when not failing. A disabled updater, or 30 to 59 days since the last
         // update, gives Warning. For example, at 45 days FailCondition is false (45 < 60) and
         // WarningCondition is true (45 >= 30).
         if ( !MicrosoftUpdate.IsEnabled () || WarningCondition () )
            return ActionItemStatus.Warning;

         return ActionItemStatus.Pass;
      }

      /// <summary>
      /// Fail threshold: a missing day count counts as failing, as does 60 days or more.
      /// </summary>
      private bool FailCondition ()
      {
         int? daysSinceLastUpdate = MicrosoftUpdate.DaysSinceLastUpdate ();
         return !daysSinceLastUpdate.HasValue || daysSinceLastUpdate.Value >= 60;
      }

      /// <summary>
      /// Warning threshold at 30 days. Any value of 60 or more also meets 30, and a null count
      /// satisfies both, so this is true whenever FailCondition is.
      /// </summary>
      private bool WarningCondition ()
      {
         int? daysSinceLastUpdate = MicrosoftUpdate.DaysSinceLastUpdate ();
         return !daysSinceLastUpdate.HasValue || daysSinceLastUpdate.Value >= 30;
      }

      /// <summary>
      /// Set the Template properties for MicrosoftUpdateAddOn
      /// </summary>
      /// <param name="proposedStatus"></param>
      protected override void SetTemplateData ( ActionItemStatus proposedStatus )
      {
         // Each call assigns new values to the image, text, list, table and link sections of the
         // shared templateData, so repeated calls replace earlier content instead of adding to it.
         templateData.TemplateType = typeof ( ActionItemTemplate );

         //Background
         templateData.ImagePaths = new List<string> { Application.StartupPath + "\\Images\\scriptlets\\backgrounds\\MicrosoftUpdate.png" };

         //Set Paraments for Text
         templateData.TextBlocks = new List<IBlock>
         {
            new TextBlock{
                            Paragraphs = new List<IParagraph>
                                            {
                                               //Paragraph 1
                                               Paragraph.GetSimpleParagraph ( GetLocalizedString ( "MicrosoftUpdate.graph1" ) )
                                            }
            }
         };

         //Set Paraments for Lists
         List<IParagraph> errorMessages = new List<IParagraph> ();
         // The three error checks are independent, so several red lines can appear together in the
         // one list.
         if ( !MicrosoftUpdate.HasBeenRun () )
         {
            errorMessages.Add ( new Paragraph
               {
                  Spans = new List<ISpan>
                  {
                     new Span
                     {
                        Text = GetLocalizedString ( "MicrosoftUpdate.error.neverrun" ),
                        Color = new Color ( 255, 0, 0 )
                     }
                  }
               } );
         }
         // One message covers both thresholds. Because WarningCondition already holds whenever
         // FailCondition does, a stale or unknown update date adds this line exactly once.
         if ( WarningCondition () || FailCondition () )
         {
            errorMessages.Add ( new Paragraph
               {
                  Spans = new List<ISpan>
                  {
                     new Span
                     {
                        Text = GetLocalizedString ( "MicrosoftUpdate.error.recentrun" ),
                        Color = new Color ( 255, 0, 0 )
                     }
                  }
               } );
         }
         // Disabled updates add their own line regardless of the two checks above.
         if ( !MicrosoftUpdate.IsEnabled () )
         {
            errorMessages.Add ( new Paragraph
               {
                  Spans = new List<ISpan>
                  {
                     new Span
                     {
                        Text = GetLocalizedString ( "MicrosoftUpdate.error.disabled" ),
                        Color = new Color ( 255, 0, 0 )
                     }
                  }
               } );
         }

         // The list is always assigned, as an empty array when no problem was found.
         templateData.Lists = new List<IParagraph[]>
         {
            errorMessages.ToArray ()
         };

         //Set Paraments for Tables
         List<IParagraph[]> rows = new List<IParagraph[]> ();

         // Table rows require a prior run; otherwise the table holds an empty row array. The last
         // check time uses the "F" format, the full date and long time pattern of the current
         // culture.
         if ( MicrosoftUpdate.HasBeenRun () )
         {
            //Cell 1
            rows.Add ( new IParagraph[]
            {
               Paragraph.GetSimpleBoldParagraph ( GetLocalizedString ( "MicrosoftUpdate.label.autoupdates" ) ), //Cell 1 => Paragraph 1
               Paragraph.GetSimpleParagraph ( Core.Instance.SystemInformation.Devices.GetFirstProperty ( "WindowsUpdate", "AutoUpdateInformation", false ) ) //Cell 2 => Paragraph 1
            }
                   );

            //Cell 2
            rows.Add ( new IParagraph[]
            {
               Paragraph.GetSimpleBoldParagraph ( GetLocalizedString ( "MicrosoftUpdate.label.lastcheck" ) ), //Cell 1 => Paragraph 1
               Paragraph.GetSimpleParagraph ( MicrosoftUpdate.LastUpdateTime ().ToString ( "F" ) ) //Cell 2 => Paragraph 1
            });
         }

         // Wrapped as a single table so the template shape matches whether the row array is empty
         // or has two rows.
         templateData.Tables = new List<IParagraph[][]>
         {
            rows.ToArray ()
         };

         //Set Paraments for NavigationLinks
         List<IViewNavigationLink> activeButtons = new List<IViewNavigationLink> ();

         // On Windows XP two buttons appear. One runs control.exe with sysdm.cpl and the arguments
         // shown, and the other uses the factory's Windows Update action. Other systems get one
         // button that runs control.exe with /name Microsoft.WindowsUpdate.
         if ( Core.Instance.SystemInformation.OS.IsWindowsXP )
         {
            activeButtons.Add ( new Button ( GetFormatedEnglishString ( "MicrosoftUpdate.button.settings" ) )
            {
               Label = GetLocalizedString ( "MicrosoftUpdate.button.settings" ),
               Action = Core.Instance.ActionFactory.CreateRunExternalToolAction ( "%WINDIR%\\System32\\control.exe", "sysdm.cpl,@0,5" ),
            } );

            activeButtons.Add ( new Button ( GetFormatedEnglishString ( "MicrosoftUpdate.button.update" ) )
            {
               Label = GetLocalizedString ( "MicrosoftUpdate.button.update" ),
               Action = Core.Instance.ActionFactory.CreateWindowsUpdate (),
            } );
         }
         else
         {
            activeButtons.Add ( new Button ( GetFormatedEnglishString ( "MicrosoftUpdate.button.update" ) )
            {
               Label = GetLocalizedString ( "MicrosoftUpdate.button.update" ),
               Action = Core.Instance.ActionFactory.CreateRunExternalToolAction ( "%WINDIR%\\System32\\control.exe", "/name Microsoft.WindowsUpdate" ),
            } );
         }

         // The buttons pass through GetModifiedNavigationLinksAndUpdateStatus with the proposed
         // status. The list it returns, not the one built here, is what the template holds.
         templateData.NavigationLinks = GetModifiedNavigationLinksAndUpdateStatus ( new List<IViewNavigationLink[]>
         {
            activeButtons.ToArray ()
         }
            , proposedStatus );
      }
      #endregion

      #region IAddBodyToContainer Members

      /// <summary>
      /// Add Body to PelviMexViewContainer
      /// </summary>
      /// <param name="viewContainer"></param>
      [Dependencies ( typeof ( SystemInformationGathered ) )]
      public override void AddBodyToContainer ( IViewContainer viewContainer )
      {
         // Status and template data are recomputed only for the expander container.
         if ( MissingInterfaceHandler.GetProcessUniqueId ( viewContainer.ViewContainerType ) == "wpfview.views.CustomControls.Expander.AddOnExpanderContainerType" )
         {
            SetTemplateData ( GetProposedStatus () );
         }

         // Runs for every container type. A non-expander container is therefore given templateData
         // as it already stands, and the result of SetTemplate is passed to the redraw
         // registration.
         templateData.AddRedrawTemplateDelegate ( viewContainer, viewContainer.SetTemplate ( templateData ) );
      }
      #endregion
   }
}
