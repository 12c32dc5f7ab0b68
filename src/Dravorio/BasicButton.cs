using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Launcher.Dravorio
{
    /// <summary>
    /// The large coloured action button with a centred caption.
    /// </summary>
    public class BasicButton : Border
    {
        private readonly TextBlock _caption = new TextBlock
        {
            HorizontalAlignment = HorizontalAlignment.Center,
            VerticalAlignment = VerticalAlignment.Center,
            Foreground = Brushes.White,
            FontSize = 16,
            FontWeight = FontWeights.Bold,
        };

        private bool _pressed;

        public event Action OnClick;

        public BasicButton()
        {
            Background = new SolidColorBrush(Color.FromRgb(87, 142, 201));
            CornerRadius = new CornerRadius(3);
            MinHeight = 40;
            Padding = new Thickness(20, 6, 20, 6);
            Cursor = Cursors.Hand;
            Child = _caption;
        }

        public string TextContent
        {
            get { return _caption.Text; }
            set { _caption.Text = value; }
        }

        /// <summary>
        /// Raises OnClick as a mouse click would, e.g. when Enter is pressed in a form.
        /// </summary>
        public void TriggerClick()
        {
            OnClick?.Invoke();
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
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
    }
}
