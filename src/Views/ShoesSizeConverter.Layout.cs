/*
 * Builds the shoe-size converter page in code: a pull-to-refresh scroll view holds a nine-row,
 * three-column grid with a header, three person buttons, country and size pickers, nine
 * flag-and-result cells, a footer and an ad banner. Controls are wired by string-path bindings
 * resolved against the page's binding context. A shared ResultLabelVisible path shows or hides the
 * prompts, pickers and result cells together. The helper methods add the repeated controls to the
 * grid.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using WhichSize.Resx;
using WhichSize.Services;

namespace WhichSize.Views
{
    public partial class ShoesSizeConverter : ContentPage
    {
        /// <summary>
        /// First person button. Every person button sizes its height from this button's width, so
        /// it must be assigned before AddPersonButton runs.
        /// </summary>
        private ImageButton imgb;
        /// <summary>
        /// First result image. Every result image sizes its height from this image's width, so it
        /// must exist before AddResultCell is called.
        /// </summary>
        private Image img;
        private AdMobView AdMobBanner;

        /// <summary>
        /// Rows are used top to bottom: 0 header, 1 person buttons, 2 prompts, 3 pickers, 4 to 6
        /// the three-by-three result cells, 7 footer, 8 banner.
        /// </summary>
        private void InitializeComponent()
        {
            this.Title = AppResources.ShoesSize;

            var refreshView = new RefreshView { RefreshColor = Color.Red };
            refreshView.SetBinding(RefreshView.IsRefreshingProperty, "IsRefreshing");
            refreshView.SetBinding(RefreshView.CommandProperty, "RefreshCommand");

            var scrollView = new ScrollView
            {
                VerticalScrollBarVisibility = ScrollBarVisibility.Never,
                BackgroundColor = ResourceColor("NavigationPrimary"),
                Padding = new Thickness(5, 20, 5, 5)
            };

            var grid = new Grid { RowSpacing = 20 };
            for (int i = 0; i < 9; i++)
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            for (int i = 0; i < 3; i++)
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var headerLabel = new Label
            {
                Margin = new Thickness(3),
                Text = AppResources.InitialLabelSizes,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                FontAttributes = FontAttributes.Bold | FontAttributes.Italic,
                TextColor = ResourceColor("NavigationPrimary")
            };
            var headerFrame = new Frame
            {
                CornerRadius = 15,
                Padding = new Thickness(0),
                BackgroundColor = ResourceColor("NavigationInvert"),
                Margin = new Thickness(10),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Content = headerLabel
            };
            Grid.SetColumn(headerFrame, 0);
            Grid.SetRow(headerFrame, 0);
            Grid.SetColumnSpan(headerFrame, 3);
            grid.Children.Add(headerFrame);

            imgb = new ImageButton();
            AddPersonButton(grid, 0, imgb, "man.png", "MenOpacity", "Men");
            AddPersonButton(grid, 1, new ImageButton(), "woman.png", "WomenOpacity", "Women");
            AddPersonButton(grid, 2, new ImageButton(), "kid.png", "KidOpacity", "Kid");

            var countryLabel = CreateSelectionLabel(AppResources.SelectCountry);
            Grid.SetColumn(countryLabel, 0);
            Grid.SetRow(countryLabel, 2);
            Grid.SetColumnSpan(countryLabel, 2);
            grid.Children.Add(countryLabel);

            var sizeLabel = CreateSelectionLabel(AppResources.SelectSize);
            Grid.SetColumn(sizeLabel, 2);
            Grid.SetRow(sizeLabel, 2);
            grid.Children.Add(sizeLabel);

            var countryPicker = new Picker { HorizontalOptions = LayoutOptions.FillAndExpand };
            Grid.SetColumn(countryPicker, 0);
            Grid.SetRow(countryPicker, 3);
            Grid.SetColumnSpan(countryPicker, 2);
            countryPicker.SetBinding(Picker.ItemsSourceProperty, "CountryList");
            countryPicker.SetBinding(Picker.SelectedIndexProperty, "CountrySelectedIndex");
            countryPicker.SetBinding(VisualElement.IsVisibleProperty, "ResultLabelVisible");
            countryPicker.SetBinding(VisualElement.IsEnabledProperty, "CountryPickerIsEnabled");
            grid.Children.Add(countryPicker);

            var sizePicker = new Picker { HorizontalOptions = LayoutOptions.FillAndExpand };
            Grid.SetColumn(sizePicker, 2);
            Grid.SetRow(sizePicker, 3);
            sizePicker.SetBinding(Picker.ItemsSourceProperty, "SizeList");
            sizePicker.SetBinding(Picker.SelectedItemProperty, "SizeSelectedItem");
            sizePicker.SetBinding(VisualElement.IsVisibleProperty, "ResultLabelVisible");
            sizePicker.SetBinding(Picker.SelectedIndexProperty, "SizeSelectedIndex");
            sizePicker.SetBinding(VisualElement.IsEnabledProperty, "SizePickerIsEnabled");
            grid.Children.Add(sizePicker);

            img = new Image();
            AddResultCell(grid, 0, 4, img, "cminch.png", "Result1");
            AddResultCell(grid, 1, 4, new Image(), "uscanada.png", "Result2");
            AddResultCell(grid, 2, 4, new Image(), "uk.png", "Result3");
            AddResultCell(grid, 0, 5, new Image(), "euro.png", "Result4");
            AddResultCell(grid, 1, 5, new Image(), "australia.png", "Result5");
            AddResultCell(grid, 2, 5, new Image(), "japan.png", "Result6");
            AddResultCell(grid, 0, 6, new Image(), "china.png", "Result7");
            AddResultCell(grid, 1, 6, new Image(), "mexico.png", "Result8");
            AddResultCell(grid, 2, 6, new Image(), "korea.png", "Result9");

            var footer = new StackLayout { Orientation = StackOrientation.Horizontal };
            Grid.SetColumn(footer, 0);
            Grid.SetRow(footer, 7);
            Grid.SetColumnSpan(footer, 3);
            var clipboardLabel = new Label
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Text = AppResources.ResultSentToClipboard,
                VerticalOptions = LayoutOptions.Start,
                HorizontalTextAlignment = TextAlignment.Start,
                FontAttributes = FontAttributes.Italic
            };
            clipboardLabel.SetBinding(VisualElement.IsVisibleProperty, "ResultLabelVisible");
            footer.Children.Add(clipboardLabel);
            footer.Children.Add(new Label
            {
                HorizontalOptions = LayoutOptions.End,
                Text = AppResources.PullDownToReset,
                VerticalOptions = LayoutOptions.Start,
                HorizontalTextAlignment = TextAlignment.End,
                FontAttributes = FontAttributes.Italic
            });
            grid.Children.Add(footer);

            AdMobBanner = new AdMobView();
            Grid.SetColumn(AdMobBanner, 0);
            Grid.SetRow(AdMobBanner, 8);
            Grid.SetColumnSpan(AdMobBanner, 3);
            AdMobBanner.SetValue(AdMobView.AdUnitIdProperty, "ADMOB_AD_UNIT_ID_PLACEHOLDER");
            AdMobBanner.SetBinding(VisualElement.HeightRequestProperty, "AdMobBannerHeight");
            grid.Children.Add(AdMobBanner);

            scrollView.Content = grid;
            refreshView.Content = scrollView;
            this.Content = refreshView;
        }

        private void AddPersonButton(Grid grid, int column, ImageButton button, string source, string opacityPath, string parameter)
        {
            Grid.SetColumn(button, column);
            Grid.SetRow(button, 1);
            button.BackgroundColor = Color.Transparent;
            // Binding to imgb's Width keeps all three buttons square at the first button's width.
            // The source is captured here, so imgb must already be set.
            button.SetBinding(VisualElement.HeightRequestProperty, new Binding("Width", source: imgb));
            button.Source = source;
            button.SetBinding(VisualElement.OpacityProperty, opacityPath);
            // All buttons share one command. The parameter Men, Women or Kid tells it which button
            // was tapped.
            button.SetBinding(ImageButton.CommandProperty, "SelectPerson");
            button.CommandParameter = parameter;
            grid.Children.Add(button);
        }

        private Label CreateSelectionLabel(string text)
        {
            var label = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                Text = text,
                FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                TextColor = ResourceColor("NavigationInvert"),
                Margin = new Thickness(3)
            };
            // Prompts hide together with the pickers when ResultLabelVisible is false.
            label.SetBinding(VisualElement.IsVisibleProperty, "ResultLabelVisible");
            return label;
        }

        /// <summary>
        /// Adds two frames to the same grid cell: the flag image, then the result label. The label
        /// frame is added later, so it draws above the image.
        /// </summary>
        private void AddResultCell(Grid grid, int column, int row, Image image, string source, string resultPath)
        {
            image.Source = source;
            image.Aspect = Aspect.AspectFit;
            image.BackgroundColor = Color.Transparent;
            image.SetBinding(VisualElement.IsVisibleProperty, "ResultLabelVisible");
            // The height follows img's width, so each flag matches the first one.
            image.SetBinding(VisualElement.HeightRequestProperty, new Binding("Width", source: img));

            var imageFrame = new Frame
            {
                CornerRadius = 15,
                Padding = new Thickness(0),
                Margin = new Thickness(5),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                HasShadow = false,
                Content = image
            };
            Grid.SetColumn(imageFrame, column);
            Grid.SetRow(imageFrame, row);
            imageFrame.SetBinding(VisualElement.IsVisibleProperty, "ResultLabelVisible");
            grid.Children.Add(imageFrame);

            var resultLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.End,
                TextColor = ResourceColor("NavigationPrimary"),
                Margin = new Thickness(3)
            };
            resultLabel.SetBinding(VisualElement.IsVisibleProperty, "ResultLabelVisible");
            // resultPath picks which of Result1 to Result9 this cell shows.
            resultLabel.SetBinding(Label.TextProperty, resultPath);

            var labelFrame = new Frame
            {
                CornerRadius = 15,
                Padding = new Thickness(0),
                BackgroundColor = ResourceColor("NavigationInvert"),
                Margin = new Thickness(10),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                HasShadow = false,
                Content = resultLabel
            };
            Grid.SetColumn(labelFrame, column);
            Grid.SetRow(labelFrame, row);
            labelFrame.SetBinding(VisualElement.IsVisibleProperty, "ResultLabelVisible");
            grid.Children.Add(labelFrame);
        }

        /// <summary>
        /// Looks up a color by key in the application resources. The key must map to a Color or the
        /// cast fails.
        /// </summary>
        private static Color ResourceColor(string key)
        {
            return (Color)Application.Current.Resources[key];
        }
    }
}
