using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Launcher.Framework;

namespace Launcher.Dravorio
{
    /// <summary>
    /// A text box with a grey placeholder shown while it is empty.
    /// </summary>
    public class CustomInputField : Grid
    {
        public CustomInputField()
        {
            TextBox = new TextBox
            {
                Padding = new Thickness(4),
                VerticalContentAlignment = VerticalAlignment.Center,
            };
            Placeholder = new TextBlock
            {
                Foreground = Brushes.Gray,
                // TextBox border (1) plus its inner margin (2) plus the padding (4).
                Margin = new Thickness(7, 0, 7, 0),
                VerticalAlignment = VerticalAlignment.Center,
                IsHitTestVisible = false,
            };
            TextBox.TextChanged += (sender, e) => RefreshPlaceholder();

            Children.Add(TextBox);
            Children.Add(Placeholder);
        }

        public TextBox TextBox { get; }

        /// <summary>
        /// Drawn over the empty field and ignored by the mouse.
        /// </summary>
        public TextBlock Placeholder { get; }

        public string PlaceholderText
        {
            get { return Placeholder.Text; }
            set { Placeholder.Text = value; }
        }

        public string Value
        {
            get { return TextBox.Text; }
            set { TextBox.Text = value; }
        }

        public void ShowTooltip(string text)
        {
            ViewUtils.ShowTooltip(this, text);
        }

        private void RefreshPlaceholder()
        {
            Placeholder.Visibility = string.IsNullOrEmpty(TextBox.Text) ? Visibility.Visible : Visibility.Hidden;
        }
    }
}
