/*
 * Holds the displayable parts of a message (title, body, background, banner and buttons), built
 * either from an XML Content element or from a scriptlet, and raises ContentReady when they are
 * complete. From XML, readiness is signalled synchronously at the end of Initialize. From a
 * scriptlet with a background image URL, readiness waits for an asynchronous request, which
 * signals on success and on failure. Buttons can resolve their executable through a registry
 * value, and ShouldBeDisplayed hides the content when any button points only at missing local
 * files.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Text.RegularExpressions;
using meldanix.models.scriptlet;
using meldanix.models.scriptlet.actions;
using System.Net;

namespace meldanix.models.messages
{
    public class HomePageMessageContent
    {
        public string Culture { get; private set; }
        public string Background { get; private set; }
        public string TempBackgroundImage { get; private set; }
        public string BannerImage { get; private set; }
        public string Title { get; private set; }
        public string Body { get; private set; }
        public List<HomePageMessageButton> Buttons { get; private set; }
        public object BackgroundImageObject;
        public event EventHandler ContentReady;

        public HomePageMessageContent()
        {
            Buttons = new List<HomePageMessageButton>();
        }

        public void Initialize(XmlNode node)
        {
            // The attribute name is compared case-insensitively; when no culture attribute is
            // present, Culture stays null.
            foreach( XmlAttribute attribute in node.Attributes )
            {
                if( attribute.Name.ToLower() == "culture" )
                    Culture = attribute.Value;
            }

            // Nothing in the XML path sets this to true, so ContentReady is always raised before
            // this method returns.
            bool waitingForContent = false;

            foreach( XmlNode child in node.ChildNodes )
            {
                switch( child.Name.ToLower() )
                {
                    case "bannerimg":
                        BannerImage = child.InnerText;
                        break;

                    case "background":
                        Background = child.InnerText;
                        break;                                       

                    case "title":
                        // InnerXml keeps any markup inside the title, not just its text.
                        Title = child.InnerXml;
                        break;

                    case "body":

                        // Do not allow the body element to be added more than once
                        if (string.IsNullOrEmpty(this.Body) == true)
                            Body = child.InnerXml;

                        break;

                    case "button":
                        // Each button element adds one button in document order, with no limit on
                        // how many.
                        Buttons.Add(new HomePageMessageButton(child));
                        break;
                }
            }

            if (waitingForContent == false)
                OnContentReady();
        }


        public void Initialize(Scriptlet scriptlet)
        {
            bool waitingForContent = false;

            Body = StripScript(scriptlet.BodyHtml(DisplayStyle.Information));
            Title = scriptlet.Value("title");

            string buttonText = scriptlet.Value("button-text");

            if (string.IsNullOrEmpty(buttonText) == false)
            {
                HomePageMessageButton pageButton = new HomePageMessageButton();
                pageButton.Text = buttonText;
                // Encoded ampersands in the URL are turned back into "&" before the path is
                // resolved.
                pageButton.TargetText = scriptlet.Value("destination-url").Replace("&amp;", "&");
                pageButton.setExecutablePath();
                Buttons.Add(pageButton);
            }

            string backgroundImageUrl = scriptlet.Value("background-image-url");

            if (string.IsNullOrEmpty(backgroundImageUrl) == false)
            {
                // The variable is declared first so the success callback can read the request's
                // cache location once the download finishes.
                AjaxRequest request = null;

                request = new AjaxRequest(backgroundImageUrl,
                                            (string message, HttpStatusCode statusCode) =>
                                                {
                                                    TempBackgroundImage = request.ResponseCacheLocation;
                                                    OnContentReady();
                                                },
                                            (string message, HttpStatusCode statusCode ) =>
                                                {
                                                    OnContentReady();
                                                },
                                            true);

                request.Run();
                waitingForContent = true;
            }

            if (waitingForContent == false)
                OnContentReady();
        }

        /// <summary>
        /// Removes each script block, spanning lines and in any letter case, and then trims.
        /// Example: " &lt;p&gt;Hi&lt;/p&gt;&lt;script&gt;x()&lt;/script&gt; " becomes
        /// "&lt;p&gt;Hi&lt;/p&gt;", so a body of only scripts and whitespace becomes empty.
        /// </summary>
        public static string StripScript(string s)
        {
            Regex r = new Regex(@"\<script.+?\</script\>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            s = r.Replace(s, "");
            return s.Trim();
        }

        private void OnContentReady()
        {
            if (ContentReady != null)
                ContentReady(this, new EventArgs());
        }

        /// <summary>
        /// Returns false as soon as one button's targets are all missing locally; content with no
        /// buttons is always displayed.
        /// </summary>
        public bool ShouldBeDisplayed
        {
            get
            {
                foreach (var button in Buttons)
                {
                    if (button.LocalTargetNotAvailable)                        
                        return false;                   
                }

                return true;
            }

        }
    }


    /// <summary>
    /// One message button, with its label, a target, and an optional registry location that holds
    /// the target's base folder.
    /// </summary>
    public class HomePageMessageButton
    {
        public string Text;
        public string TargetText;
        public string RegKey { get; private set; }
        public string RegValue { get; private set; }
        public string ExecutablePath { get; private set; }
        public string SecondaryPath { get; private set; }

        public HomePageMessageButton(System.Xml.XmlNode node)
        {
            Text = node.InnerText;
            SecondaryPath = "";

            foreach( XmlAttribute attrib in node.Attributes )
            {
                switch( attrib.Name.ToLower() )
                {
                    case "target":
                        TargetText = attrib.Value;
                        break;

                    case "regkey":
                        RegKey = attrib.Value;
                        break;

                    case "regvalue":
                        RegValue = attrib.Value;
                        break;

                    case "secondarytarget":
                        SecondaryPath = attrib.Value;
                        break;
                }
            }

            setExecutablePath();
        }

        public HomePageMessageButton()
        {
        }

        /// <summary>
        /// With RegKey set, RegValue names the value to read, and an empty name reads the key's
        /// default value. Example: a registry path "C:\App" and target "run.exe" give
        /// "C:\App\run.exe". A missing or empty registry value leaves the raw target.
        /// </summary>
        public void setExecutablePath()
        {
            if (string.IsNullOrEmpty(RegKey) == false)
            {
                if (RegValue == null)
                    RegValue = "";

                string regPath = Microsoft.Win32.Registry.GetValue(RegKey, RegValue, null) as String;

                if (String.IsNullOrEmpty(regPath) == false)
                {
                    if (regPath.EndsWith("\\") == false)
                        regPath += "\\";

                    ExecutablePath = regPath + TargetText;
                    return;
                }
            }

            ExecutablePath = TargetText;
        }

        /// <summary>
        /// True only when the primary path is local and missing, and the secondary is either absent
        /// or also local and missing.
        /// </summary>
        public bool LocalTargetNotAvailable
        {            
            get
            {             
                if (IsLocalAndNotExists(this.ExecutablePath) && (String.IsNullOrEmpty(this.SecondaryPath) || IsLocalAndNotExists(this.SecondaryPath)))                
                    return true;                     
                return false;
            }
        }

        private bool IsLocalAndNotExists(string path)
        {
            if (String.IsNullOrEmpty(path) == false && IsLocal(path) && System.IO.File.Exists(path) == false)
            {
               return true;               
            }
            return false;
        }

        /// <summary>
        /// Web, proxy and application prefixes count as remote; a path that FileInfo rejects with
        /// ArgumentException is also treated as not local.
        /// </summary>
        private bool IsLocal(string path)
        {            
            path = path.ToLower();            

            if (path.StartsWith("http")
                || path.StartsWith("www.")
                || path.StartsWith("proxy://")
                || path.StartsWith("application://"))                    
                return false;
          
            try
            {
                System.IO.FileInfo testPath = new System.IO.FileInfo(path);
                return true;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }
    }
}
