using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Launcher.Dravorio
{
    /// <summary>
    /// A clickable area with an optional caption and background image. OnClick is raised when the
    /// left button is pressed and released on it.
    /// </summary>
    public class CustomButton : Border
    {
        private readonly TextBlock _caption = new TextBlock
        {
            HorizontalAlignment = HorizontalAlignment.Center,
            VerticalAlignment = VerticalAlignment.Center,
        };

        private bool _pressed;

        public event Action OnClick;

        public CustomButton()
        {
            // A transparent background keeps the whole area hit-testable without an image.
            Background = Brushes.Transparent;
            Cursor = Cursors.Hand;
            Child = _caption;
        }

        public string Text
        {
            get { return _caption.Text; }
            set { _caption.Text = value; }
        }

        /// <summary>
        /// Image stretched over the whole button as its background.
        /// </summary>
        public ImageSource BackgroundNormal
        {
            get { return (Background as ImageBrush)?.ImageSource; }
            set { Background = value == null ? (Brush) Brushes.Transparent : new ImageBrush(value); }
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            // Handled here, so MainWindow's window-wide MouseDown doesn't close the language
            // menu before a LanguageButton in it gets its click.
            e.Handled = true;
            _pressed = true;
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            _pressed = false;
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            if (_pressed)
            {
                _pressed = false;
                e.Handled = true;
                TriggerClick();
            }
        }

        /// <summary>
        /// Raises OnClick as a mouse click would, e.g. when Enter is pressed in a form.
        /// </summary>
        public void TriggerClick()
        {
            OnClick?.Invoke();
        }
    }
}
