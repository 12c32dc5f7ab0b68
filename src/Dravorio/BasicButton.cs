/*
 * Gives the coloured action button its look in the constructor and exposes the inherited Text
 * under the name TextContent.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace Launcher.Dravorio
{
    /// <summary>
    /// The large coloured action button with a centred caption.
    /// </summary>
    public class BasicButton : CustomButton
    {
        public BasicButton()
        {
            Background = new SolidColorBrush(Color.FromRgb(87, 142, 201));
            CornerRadius = new CornerRadius(3);
            MinHeight = 40;
            Padding = new Thickness(20, 6, 20, 6);
            // These are set as inherited TextElement values on the button so that the caption
            // inside picks them up. Because they are local values, they outrank any Style setter.
            TextElement.SetForeground(this, Brushes.White);
            TextElement.SetFontSize(this, 16.0);
            TextElement.SetFontWeight(this, FontWeights.Bold);
        }

        public string TextContent
        {
            get { return Text; }
            set { Text = value; }
        }
    }
}
