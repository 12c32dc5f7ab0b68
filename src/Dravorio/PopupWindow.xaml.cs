using System.Windows;
using Launcher.Framework;

namespace Launcher.Dravorio
{
    /// <summary>
    /// A small window with a message and an OK button that closes it.
    /// </summary>
    public partial class PopupWindow : Window
    {
        public PopupWindow(string message)
        {
            InitializeComponent();
            Message.Text = message;
            OkButton.OnClick += Close;
        }

        private void PopupWindow_OnLoaded(object sender, RoutedEventArgs e)
        {
            if (Translator.GetLanguage() == LocaleType.ar_AR)
            {
                // Arabic is laid out right to left.
                FlowDirection = FlowDirection.RightToLeft;
            }
        }
    }
}
