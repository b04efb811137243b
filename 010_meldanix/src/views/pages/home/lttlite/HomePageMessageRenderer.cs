/*
 * Builds a home-page message as generated HTML in a WebBrowser (or uses a welcome panel's browser)
 * and keeps a PictureBox snapshot of it, so callers can show either the live browser or the still
 * image. RenderImage loads the HTML, and DocumentCompleted triggers CaptureImage, which fills
 * ImageControl and raises ImageCaptured. Script in the page calls back into the public methods
 * through window.external, which re-raise mouse and key events or launch a button's target. The
 * animation members move and resize ImageControl toward TargetRectangle. SetMainVisible starts a
 * one-shot timer that marks the message viewed, hides the corner curls and refreshes the snapshot.
 */
using System;
using System.IO;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Timers;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using meldanix.controllers;
using meldanix.helpers;
using meldanix.helpers.Utilities;
using meldanix.models.properties;
using meldanix.models.messages;
using meldanix.models.scriptlet.actions;
using meldanix.models.scriptlet.controller;
using meldanix.views.custom.controls;
using meldanix.views.custom.utilities;

namespace meldanix.views.pages.home.lttlite
{
    /// <summary>
    /// ComVisible lets the instance be assigned as ObjectForScripting, so page script can call
    /// Launch, OnKeyDown and the mouse methods through window.external.
    /// </summary>
    [ComVisible(true)]
    public class HomePageMessageRenderer
    {
        #region Data Members
        public Control InteractiveControl { get; private set; }
        public PictureBox ImageControl { get; private set; }
        private HomePageMessage message_;

        public event EventHandler ImageCaptured;
        public event MouseEventHandler MouseUp;
        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseMove;
        public event KeyEventHandler KeyDown;

        private AnimationUtility animation = null;
        /// <summary>
        /// Set by CaptureImage; once true, RenderImage re-raises ImageCaptured with the existing
        /// snapshot instead of reloading the page.
        /// </summary>
        private bool imageRendered = false;
        private string html;
        #endregion

        #region Constructor
        /// <summary>
        /// InteractiveControl must be created before GetHtml runs, because GetHtml sizes the
        /// background img from InteractiveControl's Width and Height. The browser is scaled by the
        /// DPI factor, but the PictureBox keeps the unscaled size and stretches the snapshot into
        /// it.
        /// </summary>
        public HomePageMessageRenderer(meldanix.models.messages.HomePageMessage message, int width, int height)
        {
            message_ = message;
            InteractiveControl = new WebBrowser
                                 {
                                     Width = (int)(width * UtilDPIFactor.getDPIFactor()),
                                     Height = (int)(height * UtilDPIFactor.getDPIFactor()),
                                     ScrollBarsEnabled = false,
                                     Visible = true,
                                     ObjectForScripting = this
                                 };
            ImageControl = new PictureBox { Width = width, Height = height, SizeMode = PictureBoxSizeMode.StretchImage, Visible = false };
            html = GetHtml(message_.Content, message_.IsNew);
            (InteractiveControl as WebBrowser).DocumentCompleted += (a, b) => { CaptureImage(true); }; 
        }

        /// <summary>
        /// Reuses the panel's own browser and loads the welcome template from a relative path, so
        /// it depends on the working directory. message_ stays null, so MessageName is empty and
        /// SetMainVisible starts no viewed timer. A panel visual update refreshes the snapshot
        /// without raising ImageCaptured.
        /// </summary>
        public HomePageMessageRenderer(HomePageWelcomePanel welcomePanel, int width, int height)
        {
            ImageControl = new PictureBox { Width = width, Height = height, SizeMode = PictureBoxSizeMode.StretchImage, Visible = false };
            html = File.ReadAllText(@"Resources\Templates\HomePageWelcomPanel.html");
            InteractiveControl = welcomePanel.WebBrowser;
            welcomePanel.WebBrowser.DocumentCompleted += (a, b) => { CaptureImage(true); };
            welcomePanel.UpdatedVisual += (a,b) => { CaptureImage(false); };
            welcomePanel.MouseDown += (a, b) => { OnMouseDown(); };
            welcomePanel.MouseMove += (a, b) => { OnMouseMove(); };
            welcomePanel.MouseUp += (a, b) => { OnMouseUp(); };
            welcomePanel.KeyDown += welcomePanel_KeyDown;
        }


        public string MessageName
        {
            get
            {
                if (message_ != null) return message_.Name;
                return "";
            }
        }
        #endregion

        #region Methods
        void welcomePanel_KeyDown(object sender, KeyEventArgs e)
        {
            if (KeyDown != null) KeyDown(sender, e);
        }

