/*
 * Builds the antivirus action item for the security category. It rates the scanner as Pass, as
 * Alert when it is out of date, or as Warning when it is missing or not scanning. It then fills a
 * template with an image, an intro paragraph, a red error line, a status table and action buttons.
 * Hosting is refused unless configuration enables security enumeration or display is forced, and
 * only the expander container type receives a body. Building the template registers for scanner
 * property updates, which rebuild the template and redraw the containers that hold it.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using PelviMex.AddOn;
using PelviMex.AddOn.Text;
using PelviMex.AddOns.Templates.ActionItem;
using PelviMex.SystemInformation;
using PelviMex.Utilities;
using PelviMex.Utilities.AddOn;
using PelviMex.Utilities.AddOn.Navigation;
using PelviMex.Utilities.AddOn.Text;
using PelviMex.Utilities.SystemInformation;
using PelviMex.View;
using SysInformation = PelviMex.Utilities.SystemInformation;
using Button = PelviMex.Utilities.AddOn.Navigation.Button;

namespace PelviMex.AddOns.Categories.Security
{
  [Singleton(), ProxyRequirements(false), LogicalCategories(new System.Type[] { typeof(Utilities.LogicalCategory<SecurityCategoryType>) })]
  public class AntiVirusAddOn : SingletonActionItemBaseWithTemplate<AntiVirusAddOn>
  {
    // Regex for a preinstalled suite's start-menu entry; it is checked and offered as a button
    // only when no antivirus is detected.
    string recommendedUpdate = @"Symantec.*Norton Internet Security";
    public AntiVirusAddOn()
    {
      Priority = 9.996361226836582;
      this.Label = GetLocalizedString("AntiVirus.title");
      this.OmitFromLayout = false;
    }

    // Warning outranks Alert: a missing or non-scanning antivirus gives Warning even when it is
    // also out of date, and only an installed, scanning but stale one gives Alert.
    protected override ActionItemStatus GetProposedStatus()
    {
      if (!SysInformation.OperatingSystem.Antivirus.IsInstalled() || !SysInformation.OperatingSystem.Antivirus.IsScanningAllowed())
      {
        return ActionItemStatus.Warning;
      }
      if (!SysInformation.OperatingSystem.Antivirus.IsUpToDate())
      {
        return ActionItemStatus.Alert;
      }
      return ActionItemStatus.Pass;
    }

    // Rebuilds every template part from the current antivirus state; proposedStatus is used only
    // at the end, where the buttons are passed to GetModifiedNavigationLinksAndUpdateStatus.
    protected override void SetTemplateData(ActionItemStatus proposedStatus)
    {
      this.RegisterForUpdates();
      templateData.TemplateType = typeof(ActionItemTemplate);

      templateData.ImagePaths = new List<string>() { Application.StartupPath + "\\Images\\scriptlets\\backgrounds\\AntiVirus.png" };
      templateData.TextBlocks = new List<IBlock>()
      {
        new TextBlock()
        {
          Paragraphs = new List<IParagraph>()
          {
            Paragraph.GetSimpleParagraph(GetLocalizedString("AntiVirus.graph1"))
          }
        }
      };
      // At most one red error line is added, because the three conditions exclude each other. They
      // follow the same precedence as GetProposedStatus: not installed, then scanning off, then
      // out of date. A passing antivirus leaves the list empty.
      List<IParagraph> components = new List<IParagraph>();
      if (!SysInformation.OperatingSystem.Antivirus.IsInstalled())
      {
        components.Add(new Paragraph()
        {
          Spans = new List<ISpan>()
          {
            new Span()
            {
              Text = GetLocalizedString("AntiVirus.error.noneavail"),
              Color = new Color(255, 0, 0)
            }
          }
        });
      }
      if (SysInformation.OperatingSystem.Antivirus.IsInstalled() && !SysInformation.OperatingSystem.Antivirus.IsScanningAllowed())
      {
        components.Add(new Paragraph()
        {
          Spans = new List<ISpan>()
          {
            new Span()
            {
              Text = GetLocalizedString("AntiVirus.error.disabled"),
              Color = new Color(255, 0, 0)
            }
          }
        });
      }
      if (SysInformation.OperatingSystem.Antivirus.IsInstalled() && !SysInformation.OperatingSystem.Antivirus.IsUpToDate() && SysInformation.OperatingSystem.Antivirus.IsScanningAllowed())
      {
        components.Add(new Paragraph()
        {
          Spans = new List<ISpan>()
          {
            new Span()
            {
              Text = GetLocalizedString("AntiVirus.error.outofdate"),
              Color = new Color(255, 0, 0)
            }
          }
        });
      }
      templateData.Lists = new List<IParagraph[]>() { components.ToArray() };
      IParagraph[][] tableComponents;
      // An installed antivirus gets a three-row label/value table for product, scanning and
      // updates; otherwise only the product row is shown, and its value falls back to the
      // localized no-product text.
      if (SysInformation.OperatingSystem.Antivirus.IsInstalled())
      {
        tableComponents = new IParagraph[][]
        {
          new IParagraph[]
          {
            Paragraph.GetSimpleBoldParagraph(this.GetLocalizedString("AntiVirus.label.product")),
            Paragraph.GetSimpleParagraph(this.ProductName())
          },
          new IParagraph[]
          {
            Paragraph.GetSimpleBoldParagraph(this.GetLocalizedString("AntiVirus.label.scanning")),
            Paragraph.GetSimpleParagraph(this.IsScanningText())
          },
          new IParagraph[]
          {
            Paragraph.GetSimpleBoldParagraph(this.GetLocalizedString("AntiVirus.label.updates")),
            Paragraph.GetSimpleParagraph(this.UpToDateText())
          } 
        };
      }
      else
      {
        tableComponents = new IParagraph[][]
        {
          new IParagraph[]
          {
            Paragraph.GetSimpleBoldParagraph(this.GetLocalizedString("AntiVirus.label.product")),
            Paragraph.GetSimpleParagraph(this.ProductName())
          }
        };
      }

      templateData.Tables = new List<IParagraph[][]>() { tableComponents };

      // An installed antivirus gets a settings button only when its product name is recognized.
      // Without one, exactly one of the install and download buttons appears, depending on whether
      // the start menu matches recommendedUpdate.
      List<IViewNavigationLink> buttons = new List<IViewNavigationLink>();
      if (SysInformation.OperatingSystem.Antivirus.IsInstalled())
      {
        IViewNavigationLink button = this.CreateSettingsButton();
        if (button != null)
        {
          buttons.Add(button);
        }
      }
      if (this.HasRecommendedUpdate())
      {
        // The constructor takes the formatted English string, while Label shows the localized one.
        buttons.Add(new Button(this.GetFormatedEnglishString("AntiVirus.button.RunPreinstalledNortonInstaller"))
          {
            Label = this.GetLocalizedString("AntiVirus.button.RunPreinstalledNortonInstaller"),
            Action = Core.Instance.ActionFactory.CreateRunStartMenuLink("", this.recommendedUpdate)
          });
      }
      if (!SysInformation.OperatingSystem.Antivirus.IsInstalled() && !this.HasRecommendedUpdate())
      {
        buttons.Add(new Button(this.GetFormatedEnglishString("AntiVirus.button.DownloadAntivirusProduct"))
          {
            Label = this.GetLocalizedString("AntiVirus.button.DownloadAntivirusProduct"),
            Action = Core.Instance.ActionFactory.CreateLaunchWebPage("proxy://b1f7d4f0-2a3d-012d-b978-12313d01e201")
          });
      }
      templateData.NavigationLinks = GetModifiedNavigationLinksAndUpdateStatus(new List<IViewNavigationLink[]>() { buttons.ToArray() }, proposedStatus);
    }

    // A change to the scanner's display name, on-access scanning or up-to-date flag rebuilds the
    // template and redraws its containers.
    private void RegisterForUpdates()
    {
      Core.Instance.SystemInformation.Devices.RegisterForUpdatesToProperties("VirusScanner", new List<string>()
        {
          "DisplayName",
          "OnAccessScanningEnabled",
          "ProgramUpToDate"
        }, delegate
      {
        this.UpdateTemplateAndCallRedrawDelegates();
      });
    }

    public override bool SetHost(IHost host)
    {
      // make sure that CI has turned on the security category
      var configString = Core.Instance.Configuration.GetAlternateSetting("pcdrsysinfosoftware", "EnumerateSecurityInfo.value");
      // The value is compared case-insensitively with "true", and Configuration.ForceShow
      // overrides it; returning false keeps the add-on off the host.
      if (configString.ToLower() != "true" && !Utilities.Configuration.ForceShow)
      {
        return false;
      }

      return base.SetHost(host);
    }

    [PelviMex.AddOn.DependenciesAttribute(new Type[] { typeof(PreEnumerationCompleted) })]
    public override void AddBodyToContainer(IViewContainer viewContainer)
    {
      // Any container other than the expander type returns without building or registering
      // anything.
      if (MissingInterfaceHandler.GetProcessUniqueId(viewContainer.ViewContainerType) == "wpfview.views.CustomControls.Expander.AddOnExpanderContainerType")
      {
        SetTemplateData(GetProposedStatus());
      }
      else { return; }

      // The delegate returned by SetTemplate is registered with the template data so later updates
      // can redraw this container.
      templateData.AddRedrawTemplateDelegate(viewContainer, viewContainer.SetTemplate(templateData));
    }

    // Maps the detected product name to a start-menu shortcut. Patterns are tried in order, and
    // the first one found anywhere in the name wins, so a name that matches two patterns takes the
    // earlier one. An unrecognized name returns null, and then no settings button is shown.
    private IViewNavigationLink CreateSettingsButton()
    {
      // This scratch button only carries the chosen label and action; the returned button is
      // constructed with the label as its text.
      Button error = new Button("NotImplemented");
      string product = this.ProductName();
      if (Regex.Matches(product, "Windows.+OneCare").Count > 0)
      {
        error.Label = "OneCare";
        error.Action = Core.Instance.ActionFactory.CreateRunStartMenuLink("", "Windows Live OneCare");
      }
      else if (Regex.Matches(product, "Symantec AntiVirus").Count > 0)
      {
        error.Label = "Symantec Client Security";
        error.Action = Core.Instance.ActionFactory.CreateRunStartMenuLink("", "Symantec Anti.irus");
      }
      else if (Regex.Matches(product, "McAfee").Count > 0)
      {
        error.Label = "McAfee";
        error.Action = Core.Instance.ActionFactory.CreateRunStartMenuLink("", "McAfee SecurityCenter");
      }
      else if (Regex.Matches(product, "F-Secure").Count > 0)
      {
        error.Label = "F-Secure";
        error.Action = Core.Instance.ActionFactory.CreateRunStartMenuLink("", "Open F-Secure.*Client Security");
      }
      else if (Regex.Matches(product, "Norton Internet").Count > 0)
      {
        // Here the label is the full detected product name, not a fixed caption.
        error.Label = product;
        error.Action = Core.Instance.ActionFactory.CreateRunStartMenuLink("", @"^Norton Internet Security(\s*\d*)*\.[Ll][Nn][Kk]");
      }
      else if (Regex.Matches(product, "Norton Antivirus").Count > 0)
      {
        error.Label = product;
        error.Action = Core.Instance.ActionFactory.CreateRunStartMenuLink("", "^Norton Anti.irus");
      }
      else if (Regex.Matches(product, "Norton 360").Count > 0)
      {
        error.Label = product;
        error.Action = Core.Instance.ActionFactory.CreateRunStartMenuLink("", "^Norton 360");
      }
      else if (Regex.Matches(product, "CA Anti-Virus").Count > 0)
      {
        error.Label = "Computer Associates";
        error.Action = Core.Instance.ActionFactory.CreateRunStartMenuLink("", "CA Anti-Virus");
      }
      else if (Regex.Matches(product, "Microsoft Security Essentials").Count > 0)
      {
        error.Label = "Microsoft Security Essentials";
        error.Action = Core.Instance.ActionFactory.CreateRunStartMenuLink("", "Microsoft Security Essentials");
      }
      else if (Regex.Matches(product, "AVG").Count > 0)
      {
        error.Label = "AVG";
        error.Action = Core.Instance.ActionFactory.CreateRunStartMenuLink("", "AVG .*User Interface");
      }
      else return null;
      return new Button(error.Label)
      {
        Label = error.Label,
        Action = error.Action
      };
    }

    // Returns true only when no antivirus is installed, the pattern is non-empty and at least one
    // start-menu entry matches recommendedUpdate.
    private bool HasRecommendedUpdate()
    {
      if (SysInformation.OperatingSystem.Antivirus.IsInstalled())
      {
        return false;
      }
      if (string.IsNullOrEmpty(this.recommendedUpdate))
      {
        return false;
      }
      if (Core.Instance.SystemInformation.OS.StartMenu.HasAnyMatchForRegex(this.recommendedUpdate))
      {
        return true;
      }
      return false;
    }

    // Uses the first VirusScanner display name; a null or empty name falls back to the localized
    // no-product text, so the table never shows a blank product.
    private string ProductName()
    {
      string product = Core.Instance.SystemInformation.Devices.GetFirstProperty("VirusScanner", "DisplayName");
      if (string.IsNullOrEmpty(product))
      {
        return Core.Instance.Localization.GetAlternateString("scriptlets", "AntiVirus.text.noproduct");
      }
      return product;
    }

    private string UpToDateText()
    {
      // The key is picked by suffix: a scanner that is up to date reads AntiVirus.text.isuptodate.
      string key = "AntiVirus.text." + (SysInformation.OperatingSystem.Antivirus.IsUpToDate() ? "isuptodate" : "notuptodate");
      return Core.Instance.Localization.GetAlternateString("scriptlets", key);
    }

    private string IsScanningText()
    {
      // A scanner with scanning turned off reads AntiVirus.text.notscanning.
      string key = "AntiVirus.text." + (SysInformation.OperatingSystem.Antivirus.IsScanningAllowed() ? "isscanning" : "notscanning");
      return Core.Instance.Localization.GetAlternateString("scriptlets", key);
    }
  }
}
