using System.Windows;
using System.Windows.Controls;
using Launcher.Framework;

namespace Launcher.Dravorio
{
    /// <summary>
    /// A check box with its text in a separate TextBlock, so hyperlinks in the text stay
    /// clickable.
    /// </summary>
    public class CustomCheckbox : ContentControl
    {
        private readonly CheckBox _checkBox = new CheckBox
        {
            VerticalAlignment = VerticalAlignment.Center,
            Margin = new Thickness(0, 0, 6, 0),
        };

        public CustomCheckbox()
        {
            Label = new TextBlock
            {
                TextWrapping = TextWrapping.Wrap,
                VerticalAlignment = VerticalAlignment.Center,
            };
            // Only the inner check box takes keyboard focus.
            Focusable = false;

            var panel = new DockPanel();
            DockPanel.SetDock(_checkBox, Dock.Left);
            panel.Children.Add(_checkBox);
            panel.Children.Add(Label);
            Content = panel;
        }

        /// <summary>
        /// The label; its font and colour come from the check box control itself.
        /// </summary>
        public TextBlock Label { get; }

        public string Text
        {
            get { return Label.Text; }
            set { Label.Text = value; }
        }

        public bool Value
        {
            get { return _checkBox.IsChecked == true; }
        }

        public void ShowTooltip(string text)
        {
            ViewUtils.ShowTooltip(this, text);
        }
    }
}
