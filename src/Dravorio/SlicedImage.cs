using System.Windows.Controls;
using System.Windows.Media;

namespace Launcher.Dravorio
{
    /// <summary>
    /// A decorative background or shadow image stretched over its area.
    /// </summary>
    public class SlicedImage : Image
    {
        public SlicedImage()
        {
            Stretch = Stretch.Fill;
        }
    }
}
