/*
 * Builds the standard add-on panel as a WPF Grid: an optional image, a text document whose first
 * block is a bold title, and a row of buttons. GetDocumentViewParagraph turns one add-on paragraph
 * into a WPF Paragraph plus its plain text, and WPFCriticalPanelElement also uses it. Each button
 * holds its action in Tag; a click runs that action and raises Close. IsEnabledChanged handlers
 * make the focusability of the text viewer and of each button follow IsEnabled.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using PelviMex.AddOn;
using PelviMex.AddOn.Text;
using PelviMex.Utilities.Ui.Presentation;
using PelviMex.Actions;
using PelviMex.View;
using PelviMex.AddOns.Templates.ActionItem;
using FontStyle = PelviMex.AddOn.Text.FontStyle;


namespace PelviMex.AddOns.Templates.Panel
{
    internal class WPFPanelElement : Grid, IViewCloseable
    {
        private ResourceDictionary rd;
        private FontFamily ff;

        public WPFPanelElement(IViewTemplateData templateData)
        {
            // Grab the style we're going to use for hyperlinks
            this.rd = new ResourceDictionary { Source = new Uri("/PelviMex.Utilities;component/Ui/Presentation/Themes/BorderStyles.xaml", UriKind.Relative) };
            // The button theme is merged in so that button style keys and border style keys
            // resolve from the same dictionary.
            this.rd.MergedDictionaries.Add(new ResourceDictionary
            {
                Source = new Uri("/PelviMex.Utilities;component/Ui/Presentation/Themes/CommonButton.xaml", UriKind.Relative)
            }
        );


            // Same font lookup as the critical panel: the language with hyphens turned into
            // underscores selects the setting, and an empty value or the value default means
            // Verdana.
            string fa = Core.Instance.Configuration.GetSetting("font.text.family." + Core.Instance.Localization.Language.Replace("-", "_"));
            if (string.IsNullOrEmpty(fa) || fa.Equals("default"))
            {
                ff = new FontFamily("Verdana");
            } else
            {
                ff = new FontFamily(fa);
            }
            // Image
            if (templateData.ImagePaths.Count() > 0)
            {
                // Only the first path is used, and no image element is created when there are no
                // paths.
                string path = templateData.ImagePaths.ElementAt(0);
                var image = new AccessibleImage
                {
                    Stretch = Stretch.Fill,
                    Style = rd["AddOnImage"] as Style
                };
                // The image is added first and given no row, so it sits in row 0 behind the text
                // and buttons added later.
                Children.Add(image);
                System.Uri uri;
                // A path that parses as an absolute URI is loaded directly. A relative or
                // unparseable path is passed to the image manager, whose callback sets the source.
                if (Uri.TryCreate(path, UriKind.RelativeOrAbsolute, out uri) && uri.IsAbsoluteUri)
                {
                    image.Source = BitmapImageIgnoreProfile.GetBitmapImageIgnoreProfile(uri.AbsoluteUri);
                }
                else
                {
                    var imageManager = Framework.Get.ImageManager;
                    imageManager.GetImage(path, delegate (ImageSource theImage)
                    {
                        // This will happen on the UI thread
                        image.Source = theImage;
                    }
                     );
                }
            }

            SetResourceReference(BackgroundProperty, SystemColors.ControlBrushKey);


            // Content
            var overridenContent = "";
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

            // When an image is shown, the text is pushed 70 units down; otherwise it keeps the
            // uniform margin of 5.
            if (templateData.ImagePaths.Count() > 0)
            {
                flowDoc.Margin = new Thickness(5, 70, 5, 5);
            }

            // No row definitions are added, so the Grid has a single row and every row index,
            // including 1 for the buttons, resolves to it. The children overlap, and the button
            // panel sits at the bottom right because of its own alignment.
            SetRow(flowDoc, 0);
            Children.Add(flowDoc);

            // Buttons
            var buttons = GetButtons(templateData);
            SetRow(buttons, 1);
            Children.Add(buttons);

            // Border (placed last so it draws over the content and is not clipped)
            var border = new AccessibleBorder
            {
                BorderThickness = new Thickness(3),
                 Style = rd["AddOnPanelBorder"] as Style
            };
            SetRow(border, 0);
            SetRowSpan(border, 2);
            Children.Add(border);

            // The viewer receives one string: the title text, a blank-line separator, then the
            // body text.
            flowDoc.OverriddenContent = overridenContent;

            // Focusable starts as true and then tracks IsEnabled, so the text of a disabled panel
            // does not take keyboard focus.
            IsEnabledChanged += delegate (object sender, DependencyPropertyChangedEventArgs e)
            {
                flowDoc.Focusable = IsEnabled;
            };
        }

        /// <summary>
        /// Converts each span, in order, into a Bold, Italic, Underline or plain Span holding one
        /// Run of its text; any other font style gives a plain Span. The out text joins the span
        /// texts with nothing in between, so spans Save and now give Savenow.
        /// </summary>
        internal static Paragraph GetDocumentViewParagraph(IParagraph addonParagraph, out string text)
        {
            text = "";
            var paragraph = new Paragraph();
            foreach (ISpan span in addonParagraph.Spans)
            {
                Span runSpan;
                switch (span.FontStyle)
                {
                    case FontStyle.Bold:
                        runSpan = new Bold(); break;
                    case FontStyle.Italic:
                        runSpan = new Italic(); break;
                    case FontStyle.Underline:
                        runSpan = new Underline(); break;
                    default:
                        runSpan = new Span(); break;
                }

                // A colour of 0,0,0 counts as unset and leaves the inherited foreground; any
                // nonzero channel sets an opaque brush, so 255,0,0 paints red.
                if (span.Color.Red != 0 || span.Color.Green != 0 || span.Color.Blue != 0)
                {
                    if (!(runSpan is AccessibleHyperlink))
                    {
                        var color = new Color
                        {
                            R = (byte)span.Color.Red,
                            G = (byte)span.Color.Green,
                            B = (byte)span.Color.Blue,
                            A = 255
                        };
                        runSpan.Foreground = new SolidColorBrush(color);
                    }
                }
                runSpan.Inlines.Add(new Run(span.Text));
                paragraph.Inlines.Add(runSpan);

                text += span.Text;
            }
            return paragraph;
        }

        /// <summary>
        /// Renders the first block as the title: each of its paragraphs is made bold at 16 points,
        /// and two line breaks follow its text in the out string. Every later block is body text at
        /// the document's 14 points. For blocks [Title] and [A, B] the out text is Title\r\n\r\nAB;
        /// with no blocks, both the document and the text are empty.
        /// </summary>
        private FlowDocument GetFlowDocument(IViewTemplateData templateData, out string overridenContent)
        {
            overridenContent = "";
            var flowDoc = new FlowDocument
            {
                FontFamily = ff,
                FontSize = 14,
                TextAlignment = TextAlignment.Left,
                Cursor = System.Windows.Input.Cursors.Arrow,
                PagePadding = new System.Windows.Thickness(10),
                LineStackingStrategy = System.Windows.LineStackingStrategy.MaxHeight
            };

            var blocksCollection = templateData.TextBlocks.GetEnumerator();
            string titleTemplateData;
            string bodyTemplateData;
            if (blocksCollection.MoveNext())
            {
                var paragraphCollection = blocksCollection.Current;
                foreach (var paragraph in paragraphCollection.Paragraphs)
                {
                    var myParagraph = GetDocumentViewParagraph(paragraph, out titleTemplateData);

                    myParagraph.FontSize = 16;
                    myParagraph.FontWeight = FontWeights.Bold;

                    flowDoc.Blocks.Add(myParagraph);
                    overridenContent += titleTemplateData;

                }
                overridenContent += "\r\n\r\n";
            }

            // The loop continues the same enumerator, so it starts at the second block and the
            // title block is not rendered again.
            while (blocksCollection.MoveNext())
            {
                var acc = blocksCollection.Current;
                foreach (var paragraph in acc.Paragraphs)
                {
                    flowDoc.Blocks.Add(GetDocumentViewParagraph(paragraph, out bodyTemplateData));
                    overridenContent += bodyTemplateData;
                }
            }

            return flowDoc;
        }


        /// <summary>
        /// Returns a horizontal panel of buttons, aligned right and bottom, from the first
        /// navigation link group; only links whose suggested styles include
        /// ButtonNavigationLinkStyle become buttons.
        /// </summary>
        private UIElement GetButtons(IViewTemplateData templateData)
        {
            var stackPanel = new StackPanel()
            {
                Orientation = Orientation.Horizontal,
                HorizontalAlignment = HorizontalAlignment.Right,
                VerticalAlignment = VerticalAlignment.Bottom
            };

            // Only the first group of navigation links is read. An empty sequence gives a panel
            // without buttons.
            var buttonsCollection = templateData.NavigationLinks.GetEnumerator();
            if (!buttonsCollection.MoveNext()) return stackPanel;
            var acbButtonsArray = buttonsCollection.Current;

            foreach (var viewNavigationLink in acbButtonsArray)
            {
                if (viewNavigationLink.SuggestedStyles.Contains(ButtonNavigationLinkStyle.Instance))
                {
                    var button = new AccessibleButton()
                    {
                        Content = viewNavigationLink.Label,
                        Style = rd["Common Button Black"] as Style,
                        HorizontalAlignment = HorizontalAlignment.Left,
                        Padding = new Thickness(10, 5, 10, 5),
                        Margin = new Thickness(0, 0, 20, 20),
                        Cursor = System.Windows.Input.Cursors.Hand,
                        Tag = viewNavigationLink.Action
                    };
                    button.Click += OnButtonClick;
                    // Click-tracking data uses the link name with a HomePageAddonButton- prefix.
                    Framework.Get.UiClickInfoProvider.SetClickData(button, "HomePageAddonButton-" + viewNavigationLink.Name);

                    stackPanel.Children.Add(button);

                    // Each button adds its own handler to the panel's IsEnabledChanged, so its
                    // focusability follows the panel's enabled state.
                    IsEnabledChanged += delegate (object sender, DependencyPropertyChangedEventArgs e)
                    {
                        button.Focusable = IsEnabled;
                    };
                }
            }

            return stackPanel;
        }

        /// <summary>
        /// Runs the tagged action when the tag is an IAction, then raises Close in every case.
        /// </summary>
        private void OnButtonClick(object sender, RoutedEventArgs e)
        {
            // Decide which action was selected by checking the tag on the button
            var act = ((Button)sender).Tag as IAction;
            if (act != null) Core.Instance.ActionManager.Execute(act);

            // Always close the panel when a button is clicked
            OnClose();
        }

        #region Sillyness

        /// <summary>
        /// Raised with this panel as the sender after any button click.
        /// </summary>
        public event EventHandler Close;

        private void OnClose()
        {
            // The event is null when nothing has subscribed, and then nothing is raised.
            if (Close != null)
                Close(this, new EventArgs());
        }

        #endregion
    }
}