        /// <summary>
        /// The first call loads the HTML and leaves the capture to the DocumentCompleted handler. A
        /// control that is not a WebBrowser is captured straight away.
        /// </summary>
        public void RenderImage()
        {
            if (imageRendered)
            {
                OnImageCaptured();
                return;
            }

            if (InteractiveControl is WebBrowser)
                (InteractiveControl as WebBrowser).DocumentText = html;
            else
                CaptureImage(true);
        }

        private void OnImageCaptured()
        {
            if (ImageCaptured != null) ImageCaptured(this, new EventArgs());
        }

        /// <summary>
        /// Sets imageRendered before drawing, so every later RenderImage call reuses this image.
        /// Pass false to refresh the snapshot without raising ImageCaptured.
        /// </summary>
        private void CaptureImage(bool sendEvent)
        {
            imageRendered = true;
            if (InteractiveControl is WebBrowser)
                ImageControl.Image = GetImageFromWebBrowser(InteractiveControl as WebBrowser);
            else
            {
                Bitmap b = new Bitmap(InteractiveControl.Width, InteractiveControl.Height);
                InteractiveControl.DrawToBitmap(b, new Rectangle(0, 0, InteractiveControl.Width, InteractiveControl.Height));
                ImageControl.Image = b;
            }
            if (sendEvent)
                OnImageCaptured();
        }

        /// <summary>
        /// Asks the browser's ActiveX object, via IViewObject.Draw with DVASPECT_CONTENT, to paint
        /// its content onto the bitmap's device context, clipped to the browser's width and height.
        /// </summary>
        private Bitmap GetImageFromWebBrowser(WebBrowser webBrowser)
        {
            tagDVTARGETDEVICE tdAttribute = new tagDVTARGETDEVICE();
            COMRECT rcBounds = new COMRECT(0, 0, webBrowser.Width, webBrowser.Height);
            Bitmap b = new Bitmap(webBrowser.Width, webBrowser.Height);
            using (Graphics g = Graphics.FromImage(b))
            {
                IViewObject wbviewObject = webBrowser.ActiveXInstance as IViewObject;
                wbviewObject.Draw((int)System.Runtime.InteropServices.ComTypes.DVASPECT.DVASPECT_CONTENT, -1, new IntPtr(0), null, new IntPtr(0), g.GetHdc(), rcBounds, rcBounds, new IntPtr(0), (uint)0);
            }
            return b;
        }

        /// <summary>
        /// Called from button onclick script; it launches the targets and then records the click
        /// against this message's name.
        /// </summary>
        public void Launch(string executable, string secondaryExecutable)
        {
            HomePageMessage.Launch(executable, secondaryExecutable);
            ClickTracker.SendClickInfo(MessageName, executable);
        }

        /// <summary>
        /// Mouse events are raised with null args, so handlers cannot read coordinates or buttons.
        /// </summary>
        public void OnMouseUp() { if (MouseUp != null) MouseUp(this, null); }
        public void OnMouseMove() { if (MouseMove != null) MouseMove(this, null); }
        public void OnMouseDown() { if (MouseDown != null) MouseDown(this, null); }

        /// <summary>
        /// Called from page onkeydown script with the raw key code. Codes 37 and 39 become Left and
        /// Right KeyDown events. The return value is true only for code 13.
        /// </summary>
        public bool OnKeyDown(int keyNum)
        {
            if (KeyDown != null)
            {
                if (keyNum == 37) KeyDown(this, new KeyEventArgs(Keys.Left));
                else if (keyNum == 39) KeyDown(this, new KeyEventArgs(Keys.Right));
            }
            return keyNum == 13;
        }

