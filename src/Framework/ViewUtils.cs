using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;

namespace Launcher.Framework
{
    public static class ViewUtils
    {
        /// <summary>
        /// Pack URI of the image assets, ending in '/'.
        /// </summary>
        public static string ImagesPath => LauncherUtils.AssetsPath + "Images/";

        /// <summary>
        /// Shows the text in a tooltip below the target and closes it after three seconds.
        /// </summary>
        public static void ShowTooltip(FrameworkElement target, string text)
        {
            var tooltip = new ToolTip
            {
                Content = text,
                PlacementTarget = target,
                Placement = PlacementMode.Bottom,
                IsOpen = true,
            };

            var timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(3) };
            timer.Tick += (sender, e) =>
            {
                timer.Stop();
                tooltip.IsOpen = false;
            };
            timer.Start();
        }
    }
}
