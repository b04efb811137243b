/*
 * Shows the messages of the shared HomePageMessageCollection, either as a coverflow of rendered
 * slides for the selected category or, for the messages category, as a summary panel. Renderer
 * lists are built lazily per category when first needed. Each renderer captures its image and
 * reports through ImageCaptured, which adds the slide to the coverflow; once the count of captured
 * images reaches the expected slide count, a starting slide is selected. Collection events are
 * marshalled through MainController.Instance.Invoke or this.Invoke, update the new-message
 * counters, and may insert a renderer into a category that is already built. Critical messages
 * open alert panels that disable the page until the last one closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using meldanix.controllers;
using meldanix.helpers.externalinterfaces;
using meldanix.interfaces;
using meldanix.models.messages;
using meldanix.models.properties;
using meldanix.models.scriptlet.controller;
using meldanix.views.custom.controls.webbrowser;

namespace meldanix.views.pages.home.lttlite
{
    public partial class JaldalixLiteHomePage : UserControl, ICachedPage
    {
        /// <summary>
        /// A new factory is returned on every call.
        /// </summary>
        public static IPageFactory getPageFactory() { return new JaldalixLiteHomePageFactory(); }

        /// <summary>
        /// Guards numAlerts, the count of open alert panels; each panel's Close handler decrements
        /// it under this lock.
        /// </summary>
        private readonly Object alertLocker = new Object();

        /// <summary>
        /// A null value means the category's list has not been built yet, and GetRenderers fills it
        /// on first use; keys are only the categories registered in the constructor.
        /// </summary>
        private Dictionary<String, List<HomePageMessageRenderer>> renderers;
        private HomePageMessageCollection messages;
        private HomePageWelcomePanel welcomePanel;
        /// <summary>
        /// currentNumberOfSlides is how many captures the selected category expects, and
        /// numberOfRenderedSlides counts ImageCaptured callbacks since the last selection change;
        /// when the two become equal, imageCaptured selects a slide.
        /// </summary>
        private int currentNumberOfSlides = 0;
        private int numberOfRenderedSlides = 0;
        private int numAlerts = 0;
        /// <summary>
        /// Slide index to select once all images are captured; -1 means select the middle slide
        /// instead.
        /// </summary>
        private int firstRunIndex = -1;

        private class HomePageConstants
        {
            /// <summary>
            /// Falls back to 277 when the setting is zero or negative, and the width falls back to
            /// 453 the same way.
            /// </summary>
            private static int GetElementHeight()
            {
                int value = AppSetting.HOMEPAGE_ELEMENT_HEIGHT.IntValue;
                return value <= 0 ? 277 : value;
            }
            
            private static int GetElementWidth()
            {
                int value = AppSetting.HOMEPAGE_ELEMENT_WIDTH.IntValue;
                return value <= 0 ? 453 : value;
            }

            /// <summary>
            /// Evaluated once, when HomePageConstants is first used, so later changes to the
            /// settings are not seen.
            /// </summary>
            public static int ElementHeight = GetElementHeight();
            public static int ElementWidth = GetElementWidth();
        }
        
        public JaldalixLiteHomePage()
        {
            InitializeComponent();

            renderers = new Dictionary<String, List<HomePageMessageRenderer>>();
            messages = HomePageMessageCollection.Instance;
            messages.NewMessageAvailable += newMessageAvailable;
            messages.NewScriptletMessageAvailable += newScriptletMessageAvailable;
            messages.NewCriticalMessageAvailable += newCriticalMessageAvailable;

            List<HomePageCategory> cats = messages.GetCategories();
            categoryBar.SetCategories(cats);
            foreach (HomePageCategory cat in cats)
            {
                // Registers a null placeholder so the category is known but its renderers are not
                // built yet; a duplicate category id would make Add throw.
                renderers.Add(cat.CategoryId, null);
            }
            categoryBar.SelectionChanged += categoryBar_SelectionChanged;
            categoryBar.LeftArrowClicked += (a, b) => ArrowClicked(true);
            categoryBar.RightArrowClicked += (a, b) => ArrowClicked(false);

            // The welcome panel uses the slide size because GetRenderers renders it as a slide in
            // the value category.
            welcomePanel = new HomePageWelcomePanel(JaldalixLiteHomePage.HomePageConstants.ElementWidth,
                                                    JaldalixLiteHomePage.HomePageConstants.ElementHeight);

            bool indexValid = false;

            // With USE_TONOPAH only the summary panel handlers are wired and the first-run lookup
            // is skipped; otherwise, on a first run, the configured slide is looked up.
            if (AppSetting.USE_TONOPAH)
            {
                summaryPanel.DismissMessage += new SummarizableMessageEventHandler(summaryPanel_DismissMessage);
                summaryPanel.ShowDismissedMessages += summaryPanel_ShowDismissedMessages;
            }
            else if (FirstRun.IsFirstRunOrNewInstall())
            {
                // The out parameter writes firstRunIndex directly, and imageCaptured later uses it
                // as the slide to select after rendering.
                HomePageMessage message = messages.GetMessage(AppSetting.FIRST_RUN_COVERFLOW_SLIDE.StringValue, out firstRunIndex, true);
                if (message != null)
                {
                    // we found our slide, now navigate to the page
                    indexValid = true;
                    categoryBar.SelectCategory(message.CategoryId);
                }
            }

            // Falls back to the value category when no first-run slide was found.
            if (!indexValid)
                categoryBar.SelectCategory(HomePageMessage.ValueCategoryId);

            // Welcome panel links switch the page to a category by its id.
            WelcomePanelLink.RegisterForTabNavigation((categoryId) => { categoryBar.SelectCategory(categoryId); });
        }

        /// <summary>
        /// left is true for the left arrow.
        /// </summary>
        private void ArrowClicked(bool left)
        {
            coverFlow.SelectAdjacentSlide(left);
        }

        /// <summary>
        /// For an unread message, the counters are decremented the same way newMessageViewed does;
        /// the message is then removed from the collection and its renderer from the category list.
        /// </summary>
        private void summaryPanel_DismissMessage(object sender, SummarizableMessageEventArgs e)
        {
            HomePageMessage message = e.Message as HomePageMessage;
            if (e.Message.IsNew)
            {
                categoryBar.DecrementNewMessages(HomePageMessage.MessagesCategoryId);
                if (message != null && !message.IsCritical)
                {
                    welcomePanel.DecrementNewMessages();
                    if (message.CategoryId != HomePageMessage.ValueCategoryId)
                        categoryBar.DecrementNewMessages(message.CategoryId);
                }
            }

            messages.Remove(e.Message);

            if (message != null)
            {
                String categoryId = message.CategoryId;
                if (renderers.ContainsKey(categoryId))
                {
                    // The local list shadows the field; GetRenderers may build the category's list
                    // at this point.
                    List<HomePageMessageRenderer> renderers = GetRenderers(categoryId);
                    for (int i = 0; i < renderers.Count; i++)
                    {
                        // Slide indexes match renderer indexes only for the category on display,
                        // so the coverflow slide is removed only when that category is selected.
                        if (renderers[i].MessageName == e.Message.Name)
                        {
                            renderers.RemoveAt(i);
                            if (categoryBar.SelectedCategoryId == categoryId)
                            {
                                coverFlow.RemoveAt(i);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The sender is the message itself. A non-critical message has its renderer index stored
        /// in firstRunIndex, so selecting its category leads imageCaptured to land on that slide;
        /// if no renderer matches, firstRunIndex stays -1 and the middle slide is chosen.
        /// </summary>
        private void navigateToMessage(object sender, EventArgs e)
        {
            HomePageMessage message = sender as HomePageMessage;
            if (message.IsCritical)
            {
                ShowCriticalPanel(message);
            }
            else
            {
                if (renderers.ContainsKey(message.CategoryId))
                {
                    List<HomePageMessageRenderer> renderers = GetRenderers(message.CategoryId);
                    firstRunIndex = -1;

                    for (int i = 0; i < renderers.Count; i++)
                    {
                        if (renderers[i].MessageName == message.Name)
                        {
                            firstRunIndex = i;
                            categoryBar.SelectCategory(message.CategoryId);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens an alert panel over the selected slide and disables the page's controls while it
        /// is open.
        /// </summary>
        private void ShowCriticalPanel(HomePageMessage message)
        {
            HomePageMessage.ExecuteNewCriticalPanelNotifications();

            HomePageAlertPanel alertPanel = new HomePageAlertPanel(message);
            this.Controls.Add(alertPanel);

            // An empty point means there is no selected slide, so the panel is centred
            // horizontally on the page and vertically within the coverflow; for example, a
            // 300-wide panel on the 703-wide page gets x = 201.
            Point alertLocation = coverFlow.GetSelectedSlideLocation();
            if (alertLocation.IsEmpty)
                alertLocation = new Point((Width - alertPanel.Width)/2, coverFlow.Top + (coverFlow.Height - alertPanel.Height)/2);
            else
                alertLocation = PointToClient(alertLocation);

            alertPanel.Location = alertLocation;
            alertPanel.Anchor = AnchorStyles.None;
            alertPanel.BringToFront();
            EnableControls(false);

            // The count is raised before Close is hooked; each close lowers it, and only the close
            // that brings it to zero re-enables controls and runs the removal notifications.
            lock(alertLocker)
            {
                numAlerts++;
            }

            alertPanel.Close += (a, b) =>
                                    {
                                        this.Controls.Remove(alertPanel);
                                        lock (alertLocker)
                                        {
                                            if (--numAlerts <= 0)
                                            {
                                                EnableControls(true);
                                                HomePageMessage.ExecuteRemoveCriticalPanelNotifications();
                                            }
                                        }
                                    };


            // Returns the page to the value category after opening the alert.
            categoryBar.SelectCategory(HomePageMessage.ValueCategoryId);
        }

        private void summaryPanel_ShowDismissedMessages(object sender, EventArgs e)
        {
            messages.ReloadDownloadedContent();
        }

        /// <summary>
        /// Navigation is hooked before the marshalled block runs. The alert is shown unless the
        /// message's group is set to remind later, and the message is added to the summary panel in
        /// every case.
        /// </summary>
        private void newCriticalMessageAvailable(object sender, HomePageMessageEventArgs e)
        {
            e.Message.NavigateToMessage += navigateToMessage;

            MainController.Instance.Invoke(new ExecuteOperationDelegate(() =>
            {
                if (e.Message.IsNew)
                {
                    categoryBar.IncrementNewMessages(HomePageMessage.MessagesCategoryId);
                    e.Message.NewMessageViewed += newMessageViewed;
                }

                if(!DismissFlag.IsRemindMeLater(e.Message.Group))
                {
                    ShowCriticalPanel(e.Message);
                }

                summaryPanel.AddNewMessage(e.Message);
            }));
        }

        /// <summary>
        /// Used to block interaction with the page while alert panels are open.
        /// </summary>
        private void EnableControls(bool enable)
        {
            coverFlow.Enabled = enable;
            summaryPanel.Enabled = enable;
            categoryBar.Enabled = enable;
        }

        /// <summary>
        /// The messages counter is always decremented; the welcome panel and the message's own
        /// category are decremented only for non-critical messages, and the value category is never
        /// counted on its own, matching the increments in newMessageAvailable.
        /// </summary>
        private void newMessageViewed(object sender, EventArgs e)
        {
            HomePageMessage message = sender as HomePageMessage;
            categoryBar.DecrementNewMessages(HomePageMessage.MessagesCategoryId);
            if (message != null && !message.IsCritical)
            {
                welcomePanel.DecrementNewMessages();
                if (message.CategoryId != HomePageMessage.ValueCategoryId)
                    categoryBar.DecrementNewMessages(message.CategoryId);
            }
        }

        /// <summary>
        /// Scriptlet messages go only to the summary panel and the messages counter, never to a
        /// coverflow.
        /// </summary>
        private void newScriptletMessageAvailable(object sender, EventArgs e)
        {
            this.Invoke(new meldanix.controllers.Action(() =>
            {
                ISummarizableMessage message = sender as ISummarizableMessage;
                if (message != null)
                {
                    if (message.IsNew)
                    {
                        categoryBar.IncrementNewMessages(HomePageMessage.MessagesCategoryId);
                        message.NewMessageViewed += newMessageViewed;
                    }

                    summaryPanel.AddNewMessage(message);
                }
            }));
        }

        /// <summary>
        /// The message's category must be one registered in the constructor; otherwise the
        /// renderers indexer throws.
        /// </summary>
        private void newMessageAvailable(object sender, HomePageMessageEventArgs e)
        {
            e.Message.NavigateToMessage += navigateToMessage;

            MainController.Instance.Invoke(new ExecuteOperationDelegate(() =>
            {
                String categoryId = e.Message.CategoryId;
                summaryPanel.AddNewMessage(e.Message);
                if (e.Message.IsNew)
                {
                    welcomePanel.ShowNewMessages(true);
                    categoryBar.IncrementNewMessages(HomePageMessage.MessagesCategoryId);
                    welcomePanel.IncrementNewMessages();
                    if (e.Message.CategoryId != HomePageMessage.ValueCategoryId)
                        categoryBar.IncrementNewMessages(e.Message.CategoryId);
                    e.Message.NewMessageViewed += newMessageViewed;
                }

                // A category whose list is not built yet is skipped here, because GetRenderers
                // later reads the message from the collection.
                if (renderers[categoryId] != null && e.Message.Content != null)
                {
                    int count = renderers[categoryId].Count;
                    // Even counts add one and odd counts add none: 4 renderers give index 2 + 1 =
                    // 3, and 5 give 2 + 0 = 2.
                    int halfCount = (int)(count / 2);
                    int oddCount = (count % 2) == 0 ? 1 : 0;
                    int insertIndex = halfCount + oddCount;


                    // For the category on display, insert is true, so the captured image is
                    // inserted into the coverflow instead of filling a pre-sized slot.
                    HomePageMessageRenderer renderer = CreateRenderer(e.Message, categoryBar.SelectedCategoryId == categoryId );

                    if (insertIndex >= 0 && insertIndex <= count )
                    {
                        renderers[categoryId].Insert(insertIndex, renderer);
                        if (categoryBar.SelectedCategoryId == categoryId)
                        {
                            // Raising the expected total lets the new capture make the counters
                            // equal again, so a starting slide is selected again.
                            currentNumberOfSlides++;
                            renderer.RenderImage();
                        }
                    }
                }
            }));
        }

        /// <summary>
        /// An unknown id yields an empty list that is not stored. Otherwise the list is built once
        /// from the category's messages that have content to display.
        /// </summary>
        private List<HomePageMessageRenderer> GetRenderers(String categoryId)
        {
            if (!renderers.ContainsKey(categoryId))
                return new List<HomePageMessageRenderer>();

            if (renderers[categoryId] == null)
            {
                renderers[categoryId] = new List<HomePageMessageRenderer>();
                foreach (HomePageMessage message in messages.GetCategory(categoryId).Messages)
                {
                    HomePageMessageContent content = message.Content;
                    if (content != null && content.ShouldBeDisplayed)
                        renderers[categoryId].Add(CreateRenderer(message, false));
                }
                if (categoryId == HomePageMessage.ValueCategoryId)
                {
                    HomePageMessageRenderer welcomePanelRenderer = new HomePageMessageRenderer(welcomePanel,
                                                                                               HomePageConstants.ElementWidth,
                                                                                               HomePageConstants.ElementHeight);
                    // The welcome renderer always inserts its slide into the coverflow.
                    welcomePanelRenderer.ImageCaptured += (a, b) => imageCaptured(welcomePanelRenderer, true);
                    int count = renderers[categoryId].Count;
                    // Odd counts add one: 4 message renderers put the welcome panel at index 2,
                    // and 5 put it at 2 + 1 = 3.
                    renderers[categoryId].Insert(count / 2 + (count % 2 == 1 ? 1 : 0),
                                                 welcomePanelRenderer);
                }
            }

            return renderers[categoryId];
        }

        private HomePageMessageRenderer CreateRenderer(HomePageMessage message, bool insert)
        {
            HomePageMessageRenderer r = new HomePageMessageRenderer(message, HomePageConstants.ElementWidth, HomePageConstants.ElementHeight);
            r.ImageCaptured += (a, b) => imageCaptured(r, insert);
            return r;
        }

        /// <summary>
        /// Looks up the renderer in the selected category's list. A capture that finishes after the
        /// category changes is not found there and adds no slide, but it still counts toward
        /// numberOfRenderedSlides.
        /// </summary>
        private void imageCaptured(HomePageMessageRenderer renderer, bool insert)
        {
            if (renderer != null)
            {
                List<HomePageMessageRenderer> currentRenderers = renderers[categoryBar.SelectedCategoryId];
                int rendererIndex = currentRenderers != null ? currentRenderers.IndexOf(renderer) : -1;
                if (rendererIndex >= 0)
                {
                    if (insert)
                        coverFlow.InsertSlide(renderer, rendererIndex);
                    else
                        coverFlow.AddSlide(renderer, rendererIndex);
                }
            }

            // With 5 slides and firstRunIndex at -1, slide 5 / 2 = 2 is selected; a stored index
            // is used once and then reset.
            if (++numberOfRenderedSlides == currentNumberOfSlides)
            {
                if (firstRunIndex >= 0)
                {
                    coverFlow.SelectSlide(firstRunIndex);
                    firstRunIndex = -1;
                }
                else
                    coverFlow.SelectSlide(currentNumberOfSlides / 2);
            }
        }

        /// <summary>
        /// Clears the coverflow first so slides from the previous category do not remain.
        /// </summary>
        private void categoryBar_SelectionChanged(object sender, EventArgs e)
        {
            coverFlow.Clear();
            if (categoryBar.SelectedCategoryId == HomePageMessage.MessagesCategoryId)
            {
                coverFlow.Visible = false;
                summaryPanel.Visible = true;
                categoryBar.ArrowsVisible = false;
            }
            else
            {
                categoryBar.ArrowsVisible = true;

                coverFlow.Visible = true;
                summaryPanel.Visible = false;
                List<HomePageMessageRenderer> rends = GetRenderers(categoryBar.SelectedCategoryId);
                currentNumberOfSlides = rends.Count;
                // In the value category the coverflow is sized one below the renderer count, since
                // the welcome renderer inserts its slide rather than filling a slot.
                coverFlow.SetNumberOfSlides(categoryBar.SelectedCategoryId == HomePageMessage.ValueCategoryId ? rends.Count - 1 : rends.Count);
                // Reset before rendering starts, so every capture for the new selection counts
                // from zero.
                numberOfRenderedSlides = 0;
                foreach (HomePageMessageRenderer rend in rends)
                {
                    rend.RenderImage();
                }
            }
        }

        /// <summary>
        /// Hiding and showing the page do nothing; the page keeps its state.
        /// </summary>
        public void HidePage()
        {

        }

        public void ShowPage()
        {

        }
    }
}