        /// <summary>
        /// Builds a head with the stylesheet, a keydown script and the hideElement helper used
        /// later by timer_Elapsed. Then it adds a body with the background, banner, optional curls,
        /// title, body text and buttons. Every element gets the GetEvents handlers, so input
        /// anywhere in the page reaches this object.
        /// </summary>
        private string GetHtml(HomePageMessageContent content, bool isNew)
        {
            string imagePath = ImageManager.ImagesFolder + @"jaldalix\home\";
            string css = System.IO.Directory.GetCurrentDirectory() + @"\Resources\templates\homepage.css";
            string backgroundImage = "";
            string html = "<head><link rel=\"stylesheet\" type=\"text/css\" href=\"" + css + "\"/>";
            html += "<script language=javascript>document.onkeydown = function()"
                  + "{ if(window.event && window.event.keyCode == 116)"
                  + " window.event.keyCode = 505; if(window.event && window.event.keyCode == 505) return false; }"
                  + "\r\n hideElement = function(element) { var node = document.getElementById(element); if (node) { node.style.display = 'none'; } } </script>"
                  + "<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" /></head>";
            html += "<body scroll=\"no\" oncontextmenu=\"return false;\" onselectstart=\"return false;\"" + GetEvents();

            html += " style=\"cursor:default;";
            // set the background
            if (!string.IsNullOrEmpty(content.Background))
            {
                html += "background:";
                // The greedy pattern captures everything up to the last closing parenthesis as the
                // url group.
                Regex background = new Regex(@"url\((?<url>.+)\)");
                Match backgroundMatch = background.Match(content.Background);
                if (backgroundMatch.Success)
                {
                    // A repeating background stays in the CSS with its url rewritten under
                    // imagePath. For example, "#fff url(tile.png) repeat-x" becomes
                    // "background:#fff url(<imagePath>tile.png) repeat-x". Anything else, such as
                    // "url(bg.png) no-repeat", loses the url in the CSS and is drawn as a separate
                    // full-size img instead.
                    if (content.Background.Contains("repeat") && !content.Background.Contains("no-repeat"))
                    {
                        html += background.Replace(content.Background, "url(" + imagePath + backgroundMatch.Groups["url"].Value + ")");
                    }
                    else
                    {
                        backgroundImage = imagePath + backgroundMatch.Groups["url"].Value;
                        html += background.Replace(content.Background, "");
                    }
                }
                else html += content.Background;
            }
            else if (!string.IsNullOrEmpty(content.TempBackgroundImage))
            {
                backgroundImage = content.TempBackgroundImage;
            }
            html += "\">";
            // set the background image
            if (!string.IsNullOrEmpty(backgroundImage))
            {
                // z-index -1 with absolute positioning at 0,0 puts the image behind the content,
                // stretched to the browser's scaled size.
                html += "<img " + GetEvents() + " style=\"width:" + InteractiveControl.Width + "px;height:" + InteractiveControl.Height + "px;";
                html += "z-index:-1;position:absolute;left:0px;top:0px\" src=\"" + backgroundImage + "\"/>";
            }

            // set the banner
            if (!string.IsNullOrEmpty(content.BannerImage))
                html += "<img " + GetEvents() + " style=\"" + GetImageSizeText(imagePath + content.BannerImage) + "\" src=\"" + imagePath + content.BannerImage + "\"/>";

            // set the curls
            if (isNew)
            {
                // The curl images get ids, so timer_Elapsed can hide them through hideElement once
                // the message counts as viewed.
                html += "<img id=\"left-curl\" " + GetEvents() + " style=\"position:absolute;left:0px;top:0px\" src=\"" + imagePath + "curl_left.png\"/>";
                html += "<img id=\"right-curl\" " + GetEvents() + " style=\"position:absolute;right:0px;top:0px\" src=\"" + imagePath + "curl_right.png\"/>";
            }

            // set the title
            html += "<div " + GetEvents() + " id=\"title\""; 
            // When there is a background but no banner, the title is pushed down by 80 pixels
            // times the DPI factor; a factor of 1.25 gives 100px.
            if ((!string.IsNullOrEmpty(content.Background) || !string.IsNullOrEmpty(content.TempBackgroundImage)) && string.IsNullOrEmpty(content.BannerImage))
            {
                Int32 padding = Convert.ToInt32(80 * UtilDPIFactor.getDPIFactor());
                html += " style=\"padding-top:" + padding.ToString() + "px\"";
            }
            html += ">" + content.Title.Replace("&amp;", "&") + "</div>";

            // set the body text
            html += "<div " + GetEvents() + " id=\"body-text\">" + content.Body.Replace("&amp;", "&") + "</div>";

            // set the buttons
            if (content.Buttons.Count > 0)
            {
                html += "<div style=\"float:right\">";
                foreach (HomePageMessageButton button in content.Buttons)
                {
                    if (!string.IsNullOrEmpty(button.Text))
                    {
                        // The executable and secondary paths go into a single-quoted script call,
                        // so a quote inside either path ends the argument early.
                        html += "<button onclick=\"window.external.Launch('" + button.ExecutablePath + "', '" + button.SecondaryPath + "')\" " + GetEvents() + ">";
                        html += button.Text + "</button>";
                    }
                }
                html += "</div>";
                html += "<div style=\"clear:both\"/>";
            }
            html += "</body>";
            return html;
        }

        private string GetEvents()
        {
            string events = "";
            events += " onkeydown=\"window.external.OnKeyDown(window.event.keyCode); return false;\"";
            events += " onmouseup=\"window.external.OnMouseUp();\"";
            events += " onmousedown=\"window.external.OnMouseDown();\"";
            events += " onmousemove=\"window.external.OnMouseMove(); return false;\"";
            return events;
        }

