/*
 * Builds an alert panel as a WPF Grid from add-on template data: a background image, today's date,
 * a localized title, the text of every block and a row of hyperlinks. The constructor lays out
 * everything at once. It calls GetFlowDocument for the text, which reuses
 * WPFPanelElement.GetDocumentViewParagraph for each paragraph, and GetButtons for the links. Each
 * link carries its action in Tag; a click runs that action through the action manager and then
 * raises Close. The resource dictionary and font fields are set at the start of the constructor
 * because both helpers read them.
 */
using System;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Runtime.InteropServices;
using PelviMex.Actions;
using PelviMex.AddOn;
using PelviMex.AddOn.Text;
using PelviMex.AddOns.Templates.ActionItem;
using PelviMex.Utilities.Ui.Presentation;
using Button = System.Windows.Controls.Button;
using UserControl = System.Windows.Controls.UserControl;
using PelviMex.View;
using System.Windows.Input;
using System.Text;

namespace PelviMex.AddOns.Templates.Panel
{
    internal class WPFCriticalPanelElement : Grid, IViewCloseable
    {
        /// <summary>
        /// Styles for the image, text, border and hyperlinks are looked up here by key; a key that
        /// is not found gives null through the as Style cast, so the element keeps its default
        /// style.
        /// </summary>
        private ResourceDictionary rd;
        /// <summary>
        /// Font for the body text, chosen once in the constructor and read by GetFlowDocument.
        /// </summary>
        private FontFamily ff;

