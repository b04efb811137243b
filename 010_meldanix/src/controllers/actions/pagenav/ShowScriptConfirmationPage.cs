/*
 * Builds the confirmation page shown before a script or test set runs. Each constructor fills
 * either script or scriptSpecification, and all but two also keep device and categoryNode. Execute
 * prefers the specification, then the script after removing non-diagnostic tests. It picks
 * CareCenterScriptConfirmationPage for the five tool-menu styles and ScriptConfirmationPage
 * otherwise. When both are null, only lttlite gets a page. HeaderString derives its title from the
 * same fields, in the order device, script, specification, generic.
 */
using log4net;
using meldanix.helpers.externalinterfaces;
using meldanix.models.properties;
using meldanix.models.script;
using meldanix.models.script.conditionalscripts;
using meldanix.views.pages.testing.scriptconfirmation;
using asapi;
using System.IO;
using meldanix.views.pages.testing.scriptconfirmation.carecenter;
using meldanix.views.pages.testing.scriptconfirmation.lttlite;

namespace meldanix.controllers.actions.pagenav
{
    public class ShowScriptConfirmationPage : IPageAction
    {
        /// <summary>
        /// This logger is static, so every instance shares it. It is created on the first read of
        /// LOG.
        /// </summary>
        private static ILog _log;
        private Device device;
        private CategoryNode categoryNode;
        private Script script;
        private ScriptSpecification scriptSpecification;

        private static ILog LOG
        {
            get { return _log ?? (_log = LogManager.GetLogger(typeof(ShowScriptConfirmationPage))); }
        }

        /// <summary>
        /// Leaves every field null. Execute then shows a page only on lttlite, and HeaderString
        /// returns the generic title.
        /// </summary>
        public ShowScriptConfirmationPage()
        {
        }

        /// <summary>
        /// The device is used here but never assigned to the device field, so later calls see
        /// device as null and HeaderString falls through to the script or specification.
        /// </summary>
        public ShowScriptConfirmationPage(Device device)
        {
            // convert this device scriptspecification into a script to avoid exception

            scriptSpecification = ScriptSpecificationCache.Instance.GetSpecificationByDevice(device);

            // A script is built only when no cached specification exists for the device, so
            // exactly one of script and scriptSpecification ends up set.
            if (scriptSpecification == null)
            {
                script = new Script();
                // Walks the device's tests with firstTest/nextTest until null, adding one
                // TestRunSpec per test. A device with no tests still yields a non-null, empty
                // script.
                for (Test test = device.firstTest(); test != null; test = device.nextTest())
                {
                    TestRunSpec testRunSpec = new TestRunSpec(device, test);
                    script.append(testRunSpec);
                }
                // This description is what HeaderString shows after "Script: " when device is
                // null.
                script.setDescription(device.name());
            }
        }
        

        public ShowScriptConfirmationPage(Script script, Device device, CategoryNode categoryNode)
        {
            this.device = device;
            this.script = script;
            this.categoryNode = categoryNode;
        }

        public ShowScriptConfirmationPage(ScriptSpecification scriptSpecification, Device device,
                                          CategoryNode categoryNode)
        {
            this.scriptSpecification = scriptSpecification;
            this.device = device;
            this.categoryNode = categoryNode;
        }

        /// <summary>
        /// The script is created before loading, so it is non-null even if loading throws, and
        /// Execute will still show it.
        /// </summary>
        public ShowScriptConfirmationPage(string scriptName, Device device, CategoryNode categoryNode)
        {
            script = new Script();
            this.device = device;
            this.categoryNode = categoryNode;

            // A missing file is only logged; loadFromFile is still attempted, and any exception is
            // caught below.
            if (!File.Exists(scriptName))
                LOG.Debug("Script File missing");

            try
            {
                script.loadFromFile(scriptName);
                // Logs each loaded test's localized name, indexing with uint up to
                // testRunSpecCount.
                for (uint i = 0; i < script.testRunSpecCount(); ++i)
                    LOG.Debug(script.testRunSpecAtIndex(i).test().localizedName());
                // The description read from the file is used as a localization key and replaced by
                // the looked-up string.
                script.setDescription(MeldanixLocalization.GetString(script.description()));
            }
            catch (System.Exception exception)
            {
                // Only the stack trace is logged at Debug level; the constructor completes with
                // whatever the script holds.
                LOG.Debug(exception.StackTrace);
            }
        }

