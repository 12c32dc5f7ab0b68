using System.Windows.Controls;

namespace Launcher.Dravorio
{
    /// <summary>
    /// The download progress bar. Value is the filled fraction of its width, from 0 to 1.
    /// </summary>
    public class FillImage : ProgressBar
    {
        public FillImage()
        {
            Minimum = 0;
            Maximum = 1;
        }
    }
}
