/*
 * Collects system-information sections, test results and system-event histories into a tree of
 * template contexts, then renders it to HTML by running a template file through the template
 * processor. A stack holds the containers currently open. Each Handle call adds a dictionary to
 * the matching list of the container on top, or creates a top-level one. Most Handle calls also
 * push that dictionary, and the matching End call pops it, so those calls must be nested and
 * balanced. Top-level containers join the shared sections list only when their End call runs.
 * GetHTML renders everything collected so far, together with page-wide values such as text
 * direction, title, date and version.
 */
using asapi;
using meldanix.helpers.Utilities;
using meldanix.models.properties;
using meldanix.models.sysinfo.page;
using meldanix.models.version;
using Meldanix.TemplateProcessor;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Windows.Forms;
using meldanix.models.script;
using PelviMex.Actions;

namespace meldanix.views.pages.sysinfo.webbrowsercontent
{
    public class TemplatedHTMLViewSysinfoPageHandler : 
        ISysinfoPageHandler, ITestResultPageHandler, ISystemEventsPageHanlder
    {
        /// <summary>
        /// Signature of OnIterationDone; handlers receive this instance and EventArgs.Empty.
        /// </summary>
        public delegate void IterationDoneHandler(object source, EventArgs args);
        
        /// <summary>
        /// Raised by IterationCompleted; this class builds no output at that point, and rendering
        /// happens in GetHTML.
        /// </summary>
        public event IterationDoneHandler OnIterationDone;

        /// <summary>
        /// Top-level containers, in the order their End calls ran; the list is created on first use
        /// through Sections.
        /// </summary>
        private ContextIterable sections;
        private ContextIterable Sections
        {
            get
            {
                if(sections == null)
                    sections = ContextFactory.buildIterable();
                return sections;
            }
        }

        /// <summary>
        /// Containers still open, innermost on top. A section, result or history sits at the
        /// bottom, with devices, properties or a script above it. Handle methods find the list they
        /// add to by looking in the top entry with Peek.
        /// </summary>
        private Stack<ContextBase> currentPropertyHolders = new Stack<ContextBase>();

        /// <summary>
        /// Relative path, so File.ReadAllText resolves it against the process's current directory
        /// when GetHTML runs.
        /// </summary>
        private string templateFile = @"Resources\templates\sysinfopage.html";

        /// <summary>
        /// Row shading passed to the template as the string "0" or "1". It is reset at each header,
        /// device, script and event, and flipped by (colorAlt + 1) % 2 after a row.
        /// </summary>
        private int colorAlt = 0;

        public TemplatedHTMLViewSysinfoPageHandler()
        {
        }

        /// <summary>
        /// Create a handler with custom template name
        /// </summary>
        /// <param name="templateFileName"></param>
        public TemplatedHTMLViewSysinfoPageHandler(string templateFileName)
        {
            this.templateFile = templateFileName;
        }

        /// <summary>
        /// ForUI switches between the on-screen page and the saved-file page. Only the saved page
        /// gets the metadata comment.
        /// </summary>
        /// <summary>
        /// The page is rendered by the template processor, which hands no scripting actions to the
        /// browser, so this template has none from its last render.
        /// </summary>
        public meldanix.views.htmltemplate.Template GetTemplate
        {
            // Each read constructs a new Template.
            get { return new meldanix.views.htmltemplate.Template(); }
        }

        /// <summary>
        /// Builds the page context on every call, so the date is the render time and sections holds
        /// whichever containers have been ended so far.
        /// </summary>
        public string GetHTML(bool ForUI)
        {
            ContextBase context = new ContextBase();
            context.insert("sections", Sections );
            context.insert("forUI", ContextFactory.buildBoolean(ForUI));
            // textDirection and isRTL both come from the current localization language.
            context.insert("textDirection", ContextFactory.buildString(MeldanixLocalization.IsRTLLanguage ? "rtl" : "ltr"));
            context.insert("isRTL", ContextFactory.buildBoolean(MeldanixLocalization.IsRTLLanguage));
            context.insert("title", ContextFactory.buildString(MeldanixLocalization.GetString(@"title") + @": " + MeldanixLocalization.GetString(@"SystemInformation.systemInformationTitle")));
            context.insert("date", ContextFactory.buildString(System.DateTime.Now.ToLongDateString() + @" " + System.DateTime.Now.ToLongTimeString()));

            context.insert("version", ContextFactory.buildString(VersionUtility.GetMajorMinorBuildIDRevision()));

            if(ForUI == false)
            {
                // The six operating-system properties are packed into one HTML comment in which
                // each name sits between || markers and is followed by its value.
                string systemName = UtilSysinfoProperty.GetProperty(DeviceCapability.OperatingSystem(), "SystemName");
                string osName = UtilSysinfoProperty.GetProperty(DeviceCapability.OperatingSystem(), "OSName");
                string servicePack = UtilSysinfoProperty.GetProperty(DeviceCapability.OperatingSystem(), "ServicePack");
                string buildNumber = UtilSysinfoProperty.GetProperty(DeviceCapability.OperatingSystem(), "BuildNumber");
                string systemDefaultLocale = UtilSysinfoProperty.GetProperty(DeviceCapability.OperatingSystem(), "SystemDefaultLocale");
                string userDefaultLocale = UtilSysinfoProperty.GetProperty(DeviceCapability.OperatingSystem(), "UserDefaultLocale");

                context.insert("metadata", ContextFactory.buildString(@"<!--||SystemName||" + systemName +
                    @"||OSName||" + osName + @"||ServicePack||" + servicePack + @"||BuildNumber||" + buildNumber + @"|| SystemDefaultLocale||" + systemDefaultLocale + @"||UserDefaultLocale||" + userDefaultLocale + @"||-->"));
            }


            
            // The file is read on every call, so edits to the template apply to the next render; a
            // missing file makes ReadAllText throw.
            string template = File.ReadAllText(templateFile);

            return Meldanix.TemplateProcessor.templateprocessorcsharp.buildOutput(template, context);
        }

        #region ISysinfoPageHandler

        /// <summary>
        /// This method is called at the end of a sysinfo run to notify the handler that it is done handling the output. 
        /// </summary>
        public void IterationCompleted()
        {
            if(OnIterationDone != null)
            {
                OnIterationDone(this, EventArgs.Empty);   
            }
        }

        public void HandleSection(string title, string description, string imageName, string trackName)
        {
            HandleSection(title, description, imageName);
        }

        /// <summary>
        /// Starts a sysinfo container with empty properties and devices lists and pushes it, so
        /// devices and properties that follow attach to it until EndSection.
        /// </summary>
        public void HandleSection(string title, string description, string imageName)
        {
            colorAlt = 0;

            ContextBase category = ContextFactory.buildDictionary();
            category.insert("title", ContextFactory.buildString(title));
            // The three is_ flags mark the container kind, with exactly one set to true; results
            // and history containers set the same three keys.
            category.insert("is_sysinfo", ContextFactory.buildBoolean(true));
            category.insert("is_results", ContextFactory.buildBoolean(false));
            category.insert("is_history", ContextFactory.buildBoolean(false));

            // The image URI is absolute, built from the working directory with backslashes turned
            // into forward slashes.
            category.insert("imageURI", ContextFactory.buildString(@"file:///" + Directory.GetCurrentDirectory().Replace(@"\", "/") + @"/Images/img32_32/" + imageName));
            category.insert("properties", ContextFactory.buildIterable());
            category.insert("devices", ContextFactory.buildIterable());

            currentPropertyHolders.Push(category);
        }

        public void EndSection()
        {
            // has_properties is decided here, once all children are known, and only when the
            // properties entry is found as an iterable. The section joins Sections afterwards, so
            // a section that is never ended is not rendered.
            ContextBase category = currentPropertyHolders.Pop();
            ContextIterable properties = ContextIterable.getIterable(category.find("properties"));
            if(properties != null)
            {
                bool hasProperties = properties.size() > 0;
                ContextBoolean hasPropertiesContext = ContextFactory.buildBoolean(hasProperties);
                category.insert("has_properties", hasPropertiesContext);
            }

            Sections.add(category);
        }

        /// <summary>
        /// Adds a device dictionary to the devices list of the container on top, which must be a
        /// section or another device. It pushes the device so its own devices and properties nest
        /// under it.
        /// </summary>
        public void HandleDevice(string title, Device device)
        {
            // Restarts shading for this device's properties.
            colorAlt = 0;
            ContextIterable devices = ContextIterable.getIterable(currentPropertyHolders.Peek().find("devices"));
            
            ContextBase currentDevice = ContextFactory.buildDictionary();
            // The title is stored already escaped.
            currentDevice.insert("title", ContextFactory.buildString(SecurityElement.Escape(title)));
            currentDevice.insert("devices", ContextFactory.buildIterable());
            currentDevice.insert("properties", ContextFactory.buildIterable());

            devices.add(currentDevice);
            currentPropertyHolders.Push(currentDevice);
        }

        public void EndDevice()
        {
            // Only pops the device; unlike EndSection and EndProperty, it sets no has_properties
            // flag.
            currentPropertyHolders.Pop(); 
        }

        public void HandleProperty(string key, string title, string value, string guid, bool isDetailedInfo)
        {
            // The value is escaped with SecurityElement.Escape before it is stored.
            AddProperty(title, SecurityElement.Escape(value));
        }

        public void HandleProperty(string key, string title, Table value, string guid, bool isDetailedInfo)
        {
            // The table's HTML is inserted without escaping, so it renders as markup.
            AddProperty(title, value.toHTML());
        }

        /// <summary>
        /// Appends a property dictionary to the properties list of the container on top and pushes
        /// it, so properties handled before EndProperty become its children.
        /// </summary>
        private void AddProperty(string title, string value)
        {
            ContextIterable properties = ContextIterable.getIterable(currentPropertyHolders.Peek().find("properties"));

            ContextDictionary property = ContextFactory.buildDictionary();
            {
                // has_key is false for a null or empty title.
                bool titleExists = string.IsNullOrEmpty(title) == false;
                property.insert("has_key", ContextFactory.buildBoolean(titleExists));
                property.insert("key", ContextFactory.buildString(title));
                property.insert("value", ContextFactory.buildString(value));
                property.insert("properties", ContextFactory.buildIterable());
                // Shading for this row is taken before the flip: the first property gets "0", the
                // second "1" and the third "0".
                property.insert("colorAlt", ContextFactory.buildString(colorAlt.ToString()));
            }

            properties.add(property);

            currentPropertyHolders.Push(property);
            colorAlt = (colorAlt + 1) %2;
        }

        public void EndProperty()
        {
            // Pops the property opened by AddProperty and records whether it gained child
            // properties.
            ContextBase property = currentPropertyHolders.Pop();
            ContextIterable properties = ContextIterable.getIterable(property.find("properties"));
            if(properties != null)
            {
                bool hasProperties = properties.size() > 0;
                ContextBoolean hasPropertiesContext = ContextFactory.buildBoolean(hasProperties);
                property.insert("has_properties", hasPropertiesContext);
            }
        }

        /// <summary>
        /// Tools add nothing to the context tree.
        /// </summary>
        public void HandleTool(string title, string description, string trackingId, IAction action)
        {
        }

        public bool CanHandleNonUISection { get { return true; } }

        #endregion

        #region ITestResultPageHandler implementations

        /// <summary>
        /// Results containers hold their scripts in a list named devices and have no properties
        /// list.
        /// </summary>
        public void HandleResults(string title, string imageName, string trackName)
        {
            colorAlt = 0;

            ContextBase testResult = ContextFactory.buildDictionary();
            testResult.insert("title", ContextFactory.buildString(title));
            testResult.insert("is_sysinfo", ContextFactory.buildBoolean(false));
            testResult.insert("is_results", ContextFactory.buildBoolean(true));
            testResult.insert("is_history", ContextFactory.buildBoolean(false));
            testResult.insert("imageURI", ContextFactory.buildString(@"file:///" + Directory.GetCurrentDirectory().Replace(@"\", "/") + @"/Images/img32_32/" + imageName));
            testResult.insert("devices", ContextFactory.buildIterable());

            currentPropertyHolders.Push(testResult);
        }

        public void EndResults()
        {
            // Adds the results container to Sections once its scripts are collected.
            ContextBase category = currentPropertyHolders.Pop();
            Sections.add(category);
        }

        /// <summary>
        /// Adds a script dictionary to the devices list of the results container on top and pushes
        /// it, so HandleTestRun calls attach to its tests list until EndScript.
        /// </summary>
        public void HandleScript(System.DateTime time, string title, TestResult result)
        {
            // Each script's test runs start their shading at "0".
            colorAlt = 0;
            ContextDictionary script = ContextFactory.buildDictionary();
            {
                script.insert("title", ContextFactory.buildString(SecurityElement.Escape(title)));
                script.insert("time", ContextFactory.buildString(SecurityElement.Escape(time.ToString(@"g"))));
                script.insert("result", ContextFactory.buildString(SecurityElement.Escape(TestResultUtility.GetTestResultString(result))));
                script.insert("tests", ContextFactory.buildIterable());
            }
            ContextIterable devices = ContextIterable.getIterable(currentPropertyHolders.Peek().find("devices"));
            devices.add(script);

            currentPropertyHolders.Push(script);
        }

        public void EndScript()
        {
            // Pops the script, so the results container is on top again.
            ContextBase script = currentPropertyHolders.Pop();
        }

        /// <summary>
        /// Appends one test run to the tests list of the script on top. It does not push, so the
        /// stack stays balanced without an End call.
        /// </summary>
        public void HandleTestRun(string title, TestResult result, string erroCode)
        {
            ContextIterable scriptTestRuns = ContextIterable.getIterable(currentPropertyHolders.Peek().find("tests"));
            ContextDictionary testRun = ContextFactory.buildDictionary();
            {
                testRun.insert("name", ContextFactory.buildString(SecurityElement.Escape(title)));
                testRun.insert("result", ContextFactory.buildString(SecurityElement.Escape(TestResultUtility.GetTestResultString(result))));
                testRun.insert("errorCode", ContextFactory.buildString(SecurityElement.Escape(erroCode)));
                testRun.insert("colorAlt", ContextFactory.buildString(colorAlt.ToString()));
            }
            scriptTestRuns.add(testRun);

            colorAlt = (colorAlt + 1) % 2;
        }

        public void EndTestRun()
        {
        }

        #endregion

        #region ISystemEventsPageHanlder
        /// <summary>
        /// History containers keep their events in an events list, which HandleSystemEvent appends
        /// to.
        /// </summary>
        public void HandleHistory(string title, string imageName, string trackName)
        {
            colorAlt = 0;

            ContextBase eventss = ContextFactory.buildDictionary();
            eventss.insert("title", ContextFactory.buildString(title));
            eventss.insert("is_sysinfo", ContextFactory.buildBoolean(false));
            eventss.insert("is_results", ContextFactory.buildBoolean(false));
            eventss.insert("is_history", ContextFactory.buildBoolean(true));
            eventss.insert("imageURI", ContextFactory.buildString(@"file:///" + Directory.GetCurrentDirectory().Replace(@"\", "/") + @"/Images/img32_32/" + imageName));
            eventss.insert("events", ContextFactory.buildIterable());

            currentPropertyHolders.Push(eventss);
        }

        public void EndHistory()
        {
            // Adds the history container to Sections once all its events are in.
            ContextBase category = currentPropertyHolders.Pop();
            Sections.add(category);
        }

        /// <summary>
        /// Appends one escaped event to the events list of the history on top, without pushing.
        /// </summary>
        public void HandleSystemEvent(System.DateTime time, string type, string message)
        {
            colorAlt = 0;
            ContextIterable events = ContextIterable.getIterable(currentPropertyHolders.Peek().find("events"));
            
            ContextDictionary eve = ContextFactory.buildDictionary();
            eve.insert("type", ContextFactory.buildString(SecurityElement.Escape(type)));
            eve.insert("time", ContextFactory.buildString(SecurityElement.Escape(time.ToString(@"g"))));
            eve.insert("message", ContextFactory.buildString(SecurityElement.Escape(message)));
            eve.insert("colorAlt", ContextFactory.buildString(colorAlt.ToString()));
            events.add(eve);

            colorAlt = (colorAlt + 1)%2;
        }

        public void EndSystemEvent()
        {
        }
        #endregion
    }
}
