/*
 * Builds the Passwords panel of the security category, which reports whether the Windows account
 * has a password and whether the screen saver is on and asks for one. Every value comes from the
 * Security and ScreenSaver device properties, read as strings through GetFirstProperty each time a
 * helper runs. The helpers turn these strings into warnings, two table rows and one or two
 * buttons. SetHost hides the panel unless a configuration setting enables security information,
 * and RegisterForUpdates rebuilds it when those properties change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelviMex.AddOn;
using PelviMex.AddOn.Text;
using PelviMex.AddOns.Templates.ActionItem;
using PelviMex.SystemInformation;
using PelviMex.Utilities;
using PelviMex.Utilities.AddOn;
using PelviMex.Utilities.AddOn.Navigation;
using Paragraph = PelviMex.Utilities.AddOn.Text.Paragraph;
using TextBlock = PelviMex.Utilities.AddOn.Text.TextBlock;
using Application = System.Windows.Forms.Application;

namespace PelviMex.AddOns.Categories.Security
{
    [SingletonAttribute]
    [ProxyRequirements(false)]
    [LogicalCategories(typeof(LogicalCategory<SecurityCategoryType>))]
    public class PasswordsAddOn : SingletonActionItemBaseWithTemplate
    {
        #region Constructor
        public PasswordsAddOn()
        {
            Priority = 6.00532106695899;
            Label = GetLocalizedString("Passwords.title");
            OmitFromLayout = false;
        }
        #endregion

        #region Methods
        #region SetHost

        /// <summary>
        /// The panel is shown only when the EnumerateSecurityInfo setting reads "true" in any
        /// letter case, or when ForceShow is set. Otherwise false is returned without attaching the
        /// host.
        /// </summary>
        public override bool SetHost(IHost host)
        {
            bool retVal = false;
            string securityInfo = Core.Instance.Configuration.GetAlternateSetting("pcdrsysinfosoftware", "EnumerateSecurityInfo.value");

            if (securityInfo.ToLower() != "true" && !Utilities.Configuration.ForceShow)
            {
                return false;
            }

            retVal = base.SetHost(host);

            return retVal;
        }
        #endregion

        protected override ActionItemStatus GetProposedStatus()
        {
            return ActionItemStatus.Undetermined;
        }

        [Dependencies(typeof(SystemInformationGathered))]
        public override void AddBodyToContainer(IViewContainer viewContainer)
        {
            // The redraw delegate is registered for every container type, but template data is
            // built only for the expander container.
            Status = ActionItemStatus.Undetermined;

            if (MissingInterfaceHandler.GetProcessUniqueId(viewContainer.ViewContainerType) == "wpfview.views.CustomControls.Expander.AddOnExpanderContainerType")
            {
                SetTemplateData(GetProposedStatus());
            }

            templateData.AddRedrawTemplateDelegate(viewContainer, viewContainer.SetTemplate(templateData));
        }


        protected override void SetTemplateData(ActionItemStatus proposedStatus)
        {
            // Subscribes to changes of the ScreenSaver and Security properties read below.
            RegisterForUpdates();

            templateData.TemplateType = typeof(ActionItemTemplate);
            templateData.ImagePaths = new List<string>
                                          {
                                              Application.StartupPath + @"\Images\scriptlets\backgrounds\Passwords.png"
                                          };

            templateData.TextBlocks = new List<IBlock>
                                          {
                                              new TextBlock
                                                  {
                                                      Paragraphs =
                                                          new List<IParagraph>
                                                              {
                                                                  Paragraph.GetSimpleParagraph(GetLocalizedString("Passwords.graph1"))
                                                              }
                                                  }
                                          };

            // One warning is added per problem: no Windows password, a disabled screen saver, or
            // an enabled screen saver that needs no password. The last two can never appear
            // together, because one needs the screen saver off and the other on. An empty list
            // still goes into Lists as a zero-length array.
            List<IParagraph> listBlocks = new List<IParagraph>();
            if (!WindowsPasswordExists())
            {
                listBlocks.Add(Paragraph.GetSimpleParagraph(GetLocalizedString("Passwords.error.notset")));
            }

            if (!ScreenSaverEnabled())
            {
                listBlocks.Add(Paragraph.GetSimpleParagraph(GetLocalizedString("ScreenSaver.error.disabled")));
            }

            if (ScreenSaverEnabled() && !PasswordRequired())
            {
                listBlocks.Add(Paragraph.GetSimpleParagraph(GetLocalizedString("ScreenSaver.error.pwd")));
            }
            templateData.Lists = new List<IParagraph[]>
                                     {
                                         listBlocks.ToArray()
                                     };

            // Two rows, each a bold label and a value: the account password status, then the
            // screen saver status from ShowScreenSaverPasswordStatus.
            templateData.Tables =
                new List<IParagraph[][]>
                    {
                        new IParagraph[][]
                            {
                                new IParagraph[]
                                    {
                                        Paragraph.GetSimpleBoldParagraph(GetLocalizedString("Passwords.label.status")),
                                        GetPasswordStatusParagraph()
                                    },
                                new IParagraph[]
                                    {
                                        Paragraph.GetSimpleBoldParagraph(GetLocalizedString("ScreenSaver.label.saver")),
                                        Paragraph.GetSimpleParagraph(ShowScreenSaverPasswordStatus())
                                    }
                            }
                    };

            // The user account settings button is always offered. The screen saver button is added
            // when the screen saver is off or needs no password, which is exactly when one of the
            // screen saver warnings above appears.
            List<IViewNavigationLink> buttons = new List<IViewNavigationLink>();
            buttons.Add(new PelviMex.Utilities.AddOn.Navigation.Button(GetFormatedEnglishString("Passwords.button.settings"))
                            {
                                Label =
                                    GetLocalizedString("Passwords.button.settings"),
                                Action =
                                    Core.Instance.ActionFactory.
                                        CreateUserAccountControlPanel()
                            }
                    );

            if (!ScreenSaverEnabled() || !PasswordRequired())
            {
                buttons.Add(new  PelviMex.Utilities.AddOn.Navigation.Button(GetFormatedEnglishString("ScreenSaver.button.settings"))
                                    {
                                        Label =
                                            GetLocalizedString("ScreenSaver.button.settings"),
                                        Action =
                                            Core.Instance.ActionFactory.
                                            CreateRunScreenSaver()
                                    }
                            );
            }
            templateData.NavigationLinks =
                GetModifiedNavigationLinksAndUpdateStatus(
                    new List<IViewNavigationLink[]>
                        {
                            buttons.ToArray()
                        }, proposedStatus
                );
        }

        /// <summary>
        /// Maps the Security IsEmpty value by exact, case-sensitive match. "false" means a password
        /// is set (on), and "true" means none (off). Any other value, such as null or "True", gives
        /// a link to the user account control panel instead of a status.
        /// </summary>
        private IParagraph GetPasswordStatusParagraph()
        {
            string securityEmpty = Core.Instance.SystemInformation.Devices.GetFirstProperty("Security", "IsEmpty");
            if (securityEmpty == "false")
                {
                    return Paragraph.GetSimpleParagraph(GetLocalizedString("Passwords.text.on"));
                }
                else if (securityEmpty == "true")
                {
                    return Paragraph.GetSimpleParagraph(GetLocalizedString("Passwords.text.off"));
                }
                else
                {
                    return Paragraph.GetSimpleLinkParagraph(GetLocalizedString("Passwords.button.settings"),
                                                    Core.Instance.ActionFactory.CreateUserAccountControlPanel());
                }
        }


        /// <summary>
        /// Both property groups share one delegate, which rebuilds the panel through
        /// UpdateTemplateAndCallRedrawDelegates.
        /// </summary>
        private void RegisterForUpdates()
        {
            PropertyUpdateDelegate updateTemplate =
                () =>
                    {
                        UpdateTemplateAndCallRedrawDelegates();
                    };

            Core.Instance.SystemInformation.Devices.RegisterForUpdatesToProperties("ScreenSaver", new List<string>
                                                                                             {
                                                                                                 "ScreenSaver_Enabled",
                                                                                                  "ScreenSaver_PasswordRequired"
                                                                                             }, updateTemplate);
            Core.Instance.SystemInformation.Devices.RegisterForUpdatesToProperties("Security", new List<string>
                                                                                          {
                                                                                              "IsEmpty"
                                                                                          }, updateTemplate);

        }

        /// <summary>
        /// Only the exact value "true" counts as missing, so an absent or unknown value raises no
        /// warning here. For the same value, GetPasswordStatusParagraph shows the settings link.
        /// </summary>
        private bool WindowsPasswordExists()
        {
            string securityEmpty = Core.Instance.SystemInformation.Devices.GetFirstProperty("Security", "IsEmpty");
            return securityEmpty != "true";
        }
        /// <summary>
        /// Matches "true" exactly, so any other value, including null, counts as disabled.
        /// PasswordRequired follows the same rule.
        /// </summary>
        private bool ScreenSaverEnabled()
        {
            string screenSaverDeviceEnabled = Core.Instance.SystemInformation.Devices.GetFirstProperty("ScreenSaver",
                                                                                              "ScreenSaver_Enabled");
            return screenSaverDeviceEnabled == "true";
        }

        private bool PasswordRequired()
        {
            string screenSaverPasswordRequired = Core.Instance.SystemInformation.Devices.GetFirstProperty("ScreenSaver",
                                                                                                 "ScreenSaver_PasswordRequired");
            return screenSaverPasswordRequired == "true";
        }

        /// <summary>
        /// The texts come from the "scriptlets" string table through
        /// Localization.GetAlternateString. When the screen saver is off, the cell shows the
        /// literal "---".
        /// </summary>
        private string ShowScreenSaverPasswordStatus()
        {
            if (ScreenSaverEnabled())
            {
                if (PasswordRequired())
                {
                    return
                        Core.Instance.Localization.GetAlternateString("scriptlets", "ScreenSaver.text.on");
                }
                else
                {
                    return
                        Core.Instance.Localization.GetAlternateString("scriptlets", "ScreenSaver.text.off");
                }
            }
            else
            {
                return "---";
            }
        }
        #endregion
    }
}