        /// <summary>
        /// Returns an empty string at DPI factor 1 or when the file is missing, leaving the browser
        /// to use the natural size. At a factor of 1.5, a 200x50 image gives
        /// "width:300px;height:75px;".
        /// </summary>
        private string GetImageSizeText(string imageFile)
        {
            if (UtilDPIFactor.getDPIFactor() != 1)
            {
                try
                {
                    Image image = Image.FromFile(imageFile);
                    Int32 newWidth = Convert.ToInt32(image.Width * UtilDPIFactor.getDPIFactor());
                    Int32 newHeight = Convert.ToInt32(image.Height * UtilDPIFactor.getDPIFactor());
                    return "width:" + newWidth + "px;height:" + newHeight + "px;";
                }
                catch (FileNotFoundException) { }
            }
            return "";
        }
        #endregion

        #region Animation Methods
        public event AnimationUtility.AnimationFinishedEvent AnimationFinished;
        private Rectangle startRectangle;
        private Rectangle targetRectangle;

        public Rectangle TargetRectangle
        {
            get { return targetRectangle; }
            // Setting a target cancels any running animation and starts a new one from
            // ImageControl's current bounds. A mid-flight change therefore continues smoothly from
            // wherever the image has reached.
            set
            {
                if (animation != null)
                {
                    animation.Stop();
                    animation.Dispose();
                    animation = null;
                }
                startRectangle = new Rectangle(ImageControl.Location, ImageControl.Size);
                targetRectangle = value;
                animation = AnimationUtility.TimeBasedAnimationUtility(0, 1, 20, .25);
                animation.AnimationProgress += animation_AnimationProgress;
                animation.Start();
            }
        }

        public Rectangle Rectangle
        {
            get { return new Rectangle(ImageControl.Location, ImageControl.Size); }
            set
            {
                ImageControl.Location = value.Location;
                ImageControl.Size = value.Size;
            }
        }

        /// <summary>
        /// Interpolates every edge linearly between start and target. For example, at value 0.5,
        /// start X 0 and target X 100 give X 50. AnimationFinished is raised only when the progress
        /// value is exactly 1.0.
        /// </summary>
        private void animation_AnimationProgress(object sender, double value)
        {
            Rectangle = new Rectangle(
                                (int)(startRectangle.X * (1 - value) + targetRectangle.X * value),
                                (int)(startRectangle.Y * (1 - value) + targetRectangle.Y * value),
                                (int)(startRectangle.Width * (1 - value) + targetRectangle.Width * value),
                                (int)(startRectangle.Height * (1 - value) + targetRectangle.Height * value)
                            );
            if (value == 1.0 && AnimationFinished != null)
                AnimationFinished(this);
        }
        
        /// <summary>
        /// The interval is cached in a static for all instances. The setting is read once and
        /// multiplied by 1000 because Timer intervals are in milliseconds.
        /// </summary>
        private static int? timerInterval = null;
        private static int TimerInterval
        {
            get
            {
                if (!timerInterval.HasValue)
                    timerInterval = AppSetting.MESSAGE_VIEWED_INTERVAL.IntValue*1000;
                return timerInterval.Value;
            }
        }

        private System.Timers.Timer timer;

        /// <summary>
        /// Any earlier timer is cancelled first, so switching views repeatedly never leaves more
        /// than one pending viewed callback.
        /// </summary>
        public void SetMainVisible()
        {
            CancelTimer();
            if (message_ != null)
            {
                timer = new System.Timers.Timer(TimerInterval) { AutoReset = false };
                timer.Elapsed += timer_Elapsed;
                timer.Start();
            }
            InteractiveControl.Visible = true;
            ImageControl.Visible = false;
        }

        public void SetAltVisible()
        {
            CancelTimer();
            ImageControl.Visible = true;
            InteractiveControl.Visible = false;
        }

        /// <summary>
        /// The Elapsed event comes on a pool thread, because no SynchronizingObject is set. The
        /// work is therefore handed to MainController.Instance.Invoke before the browser document
        /// is touched. The snapshot is then recaptured without the curls and without raising
        /// ImageCaptured.
        /// </summary>
        void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (message_ == null) return;
            MainController.Instance.Invoke(() =>
            {
                message_.Viewed();
                if (InteractiveControl is WebBrowser)
                {
                    ((WebBrowser)InteractiveControl).Document.InvokeScript("hideElement", new object[] { "left-curl" });
                    ((WebBrowser)InteractiveControl).Document.InvokeScript("hideElement", new object[] { "right-curl" });
                    CaptureImage(false);
                }
            });
        }

        /// <summary>
        /// The handler is detached before disposal, so a cancelled timer cannot mark the message
        /// viewed.
        /// </summary>
        private void CancelTimer()
        {
            if (timer != null)
            {
                timer.Enabled = false;
                timer.Elapsed -= timer_Elapsed;
                timer.Dispose();
                timer = null;
            }
        }
        #endregion
    }
}