        public void Execute()
        {
            // These five styles choose the care-center confirmation page; every other style gets
            // the plain one.
            bool isToolsMenuPage = AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools ||
                                   AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_hdd ||
                                   AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots ||
                                   AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia ||
                                   AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots_tonopah;

            // The specification is checked before script, so it wins if both are ever set.
            if (scriptSpecification != null)
            {
                if (isToolsMenuPage)
                {
                    MainController.Instance.SetPage(new CareCenterScriptConfirmationPage(scriptSpecification, device, categoryNode));
                }
                else
                {
                    MainController.Instance.SetPage(new ScriptConfirmationPage(scriptSpecification, device, categoryNode));
                }
            }
            else if (script != null)
            {
                // Non-diagnostic tests are removed only on the script path, and the filtered
                // result replaces the field.
                script = ScriptUtility.RemoveNonDiagnosticTests(script);

                if (isToolsMenuPage)
                {
                    MainController.Instance.SetPage(new CareCenterScriptConfirmationPage(script, device, categoryNode));
                }
                else
                {
                    MainController.Instance.SetPage(new ScriptConfirmationPage(script, device, categoryNode));
                }
            }
            else if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.lttlite)
            {
                // Reached only when both script and scriptSpecification are null. For any style
                // other than lttlite, Execute shows nothing.
                MainController.Instance.SetPage(MainController.Instance.ViewController.PageManager.getPage(JaldalixLiteScriptConfirmationPage.getPageFactory()));
            }
        }



        public bool CacheAction()
        {
             return true;
        }

        public bool CanExecute()
        {
            // Blocked while tests are running, like ShowHomePage.
            if (ScriptRunner.instance().areTestsRunning())
            {
                return false;
            }
            return true;
        }


        public string HeaderString
        {
            get
            {
                if (device != null)
                {
                    // A non-null device wins even when a script or specification is present, and
                    // the title is formatted with the device name.
                    return string.Format(MeldanixLocalization.GetString("AbstractTestConfirmationPage.testWithVariable"), device.name());
                }

                if (script != null)
                {
                    return MeldanixLocalization.GetString("ScriptFactory.element.script") + ": " + script.description();
                }

                if (scriptSpecification != null)
                {
                    // The key is the specification's Key plus a suffix, so a Key of "abc" looks up
                    // "abc_TEST_CONFIRMATION_TITLE". A result starting with "Missing String: " is
                    // treated as absent and falls through to the generic title.
                    string title = MeldanixLocalization.GetString((string) (scriptSpecification.Key + "_TEST_CONFIRMATION_TITLE"));
                    if (!title.StartsWith("Missing String: "))
                    {
                        return title;
                    }

                }

                return MeldanixLocalization.GetString("generic_TEST_CONFIRMATION_TITLE");
            }
        }

        public bool RequiresDisablingToRunTests()
        {
            return false;
        }

        public bool NeedsFooterHidden()
        {
            // Unlike the other actions, system_tools_hdd also hides the footer here, while tonopah
            // keeps it.
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_hdd)
            {
                return true;
            }
            return false;
        }

        public bool NeedsLinkPanelHidden()
        {
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots_tonopah)
            {
                return true;
            }
            // Unlike the other actions, system_tools_hdd and IS_ZALVOLOR also hide the link panel on
            // this page.
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_hdd)
            {
                return true;
            }
            if (AppSetting.IS_ZALVOLOR.BoolValue)
    	{
                return true;
    	}
            return false;
        }
    }
}
