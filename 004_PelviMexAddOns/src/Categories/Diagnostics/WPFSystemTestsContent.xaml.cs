/*
 * Builds the WPF page for the system tests: a flow document with intro text and a list of three
 * test descriptions, three buttons that each start a test script, and a combo box for choosing how
 * many passes to run. GetDocumentViewParagraph turns add-on paragraphs into WPF inlines, and the
 * text of every span is also appended to FlowDoc.OverriddenContent. Each button carries its action
 * in its Tag. SetActions rebuilds those actions from the shared passes field, so it runs once in
 * the constructor and again whenever the pass count changes. ButtonOrLinkClicked reads the action
 * back from the Tag and executes it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

using PelviMex.Actions;
using PelviMex.AddOn;
using PelviMex.AddOns.Templates.ActionItem;
using PelviMex.Utilities.Ui.Presentation;
using Text = PelviMex.AddOn.Text;
using AddOnText = PelviMex.Utilities.AddOn.Text;

namespace PelviMex.AddOns.Categories.Diagnostics
{
    public partial class WPFSystemTestsContent : UserControl
    {
        /// <summary>
        /// Font for the flow document, chosen from configuration in the constructor.
        /// </summary>
        private FontFamily ff;

        /// <summary>
        /// Pass count embedded in every script action; it starts at 1 and goes back to 1 when the
        /// selected item's text does not parse as an unsigned integer.
        /// </summary>
        private uint passes = 1;

        /// <summary>
        /// Initializes a new instance of the <see cref="WPFSystemTestsContent"/> class.
        /// </summary>
        public WPFSystemTestsContent()
        {
            InitializeComponent();

            // The setting key is per language, with hyphens replaced by underscores; for example,
            // language "en-US" reads "font.text.family.en_US".
            var fontFamilyTextSetting =
                PelviMex.Core.Instance.Configuration.GetSetting("font.text.family." +
                PelviMex.Core.Instance.Localization.Language.Replace("-", "_"));
            // A missing, empty or "default" setting falls back to Segoe UI; any other value is
            // used as the font family name.
            if (string.IsNullOrEmpty(fontFamilyTextSetting) ||
                fontFamilyTextSetting.Equals("default"))
            {
                ff = new FontFamily("Segoe UI");
            }
            else
            {
                ff = new FontFamily(fontFamilyTextSetting);
            }

            var addOnImageSource = System.Windows.Forms.Application.StartupPath + "\\Images\\scriptlets\\backgrounds\\SystemTests.png";
            AddOnImage.Source = BitmapImageIgnoreProfile.GetBitmapImageIgnoreProfile(addOnImageSource);

            //Create a FlowDocument
            FlowDocument document = new FlowDocument()
            {
                FontFamily = ff,
                FontSize = 13,
                TextAlignment = TextAlignment.Left,
                PagePadding = new Thickness(15),
                Cursor = Cursors.Arrow,
                LineStackingStrategy = LineStackingStrategy.MaxHeight,
            };
                        
            // The document is attached to the viewer before any blocks are added; blocks added
            // later still appear because the same document instance is filled.
            FlowDoc.Document = document;

            var paragraphs = new List<Text.IParagraph>();
            paragraphs.Add(AddOnText.Paragraph.GetSimpleParagraph(Core.Instance.Localization.GetAlternateString("scriptlets", "SystemTests.graph1")));
            paragraphs.Add(AddOnText.Paragraph.GetSimpleParagraph(Core.Instance.Localization.GetAlternateString("scriptlets", "SystemTests.graph2")));
            // Each intro paragraph is rendered, and every one of its spans is appended to
            // OverriddenContent followed by ". "; two one-span paragraphs A and B give "A. B. ".
            foreach (Text.IParagraph addonParagraph in paragraphs)
            {
                document.Blocks.Add(GetDocumentViewParagraph(addonParagraph));
                foreach (Text.ISpan span in addonParagraph.Spans)
                {
                    FlowDoc.OverriddenContent += span.Text + ". "; // read it out loud
                }
            }

            // The three test descriptions become list items, and their text is appended to
            // OverriddenContent after the intro text, in the same way.
            var listParagraphs = new List<Text.IParagraph>();
            listParagraphs.Add(AddOnText.Paragraph.GetSimpleParagraph(Core.Instance.Localization.GetAlternateString("scriptlets", "SystemTests.test1.description")));
            listParagraphs.Add(AddOnText.Paragraph.GetSimpleParagraph(Core.Instance.Localization.GetAlternateString("scriptlets", "SystemTests.test2.description")));
            listParagraphs.Add(AddOnText.Paragraph.GetSimpleParagraph(Core.Instance.Localization.GetAlternateString("scriptlets", "SystemTests.test3.description")));
            {
                {
                    var list = new List();
                    foreach (Text.IParagraph paragraph in listParagraphs)
                    {
                        list.ListItems.Add(new ListItem(GetDocumentViewParagraph(paragraph)));

                        foreach (Text.ISpan span in paragraph.Spans)
                        {
                            FlowDoc.OverriddenContent += span.Text + ". "; // read it out loud
                        }
                    }
                    document.Blocks.Add(list);
                }
                {
                    // The click data names the test for UiClickInfoProvider. All three buttons
                    // share one handler, which finds the action to run through the Tag set in
                    // SetActions.
                    UiClickInfoProvider.SetClickData(QuickTestButton, "QuickHardwareCheck");
                    QuickTestButton.Click += new RoutedEventHandler(ButtonOrLinkClicked);
                    QuickTestButtonText.Text = Core.Instance.Localization.GetAlternateString("scriptlets", "SystemTests.test1.title");
                }
                {
                    UiClickInfoProvider.SetClickData(FullTestButton, "FullSystemTest");
                    FullTestButton.Click += new RoutedEventHandler(ButtonOrLinkClicked);
                    FullTestButtonText.Text = Core.Instance.Localization.GetAlternateString("scriptlets", "SystemTests.test2.title");
                }
                {
                    UiClickInfoProvider.SetClickData(StressTestButton, "SystemStressTest");
                    StressTestButton.Click += new RoutedEventHandler(ButtonOrLinkClicked);
                    StressTestButtonText.Text = Core.Instance.Localization.GetAlternateString("scriptlets", "SystemTests.test3.title");
                }

                // Must run after the buttons exist; it sets the Tags that ButtonOrLinkClicked
                // reads, using the initial pass count of 1.
                SetActions();

                // The FlowDocument's own wheel scrolling is suppressed, and the nearest
                // ScrollViewer ancestor is scrolled instead by 48 units per event, against the
                // wheel direction. For example, a Delta of +120 lowers the offset by 48. If no
                // ScrollViewer ancestor is found, the wheel does nothing here.
                FlowDoc.PreviewMouseWheel += (sender, e) =>
                {
                    e.Handled = true;
                    FrameworkElement parent = FlowDoc.Parent as FrameworkElement;
                    while (parent != null && !(parent is ScrollViewer))
                    {
                        parent = parent.Parent as FrameworkElement;
                    }
                    ScrollViewer scrollViewer = parent as ScrollViewer;
                    if (scrollViewer != null)
                    {
                        scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - (Math.Sign(e.Delta) * 48));
                    }
                };
                // A mouse-down inside the document is marked handled unless the clicked element's
                // parent is an AccessibleHyperlink, so only link text passes clicks through.
                document.PreviewMouseDown += (sender, e) =>
                {
                    object parent = null;
                    if (e.OriginalSource is FrameworkContentElement)
                    {
                        parent = ((FrameworkContentElement)e.OriginalSource).Parent;
                    }
                    else if (e.OriginalSource is FrameworkElement)
                    {
                        parent = ((FrameworkElement)e.OriginalSource).Parent;
                    }
                    if (parent != null && parent is AccessibleHyperlink)
                    {
                        e.Handled = false;

                    }
                    else
                    {
                        e.Handled = true;
                    }
                };
                PassesLabel.Text = PelviMex.Core.Instance.Localization.GetString("TestConfirmationPage.passcount.label");
                // The first item is selected before the handler is attached, so this initial
                // selection does not run passesDropDown_SelectionChanged.
                NumbersComboBox.SelectedIndex = 0;
                NumbersComboBox.SelectionChanged += new SelectionChangedEventHandler(passesDropDown_SelectionChanged);
                // The automation name is fixed English text, while the help text comes from the
                // localized warning string.
                NumbersComboBox.SetValue(System.Windows.Automation.AutomationProperties.NameProperty, "Pass Count Selection");
                NumbersComboBox.SetValue(System.Windows.Automation.AutomationProperties.HelpTextProperty, PelviMex.Core.Instance.Localization.GetString("AbstractTestConfirmationPage.passCountWarning"));
            }
        }

        /// <summary>
        /// Sets the actions for the test links.
        /// </summary>
        private void SetActions()
        {
            // Each action argument joins the script path, a mode and the pass count with "|"; with
            // passes at 3, the quick test gets "scripts\backgroundmon.xml|quickTest|3", and the
            // other two tests have an empty middle field.
            QuickTestButton.Tag = new ElementTagHelper(new ElementTagWithAction(Core.Instance.ActionFactory.CreateShowScriptRunningPage(@"scripts\backgroundmon.xml" + "|" + "quickTest" + "|" + passes)));
            FullTestButton.Tag = new ElementTagHelper(new ElementTagWithAction(Core.Instance.ActionFactory.CreateShowScriptRunningPage(@"scripts\full_evritra.xml" + "|" + "" + "|" + passes)));
            StressTestButton.Tag = new ElementTagHelper(new ElementTagWithAction(Core.Instance.ActionFactory.CreateShowScriptRunningPage(@"scripts\stresstest_evritra.xml" + "|" + "" + "|" + passes)));
        }

        /// <summary>
        /// Handles the Click event of the Button or Link control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void ButtonOrLinkClicked(object sender, RoutedEventArgs e)
        {
            // A sender whose Tag yields no action produces null, and the click is ignored.
            IAction action = ElementTagHelper.IActionFromTaggedElement(sender);
            if (action != null)
            {
                PelviMex.Core.Instance.ActionManager.Execute(action);
            }
        }

        /// <summary>
        /// Maps each add-on span by its font style: Bold, Italic and Underline become the matching
        /// WPF elements, Link becomes a styled AccessibleHyperlink that executes the span's action,
        /// and any other style becomes a plain Span.
        /// </summary>
        private Paragraph GetDocumentViewParagraph(Text.IParagraph addonParagraph)
        {
            Paragraph documentParagraph = new Paragraph();
            foreach (Text.ISpan addonTextSpan in addonParagraph.Spans)
            {
                Span displaySpan = null;
                switch (addonTextSpan.FontStyle)
                {
                    case Text.FontStyle.Bold:
                        displaySpan = new Bold();
                    break;
                    case Text.FontStyle.Italic:
                        displaySpan = new Italic();
                    break;
                    case Text.FontStyle.Underline:
                        displaySpan = new Underline();
                    break;
                    case Text.FontStyle.Link:
                        // The span is copied into a local so that the click lambda runs the action
                        // of this span.
                        Text.ISpan capturedSpan = addonTextSpan;
                        displaySpan = new AccessibleHyperlink()
                        {
                            Style = this.FindResource("AccessibleHyperlink") as Style
                        };
                    // The click data joins "ScriptletHyperlink", the separator from
                    // UiClickInfoProvider and the string form of the span's action.
                    UiClickInfoProvider.SetClickData((DependencyObject)displaySpan,
                         "ScriptletHyperlink" +
                         UiClickInfoProvider.GetClickDataSeparator() +
                              addonTextSpan.Action.ToString());
                        (displaySpan as Hyperlink).Click += (object b,RoutedEventArgs e) =>
                        {
                            PelviMex.Core.Instance.ActionManager.Execute(capturedSpan.Action);
                        };
                    break;
                    default:
                        displaySpan = new Span();
                    break;
                }
                // An all-zero color counts as no color, so a span colored 0,0,0 keeps the default
                // foreground; any other color is applied fully opaque.
                if (addonTextSpan.Color.Red != 0 || addonTextSpan.Color.Green != 0 || addonTextSpan.Color.Blue != 0)
                {
                    if (!(displaySpan is AccessibleHyperlink)) // the hyperlink keeps the color of its style
                    {
                        displaySpan.Foreground = new SolidColorBrush(new System.Windows.Media.Color
                        {
                            R = (byte)addonTextSpan.Color.Red,
                            G = (byte)addonTextSpan.Color.Green,
                            B = (byte)addonTextSpan.Color.Blue,
                            A = 0xFF,
                        });
                    }
                }
                displaySpan.Inlines.Add(new Run(addonTextSpan.Text));
                // A hyperlink is placed in its own TextBlock inside an InlineUIContainer instead
                // of being added directly to the paragraph.
                if (displaySpan is AccessibleHyperlink)
                {
                    // special processing for outoflayout display
                    InlineUIContainer display = new InlineUIContainer();
                    TextBlock displayText = new TextBlock();
                    displayText.Inlines.Add(displaySpan);
                    display.Child = displayText;
                    documentParagraph.Inlines.Add(display);
                }
                else
                {
                    documentParagraph.Inlines.Add(displaySpan);
                }
            }
            return documentParagraph;
        }
        
        /// <summary>
        /// Handles the SelectionChanged event of the countDropDown control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void passesDropDown_SelectionChanged(object sender,
            System.Windows.Controls.SelectionChangedEventArgs e)
        {
            ComboBox box = sender as ComboBox;
            if (box != null)
            {
                // Only a CustomComboBoxItem selection is read; any other kind of selection leaves
                // passes unchanged.
                CustomComboBoxItem boxItem = box.SelectedItem as CustomComboBoxItem;
                if (boxItem != null)
                {
                    uint tempPasses;
                    // The item's content text must parse as an unsigned integer; for example, "5"
                    // sets passes to 5, while "abc" resets it to 1.
                    if (UInt32.TryParse(boxItem.Content.ToString(), out tempPasses))
                    {
                        passes = tempPasses;
                    }
                    else
                    {
                        passes = 1;
                    }
                }
            }
            // Reports the click with the pass count now in use, even when the selection was not
            // read and passes kept its previous value.
            Core.Instance.DataRedistributor.SubmitData("Click,PassesComboBox:"
                + passes
                 +":_PelviMex_AddOns_Categories_Diagnostics_SystemTestsAddOn:scrollViewer:PelviMex.AddOns.Jaldalix.Diagnostics:MainUI");
            // Rebuilds all three button actions so that the next click runs with the new pass
            // count.
            SetActions();
        }
    }
}
