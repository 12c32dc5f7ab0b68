using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Launcher.Framework;

namespace Launcher.Dravorio
{
    /// <summary>
    /// A check box with its text in a separate TextBlock, so hyperlinks in the text stay
    /// clickable. Clicking the text outside a hyperlink toggles the box.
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
            Label.MouseLeftButtonUp += OnLabelClicked;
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
            set { _checkBox.IsChecked = value; }
        }

        public void ShowTooltip(string text)
        {
            ViewUtils.ShowTooltip(this, text);
        }

        private void OnLabelClicked(object sender, MouseButtonEventArgs e)
        {
            for (var element = e.OriginalSource as TextElement; element != null; element = element.Parent as TextElement)
            {
                if (element is Hyperlink)
                {
                    return;
                }
            }
            Value = !Value;
        }
    }
}
