/*
 * Builds the widgets for one row of the support message list: an icon, a linked title, a
 * first-loaded date, a dismiss link and a faded separator line, all created in the constructor
 * from the types the add-on provides. The constructor sets the click action and image paths in
 * SetActionAndIcons before the Create methods read them. AddToGrid puts the elements into one row
 * of a caller's grid, MoveToRow moves them to another row and RemoveFromGrid takes them out again.
 * SetView rebuilds the title on the UI thread when a newer label arrives, and the dismiss link
 * runs an action that sets the add-on's ignore property to true.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
using PelviMex.Actions;
using PelviMex.AddOn;
using PelviMex.Utilities;
using PelviMex.Utilities.AddOn;
using PelviMex.View;
using System.Text.RegularExpressions;
using PelviMex.Utilities.Ui.Presentation;

namespace PelviMex.AddOns.Categories.Information
{
    public class WPFSupportMessageItemContainerType : IViewContainerType, ITypeIsIdentity
    {
        /// <summary>
        /// A single shared instance, which every item returns from ViewContainerType.
        /// </summary>
        public static readonly IViewContainerType Instance = new WPFSupportMessageItemContainerType();
    }

    /// <summary>
    /// One support message row, keyed by the add-on's PUID, whose Id is also used as Name.
    /// </summary>
    internal class WPFSupportMessageItem : IViewContainer
    {
        public string Name { get; private set; }
        public IProcessUniqueIdentification PUID { get; private set; }
        public TextBlock Title { get; private set; }
        public TextBlock Date { get; private set; }
        public Grid Icon { get; private set; }
        public Grid Line { get; private set; }
        public TextBlock DismissLink { get; private set; }
        public bool IsInSystemHealth { get; private set; }
        public double Priority { get; private set; }
        public bool IsNew { get; private set; }

        Image overlayImage;
        IAction clickAction;

        string bgImageLocation;
        string overlayImageLocation;
        ResourceDictionary rd;
        AccessibleHyperlink dismissLink;

        public WPFSupportMessageItem(string category, IProcessUniqueIdentification puid, ITypeProvider addOn)
        {
            // The styles dictionary is loaded first because CreateDismissLink, CreateDate and
            // CreateTitle all look up styles in rd.
            rd = new ResourceDictionary { Source = new Uri("/PelviMex.Utilities;component/Ui/Presentation/Themes/BorderStyles.xaml", UriKind.Relative) };

            PUID = puid;
            Name = puid.Id;
            IsInSystemHealth = false;

            // Priority keeps its default of 0 unless the add-on provides an IPriority.
            IPriority priorityOverride = addOn.ProvideType<IPriority>();

            if (priorityOverride != null)
                Priority = priorityOverride.Priority;

            // This must run before CreateIcon and CreateTitle, which read the image paths and
            // clickAction it sets. It also needs Name, which is already assigned above.
            SetActionAndIcons(category, addOn);

            CreateIcon();
            CreateLine();
            CreateTitle(addOn);
            CreateDate();
            CreateDismissLink();

            if(addOn.ProvideType<IActionItem>() == null)
            {
                OnNewChanged();
            }
        }

        private void OnNewChanged()
        {
        }

        /// <summary>
        /// Add-ons with a navigation link use that link's action and an external-link overlay. All
        /// others open the Value panel, passing this item's Name.
        /// </summary>
        private void SetActionAndIcons(string category, ITypeProvider addOn)
        {
            IViewNavigationLink navigationLink = addOn.ProvideType<IViewNavigationLink>();
            if (navigationLink != null)
            {
                clickAction = navigationLink.Action;
                overlayImageLocation = "jaldalix\\external_link";
            }
            else
            {
                overlayImageLocation = "jaldalix\\evritra_value_small_msgs";
                clickAction = Core.Instance.ActionFactory.CreateShowPanel("PelviMex.AddOns.Jaldalix.Value", Name);
            }

            bgImageLocation = "jaldalix\\msg_icon_bg_gray";
        }

        private void CreateDismissLink()
        {
            DismissLink = new TextBlock()
            {
                Text = Core.Instance.Configuration.GetAlternateSetting("cui", "homepage.messages.dismiss"),
                HorizontalAlignment = HorizontalAlignment.Right,
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(5, 0, 5, 0)
            };
            // The hyperlink wraps the whole TextBlock content, so the entire dismiss text is
            // clickable.
            dismissLink = new AccessibleHyperlink(DismissLink.ContentStart, DismissLink.ContentEnd) { Style = rd["AccessibleHyperlink"] as Style };
            // Add uiClick
            Framework.Get.UiClickInfoProvider.SetClickData(dismissLink, Name + ":Dismiss");
            // Dismissing does not remove the row here; it only executes the set-ignore action for
            // this PUID.
            dismissLink.Click += (object o, RoutedEventArgs e) =>
            {
                Core.Instance.ActionManager.Execute(Core.Instance.ActionFactory.CreateSetAddOnIgnoreProperty(PUID, true));
            };
        }

        private void CreateDate()
        {
                // FirstLoadedTime is formatted as an abbreviated month, a two-digit day and a
                // four-digit year.
                IViewableAddOnInformation addOn = Core.Instance.AddOnInformations.FindById<IViewableAddOnInformation>(PUID);
                Date = new AccessibleTextBlock()
                 {
                     Text = (addOn as IAddOnInformation).FirstLoadedTime.ToString("MMM dd, yyyy"),
                     Style = rd["GrayText"] as Style,
                     HorizontalAlignment = HorizontalAlignment.Left,
                     VerticalAlignment = VerticalAlignment.Center,
                     FontSize = 10,
                     Margin = new Thickness(10, 0, 0, 0)
                 };
        }

        private void CreateTitle(ITypeProvider addOn)
        {
            Title = new TextBlock()
            {
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Center,
                TextWrapping = TextWrapping.NoWrap,
                TextTrimming = TextTrimming.WordEllipsis,
                Margin = new Thickness(10, 0, 0, 0)
            };
            // Tags are stripped because the label may contain HTML, and a Run would show it as
            // literal text.
            Title.Inlines.Add(new Run(StripHtml(addOn.ProvideType<ILabeled>().Label)));
            AccessibleHyperlink link = new AccessibleHyperlink(Title.ContentStart, Title.ContentEnd) { Style = rd["TitleHyperlink"] as Style, TextDecorations = null };
            Framework.Get.UiClickInfoProvider.SetClickData(link, Name + ":TitleHyperlink");
            // When no action was set, the title is still styled as a link but does nothing when
            // clicked.
            if (clickAction != null)
                link.Click += (object o, RoutedEventArgs e) =>
                {
                    Core.Instance.ActionManager.Execute(clickAction);
                };
        }

        private string StripHtml(string title)
        {
            if (!String.IsNullOrEmpty(title))
            {
                // The lazy .*? matches each tag on its own. For "<b>Hi</b> there" it finds "<b>"
                // and "</b>", and the result is "Hi there". A greedy pattern would instead match
                // "<b>Hi</b>" as one piece and remove the word. Null or empty titles are returned
                // unchanged.
                Regex regex = new Regex("\\<.*?\\>");
                foreach(Match match in regex.Matches(title))
                {
                    title = title.Replace(match.Value, "");
                }
            }
            return title;
        }

        private void CreateIcon()
        {
            Icon = new Grid()
            {
                Height = 22,
                Width = 22
            };

            (Core.Instance.UIFramework as IUIFrameworkPresentation).ImageManager.GetImage(overlayImageLocation, delegate(ImageSource image2)
            {
                ImageSource image = image2;
                double iconSize = 22;
                if ( image != null) 
                {
                    overlayImage = new Image() { Source = image, Height = iconSize, Width = iconSize };
                    Icon.Children.Add(overlayImage);
                }
            });

            (Core.Instance.UIFramework as IUIFrameworkPresentation).ImageManager.GetImage(bgImageLocation, delegate(ImageSource img2)
            {
                Icon.Background = new ImageBrush(img2);
            });
        }

        /// <summary>
        /// The mask is horizontal (angle 0). It is transparent at both ends and opaque from 5% to
        /// 95%, so the separator fades out at its edges.
        /// </summary>
        private void CreateLine()
        {
            GradientStopCollection stops = new GradientStopCollection();
            stops.Add(new GradientStop(Colors.Transparent, 0.0));
            stops.Add(new GradientStop(Colors.Black, 0.05));
            stops.Add(new GradientStop(Colors.Black, 0.95));
            stops.Add(new GradientStop(Colors.Transparent, 1.0));

            Line = new Grid()
            {
                OpacityMask = new LinearGradientBrush(stops, 0),
                VerticalAlignment = VerticalAlignment.Bottom
            };

            // Stretch.Fill with X from 0 to 1 stretches this one-pixel line across the full row
            // width.
            Line line = new Line()
            {
                Height = 1,
                VerticalAlignment = VerticalAlignment.Bottom,
                Stroke = new SolidColorBrush(Color.FromRgb(231, 231, 231)),
                Stretch = Stretch.Fill,
                X1 = 0,
                X2 = 1,
                Y1 = 0,
                Y2 = 0
            };

            // A darker line whose -1 bottom margin places it one pixel lower, giving a two-tone
            // edge under the lighter line.
            Line line2 = new Line()
            {
                Height = 1,
                VerticalAlignment = VerticalAlignment.Bottom,
                Stroke = new SolidColorBrush(Color.FromRgb(186, 186, 186)),
                Margin = new Thickness(0, 0, 0, -1),
                Stretch = Stretch.Fill,
                X1 = 0,
                X2 = 1,
                Y1 = 0,
                Y2 = 0
            };

            Line.Children.Add(line);
            Line.Children.Add(line2);
        }

        /// <summary>
        /// The icon, title, date and dismiss link take columns 0 to 3. Line shares the same row,
        /// spans all four columns and is bottom-aligned, so it underlines the row.
        /// </summary>
        public void AddToGrid(Grid grid, int row)
        {
            Grid.SetRow(Icon, row);
            Grid.SetColumn(Icon, 0);
            Grid.SetRow(Title, row);
            Grid.SetColumn(Title, 1);
            Grid.SetRow(Date, row);
            Grid.SetColumn(Date, 2);
            Grid.SetRow(DismissLink, row);
            Grid.SetColumn(DismissLink, 3);
            Grid.SetRow(Line, row);
            Grid.SetColumnSpan(Line, 4);
            grid.Children.Add(Icon);
            grid.Children.Add(Title);
            grid.Children.Add(Date);
            grid.Children.Add(DismissLink);
            grid.Children.Add(Line);
        }

        public void RemoveFromGrid(Grid grid)
        {
            grid.Children.Remove(Icon);
            grid.Children.Remove(Title);
            grid.Children.Remove(Date);
            grid.Children.Remove(DismissLink);
            grid.Children.Remove(Line);
        }

        /// <summary>
        /// This only changes the row attached property, so the elements must already be in a grid
        /// through AddToGrid.
        /// </summary>
        public void MoveToRow(int row)
        {
            Grid.SetRow(Icon, row);
            Grid.SetRow(Title, row);
            Grid.SetRow(Date, row);
            Grid.SetRow(DismissLink, row);
            Grid.SetRow(Line, row);
        }
        /// <summary>
        /// Keyboard focus goes to the dismiss link, the row's actionable control, if it has been
        /// created.
        /// </summary>
        public void Focus()
        {
            if (dismissLink != null)
                dismissLink.Focus();
        }

        public void SetActionItem(IActionItem actionItem) {
            return;
        }

        public AddOn.RedrawTemplateDelegate SetTemplate(IViewTemplateData templateData) {
            return null;
        }

        /// <summary>
        /// The provider is looked up now, but its navigation link is read when the title is
        /// clicked. If there is no link at that point, the earlier clickAction is kept.
        /// </summary>
        public void SetView(IView view) {
            IProcessUniqueIdentification id = MissingInterfaceHandler.Get<IProcessUniqueIdentification>(view);
            ITypeProvider provider = Core.Instance.Providers.FindById(id);

            ILabeled labeled = view as ILabeled;
            // The label is read before queuing, so the UI task uses the value from the time of
            // this call.
            string updatedLabel = labeled.Label;
            Core.Instance.UISynchronization.QueueTask(delegate
            {
                // The old inlines are cleared first; otherwise the new title would be appended
                // after the old one.
                Title.Inlines.Clear();
                Title.Inlines.Add(new Run(StripHtml(updatedLabel)));
                // This rebuilt link uses a plain Hyperlink with black text instead of the
                // TitleHyperlink style used by CreateTitle.
                Hyperlink link = new Hyperlink(Title.ContentStart, Title.ContentEnd) { Foreground = Brushes.Black, TextDecorations = null };
                Framework.Get.UiClickInfoProvider.SetClickData(link, Name + ":TitleHyperlink");
                link.Click += (object sender, RoutedEventArgs e) =>
                {
                    if (provider.ProvideType<IViewNavigationLink>() != null)
                    {
                        clickAction = provider.ProvideType<IViewNavigationLink>().Action;
                    }
                    Core.Instance.ActionManager.Execute(clickAction);
                };
            });
        }

        public IViewContainerType ViewContainerType
        {
            get
            {
                return WPFSupportMessageItemContainerType.Instance;
            }
        }
    }
}
