/*
 * Shows a grid of support messages, one row per add-on item, with a localized country link and a
 * link that restores dismissed messages. Callers add and remove items by process-unique id. Both
 * operations move themselves onto the UI thread, keep the items list and the grid rows in the same
 * order, and record the id in a tracked list that outlives removal. The tracked list decides
 * whether the restore link is visible, and clicking that link clears the ignore flag on every
 * tracked id. A change of the localized settings country rebuilds the country line.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using PelviMex.Actions;
using PelviMex.AddOn;
using PelviMex.SystemInformation;
using PelviMex.Utilities;
using PelviMex.Utilities.Ui.Presentation;
using PelviMex.View;
using System;

namespace PelviMex.AddOns.Categories.Information
{
  /// <summary>
  /// Interaction logic for WPFSupportMessagesContent.xaml
  /// </summary>
  public partial class WPFSupportMessagesContent : UserControl
  {
    /// <summary>
    /// Theme dictionary loaded once; OnUpdateMessageSource takes its AccessibleHyperlink style for
    /// the country link.
    /// </summary>
    ResourceDictionary rd;
    /// <summary>
    /// Displayed items in display order; the item at list index i sits in grid row i + 1, so no
    /// item ever uses grid row 0.
    /// </summary>
    List<WPFSupportMessageItem> items = new List<WPFSupportMessageItem>();
    /// <summary>
    /// Every id ever added or removed, never cleared, so dismissed messages can still be found and
    /// restored after their rows are gone.
    /// </summary>
    List<IProcessUniqueIdentification> allItems = new List<IProcessUniqueIdentification>();
    public WPFSupportMessagesContent()
    {
      InitializeComponent();
      this.rd = new ResourceDictionary()
      {
        Source = new Uri("/PelviMex.Utilities;component/Ui/Presentation/Themes/BorderStyles.xaml", UriKind.Relative)
      };
      this.SetShowDismissedVisibility();
      this.NoMessagesTextBlock.Text = Core.Instance.Localization.GetAlternateString("cui", "homepage.messages.no.important");
      this.MessageTextBlock.Text = Core.Instance.Localization.GetAlternateString("cui", "homepage.messages.message");
      this.DateTextBlock.Text = Core.Instance.Localization.GetAlternateString("cui", "homepage.messages.date");
      // Clearing first leaves the link holding only the localized caption.
      this.ShowDismissedLink.Inlines.Clear();
      this.ShowDismissedLink.Inlines.Add(Core.Instance.Localization.GetAlternateString("cui", "homepage.messages.show.dismissed"));
      ISystemInformation si = Core.Instance.SystemInformation;
      // A change of the localized settings country rebuilds the country line, so the link shows
      // the new value.
      si.RegisterForUpdatesToProperties(new List<string>() { "LocalizedSettingsCountry" }, delegate
      {
        OnUpdateMessageSource();
      });
      // Click data is the English caption with spaces removed, so it stays the same in every
      // display language.
      Get.UiClickInfoProvider.SetClickData(this.ShowDismissedLink, Core.Instance.Localization.GetAlternateStringInLang("cui", "homepage.messages.show.dismissed", "en").Replace(" ", ""));
      this.OnUpdateMessageSource();
    }
    /// <summary>
    /// Each render marks every displayed message as viewed through the action manager, so each
    /// repaint runs the action again for all items; nothing is drawn here.
    /// </summary>
    protected override void OnRender(DrawingContext drawingContext)
    {
      foreach (WPFSupportMessageItem m in this.items)
      {
        Core.Instance.ActionManager.Execute(Core.Instance.ActionFactory.CreateSetMessageViewed(m.Name, typeof(SupportMessagesAddOn).ToString(), "NewsPillarButton", false));
      }
    }

    /// <summary>
    /// Splits the localized sentence at its {country} placeholder into leading text, a clickable
    /// country link and trailing text. For "Messages for {country} users", countryIdx is 13, the
    /// leading run is "Messages for " and the trailing run is " users".
    /// </summary>
    private void OnUpdateMessageSource()
    {
      this.MessageSourceTextBlock.Inlines.Clear();
      string format = Core.Instance.Localization.GetAlternateString("cui", "homepage.messages.country");
      string phrase = Core.Instance.Localization.GetAlternateStringInLang("cui", "homepage.messages.country", "en");
      int countryIdx = format.IndexOf("{country}");
      format = format.Replace("{country}", "");
      // With the placeholder at index 0 there is no leading run; when it is absent (index -1) the
      // whole text, now free of placeholders, follows the link.
      if (countryIdx > 0)
      {
        this.MessageSourceTextBlock.Inlines.Add(new Run(format.Substring(0, countryIdx)));
        format = format.Substring(countryIdx);
      }
      string country = Core.Instance.SystemInformation.GetProperty("LocalizedSettingsCountry");
      AccessibleHyperlink link = new AccessibleHyperlink(new Run(country)) { Style = this.rd["AccessibleHyperlink"] as Style };
      // Click data is the English text before the placeholder without its spaces, plus the
      // country: "Messages for {country}" with France gives "MessagesforFrance".
      Get.UiClickInfoProvider.SetClickData(link, phrase.Substring(0, phrase.IndexOf("{country}")).Replace(" ", "") + country);
      link.Click += delegate
      {
        Core.Instance.ActionManager.Execute(Core.Instance.ActionFactory.CreateShowApplicationSettingsPageAtIMS());
      };
      this.MessageSourceTextBlock.Inlines.Add(link);
      if (format.Length > 0)
      {
        this.MessageSourceTextBlock.Inlines.Add(new Run(format));
      }
    }

    /// <summary>
    /// A call arriving off the UI thread is queued to the UI thread and returns at once, because
    /// the method sets control properties.
    /// </summary>
    private void SetShowDismissedVisibility()
    {
      if (Core.Instance.UISynchronization.IsCurrentThreadNotTheUIThread)
      {
        Core.Instance.UISynchronization.QueueTask(delegate
          {
            this.SetShowDismissedVisibility();
          });
        return;
      }
      // The link is shown when at least one tracked id is marked ignored; with no tracked ids it
      // stays collapsed and cannot take keyboard focus.
      bool show = false;
      foreach (IProcessUniqueIdentification puid in this.allItems)
      {
        IViewableAddOnInformation viewableAddOnInfo = Core.Instance.AddOnInformations.FindById<IViewableAddOnInformation>(puid);
        // The IsIgnoredChanged handler is attached once per tracked item in AddToTrackedItems.
        if (viewableAddOnInfo.IsIgnored)
        {
          show = true;
        }
      }
      this.ShowDismissedTextBlock.Visibility = show ? Visibility.Visible : Visibility.Collapsed;
      this.ShowDismissedLink.Focusable = show;
    }

    /// <summary>
    /// Inserts one message row in priority order; the row definition is added first so the grid has
    /// room for the items that shift down.
    /// </summary>
    public void AddItem(string category, IProcessUniqueIdentification puid, ITypeProvider addOn)
    {
      if (Core.Instance.UISynchronization.IsCurrentThreadNotTheUIThread)
      {
        Core.Instance.UISynchronization.QueueTask(() => { this.AddItem(category, puid, addOn); });
        return;
      }
      this.ContentGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(30, GridUnitType.Pixel) });
      WPFSupportMessageItem item = new WPFSupportMessageItem(category, puid, addOn);
      Core.Instance.AddOnLoader.AddAddOnToContainer(addOn, item);

      int index;
      // Stops at the first item of lower priority, or of equal priority when the new item is new.
      // Higher priorities therefore come first, and new items lead their priority group. With
      // priorities 9, 5, 5, a new item of priority 5 lands at index 1 (grid row 2); one that is
      // not new falls through to index 3 (grid row 4).
      for (index = 0; index < this.items.Count; index++)
      {
        if (this.items[index].Priority < item.Priority || (this.items[index].Priority == item.Priority && item.IsNew))
        {
          break;
        }
      }
      item.AddToGrid(this.ContentGrid, index + 1);
      this.items.Insert(index, item);
      this.AddToTrackedItems(puid);
      // Items after the inserted one move down, each to row i + 1 for its new index i.
      for (int i = index + 1; i < this.items.Count; i++)
      {
        this.items[i].MoveToRow(i + 1);
      }
      this.NoMessagesTextBlock.Visibility = Visibility.Collapsed;
    }

    /// <summary>
    /// == on interface references tests for the same object, not for equal ids.
    /// </summary>
    public bool Contains(IProcessUniqueIdentification puid)
    {
      foreach (WPFSupportMessageItem item in this.items)
      {
        if (item.PUID == puid)
        {
          return true;
        }
      }
      return false;
    }

    public void RemoveItem(IProcessUniqueIdentification puid)
    {
      if (Core.Instance.UISynchronization.IsCurrentThreadNotTheUIThread)
      {
        Core.Instance.UISynchronization.QueueTask(() => { this.RemoveItem(puid); });
        return;
      }
      else
      {
        // Only the first item holding this exact id reference is removed; if none matches, the
        // grid is left unchanged but the id is still tracked below.
        for (int f = 0; f < this.items.Count; f++)
        {
          WPFSupportMessageItem item = this.items[f];
          if (item.PUID == puid)
          {
            this.items.RemoveAt(f);
            item.RemoveFromGrid(this.ContentGrid);
            // Later items shift up one row, and one of the identical row definitions is dropped,
            // so the row count stays equal to the item count plus row 0.
            for (int i = f; i < this.items.Count; i++)
            {
              this.items[i].MoveToRow(i + 1);
            }
            this.ContentGrid.RowDefinitions.RemoveAt(f + 1);
            // Focus goes to the item that took the removed slot, or wraps to the first item when
            // the last one was removed: with 3 items and f = 2, items[0] gets focus. An empty list
            // sends focus to the restore link.
            if (this.items.Count > 0)
            {
              if (f < this.items.Count)
              {
                this.items[f].Focus();
              }
              else
              {
                this.items[0].Focus();
              }
            }
            else
            {
              this.ShowDismissedLink.Focus();
            }
            break;
          }
        }
        if (this.items.Count == 0)
        {
          this.NoMessagesTextBlock.Visibility = Visibility.Visible;
        }
      }
      // This runs only on the UI thread, so the PUID is tracked once per removal.
      this.AddToTrackedItems(puid);
    }

    /// <summary>
    /// The restore link is refreshed on every call, even for an id that is already tracked, because
    /// adding or removing its row may go with a change in its ignored state.
    /// </summary>
    private void AddToTrackedItems(IProcessUniqueIdentification puid)
    {
      if (!this.allItems.Contains(puid))
      {
        this.allItems.Add(puid);
        // The IsIgnoredChanged handler is attached only when the PUID is first tracked.
        Core.Instance.AddOnInformations.FindById<IViewableAddOnInformation>(puid).IsIgnoredChanged += delegate
        {
          this.SetShowDismissedVisibility();
        };
      }
      this.SetShowDismissedVisibility();
    }

    /// <summary>
    /// Clears the ignore flag on every tracked id, including ids whose rows are gone, so dismissed
    /// messages can come back.
    /// </summary>
    private void OnShowDismissedClicked(object sender, RoutedEventArgs e)
    {
      // The actions are built first and run afterwards, so allItems is not being enumerated while
      // they execute, in case their effects add to it.
      List<IAction> actions = new List<IAction>();
      foreach (IProcessUniqueIdentification puid in this.allItems)
      {
        actions.Add(Core.Instance.ActionFactory.CreateSetAddOnIgnoreProperty(puid, false));
      }
      foreach (IAction a in actions)
      {
        Core.Instance.ActionManager.Execute(a);
      }
    }
  }
}