        public WPFCriticalPanelElement(IViewTemplateData templateData)
        {
            // Grab the style we're going to use for hyperlinks
            this.rd = new ResourceDictionary { Source = new Uri("/PelviMex.Utilities;component/Ui/Presentation/Themes/BorderStyles.xaml", UriKind.Relative) };
            // The button theme is merged in so that one dictionary answers lookups for keys from
            // both theme files.
            this.rd.MergedDictionaries.Add(new ResourceDictionary
            {
                Source = new Uri("/PelviMex.Utilities;component/Ui/Presentation/Themes/CommonButton.xaml", UriKind.Relative)
            }
        );
            // The setting key is built from the UI language with hyphens turned into underscores,
            // so a language of en-US reads font.text.family.en_US.
            string fa = Core.Instance.Configuration.GetSetting("font.text.family." + Core.Instance.Localization.Language.Replace("-", "_"));
            // A missing or empty setting, or the literal value default, falls back to Verdana; any
            // other value is used as the font family name.
            if (string.IsNullOrEmpty(fa) || fa.Equals("default"))
            {
                ff = new FontFamily("Verdana");
            } else
            {
                ff = new FontFamily(fa);
            }
            // Image
            var image = new AccessibleImage
            {
                Style = rd["AddOnImage"] as Style,
                Stretch = Stretch.Fill
            };
            // Only the first image path is used; with no paths, a fixed image is requested from
            // the image manager and assigned when its callback runs.
            if (templateData.ImagePaths.Count() > 0)
            {
                string s = templateData.ImagePaths.ElementAt(0);
                image.Source = BitmapImageIgnoreProfile.GetBitmapImageIgnoreProfile(s);
            } else
            {
                var imageManager = Framework.Get.ImageManager;
                imageManager.GetImage(@"\jaldalix\home\ubt_welcome_critical_alert", delegate (ImageSource theImage)
                {
                    // This will happen on the UI thread
                    image.Source = theImage;
                }
                 );
            }
            // A resource reference, unlike a one-time assignment, keeps the background in step
            // with the system control colour if that colour changes.
            SetResourceReference(BackgroundProperty, SystemColors.ControlBrushKey);

            // Setup row and column definitions
            this.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) });
            this.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            this.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
            this.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
            this.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
            // Three rows size to their content (date, title, text) and the last row, which holds
            // the links, takes the remaining height; the first column sizes to content and the
            // second takes the rest.
            this.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

            SetRow(image, 0);
            SetColumn(image, 0);
            // The image spans every row and column and is added first, so it acts as a background
            // that every later child draws over.
            SetRowSpan(image, this.RowDefinitions.Count);
            SetColumnSpan(image, this.ColumnDefinitions.Count);
            image.Stretch = Stretch.Fill;
            Children.Add(image);

            // Enrolled on top 
            string s1 = System.DateTime.Today.ToString("D");
            // The date is today in the current culture's long date pattern. It is drawn twice in
            // the same cell: once as a white TextBlock with a drop shadow and once as an
            // accessible block styled from the dictionary.
            var enrolledLabel = new TextBlock
            {
                HorizontalAlignment = HorizontalAlignment.Right,
                VerticalAlignment = VerticalAlignment.Top,
                Text = s1,
                Foreground = Brushes.White,
                FontSize = 14,
                Margin = new Thickness(10, 33, 0, 0),
                Effect = new DropShadowEffect
                {
                    Color = Colors.LightGray,
                    Opacity = 1,
                    BlurRadius = 2,
                    ShadowDepth = 2
                }
            };
             var acnEnrolledLabel = new AccessibleTextBlock
            {
                HorizontalAlignment = HorizontalAlignment.Right,
                VerticalAlignment = VerticalAlignment.Top,
                Text = s1,
                Style = rd["AccessibleWhiteText"] as Style,
                FontSize = 14,
                Margin = new Thickness(10, 33, 0, 0)
                 };

          
            // Neither label sets a column, so both sit in column 0, right-aligned within that
            // auto-width column.
            SetRow(enrolledLabel, 0);
            SetRow(acnEnrolledLabel, 0);
            Children.Add(enrolledLabel);
            Children.Add(acnEnrolledLabel);

            // Title
            double fontSize = 42;
            // The title shrinks from 42 to 34 only when the language string is exactly ru; a
            // regional tag such as ru-RU keeps 42.
            if (Core.Instance.Localization.Language == "ru")
            {
                fontSize = 34;
            }
            string title = Core.Instance.Localization.GetString("homepage.alert.alert") + "!";
            var titleLabel = new TextBlock
            {
                Text = title,
                Foreground = Brushes.DarkGray,
                FontSize = fontSize,
                FontWeight = FontWeights.Bold,
                Margin = new Thickness(44, -3, 0, 0),
                Opacity = 0.5
            };
            // This block is one unit left of and one unit above the half-transparent grey copy and
            // is added after it. It therefore paints on top, with the grey copy showing as an
            // offset behind it.
            var titleAccLabel = new AccessibleTextBlock
            {
                Text = title,
                Style = rd["AccessibleAlertText"] as Style,
                FontSize = fontSize,
                FontWeight = FontWeights.Bold,
                Margin = new Thickness(43, -4, 0, 0)
            };
            SetRow(titleLabel, 1);
            SetRow(titleAccLabel, 1);
            Children.Add(titleLabel);
            Children.Add(titleAccLabel);

            // Content
            var overridenContent = "";
            // GetFlowDocument returns the document and, through the out parameter, the plain text
            // of all its spans; that text is passed to the viewer once all the children are added.
            var flowDoc = new OverriddenFlowDocumentScrollViewer
            {
                Document = GetFlowDocument(templateData, out overridenContent),
                VerticalScrollBarVisibility = ScrollBarVisibility.Disabled,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled,
                IsSelectionEnabled = false,
                ContextMenu = null,
                Focusable = true,
                VerticalAlignment = VerticalAlignment.Top,
                VerticalContentAlignment = VerticalAlignment.Top,
                Margin = new Thickness(5),
            };
            SetRow(flowDoc, 2);
            // The text and the links span both columns, so they use the full width beneath the
            // header rows.
            SetColumnSpan(flowDoc, 2);
            Children.Add(flowDoc);

            // Buttons
            var buttons = GetButtons(templateData);
            SetRow(buttons, 3);
            SetColumnSpan(buttons, 2);
            Children.Add(buttons);

            // Border (placed last so it draws over the content and is not clipped)
            var border = new AccessibleBorder
            {
                BorderThickness = new Thickness(3),
                Style = rd["AddOnAlertPanelBorder"] as Style
           };
            SetRow(border, 0);
            // The border covers rows 0 to 3 and both columns, framing the whole panel.
            SetRowSpan(border, 4);
            SetColumnSpan(border, 2);
            Children.Add(border);

            flowDoc.OverriddenContent = overridenContent;

        }

        /// <summary>
        /// Builds the body at 12 points in the configured font. Unlike WPFPanelElement, there is no
        /// title treatment, so every paragraph of every block is rendered alike. The out text joins
        /// span texts with no separators: paragraphs Hi and There give HiThere. With no text
        /// blocks, both the document and the text are empty.
        /// </summary>
        private FlowDocument GetFlowDocument(IViewTemplateData templateData, out string overridenContent)
        {
            overridenContent = "";
            var flowDoc = new FlowDocument
            {
                FontFamily = ff,
                FontSize = 12,
                TextAlignment = TextAlignment.Left,
                PagePadding = new System.Windows.Thickness(15, 15, 15, 5),
                Cursor = System.Windows.Input.Cursors.Arrow,
                LineStackingStrategy = System.Windows.LineStackingStrategy.MaxHeight
            };

            foreach (IBlock block in templateData.TextBlocks)
            {
                

                foreach (IParagraph paragraph in block.Paragraphs)
                {
                    string p1;
                    Paragraph pp = WPFPanelElement.GetDocumentViewParagraph(paragraph, out p1);
                    flowDoc.Blocks.Add(pp);

                    overridenContent += p1;
                }
            }

            return flowDoc;
        }

        /// <summary>
        /// Returns a centred horizontal panel of hyperlinks built from the first navigation link
        /// group. Links whose suggested styles do not include LinkNavigationLinkStyle are skipped,
        /// so the panel can end up empty.
        /// </summary>
        private UIElement GetButtons(IViewTemplateData templateData)
        {
             var stackPanel = new StackPanel()
             {
                 Orientation = Orientation.Horizontal,
                 HorizontalAlignment = HorizontalAlignment.Center,
                 VerticalAlignment = VerticalAlignment.Top,
                 Margin = new Thickness(20, 0, 20, 5),
             };

            
            // Only the first group of navigation links is used. If the sequence is empty, the panel
            // is returned without links.
            var buttonsCollection = templateData.NavigationLinks.GetEnumerator();
            if (!buttonsCollection.MoveNext()) return stackPanel;
            var acbButtonsArray = buttonsCollection.Current;

            foreach (var viewNavigationLink in acbButtonsArray)
            {
                if (viewNavigationLink.SuggestedStyles.Contains(LinkNavigationLinkStyle.Instance))
                {
                    var textBlock = new TextBlock()
                    {
                        Text = viewNavigationLink.Label,
                        FontSize = 14
                    };
                    // The hyperlink is constructed over the range from the start to the end of the
                    // TextBlock's text, so adding the TextBlock places the link in the panel; the
                    // action travels in Tag for OnLinkClick.
                    var link = new AccessibleHyperlink(textBlock.ContentStart, textBlock.ContentEnd)
                    {
                        Style = rd["AccessibleHyperlink"] as Style,
                        Tag = viewNavigationLink.Action
                    };
                    // Click-tracking data is keyed by the link name with an AlertLink- prefix.
                    Framework.Get.UiClickInfoProvider.SetClickData(link, "AlertLink-" + viewNavigationLink.Name);
                    link.Click += OnLinkClick;

                    stackPanel.Children.Add(textBlock);
                }
            }

            return stackPanel;
        }

        /// <summary>
        /// A tag that is not an IAction is ignored, but Close is still raised, so every click
        /// dismisses the panel.
        /// </summary>
        private void OnLinkClick(object sender, RoutedEventArgs e)
        {
            // Decide which action was selected by checking the tag on the link
            var act = ((Hyperlink)sender).Tag as IAction;
            if (act != null) Core.Instance.ActionManager.Execute(act);

            // Always close the panel when a link is clicked
            OnClose();
        }

        #region Sillyness

        /// <summary>
        /// Raised by OnClose after a link click, with this panel as the sender.
        /// </summary>
        public event EventHandler Close;

        private void OnClose()
        {
            // With no subscribers the event is null and nothing is raised.
            if (Close != null)
                Close(this, new EventArgs());
        }

        #endregion
    }
}
