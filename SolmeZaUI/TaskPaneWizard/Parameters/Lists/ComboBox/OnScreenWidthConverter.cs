using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using SolmeZaUI.Shared;

namespace SolmeZaUI.TaskPaneWizard.Parameters.Lists.ComboBox
{
    /// <summary>
    /// Takes the control, a dynamic-fonts flag and an optional scrollbar visibility, and returns
    /// the width the control may use without running past the right edge of its screen.
    /// </summary>
    [ValueConversion(typeof (object[]), typeof (double))]
    public class OnScreenWidthConverter : BaseConverter, IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Only computes a width when the control is present and dynamic fonts are on; every
            // other case falls through to zero.
            if (values[0] is UserControl control && values[1] is bool isDynamicFonts && isDynamicFonts)
            {
                var topLeft = control.PointToScreen(new Point(0, 0));
                // The working area of the monitor holding the control's top-left corner, so a
                // panel on a second screen is measured against that screen.
                var desktopWorkingArea = System.Windows.Forms.Screen.GetWorkingArea(new System.Drawing.Point((int)topLeft.X, (int)topLeft.Y));

                // Have to adjust for screen scaling, which differs in VS - Control reports DPI in total pixels on screen, but the screen reports DPI of the app (smaller)
                var dpiScale = 1d;
                var source = PresentationSource.FromDependencyObject(control);
                if (source?.CompositionTarget != null)
                {
                    var matrix = source.CompositionTarget.TransformFromDevice;
                    // M11 converts device pixels to device-independent units; at 150% scaling it
                    // is about 0.667.
                    dpiScale = matrix.M11;
                }

                // Both sides are measured from that screen's own edges, since X counts from the
                // primary screen. An X left of the screen's left edge means the control starts off
                // screen, so only the part right of that edge counts. Example: width 300 at X -100
                // on the primary screen with scale 1 leaves 200.
                var distanceToRight = topLeft.X < desktopWorkingArea.Left
                    ? control.ActualWidth + ((topLeft.X - desktopWorkingArea.Left) * dpiScale)
                    : (desktopWorkingArea.Right - topLeft.X) * dpiScale;

                // Never wider than the control itself, even when the screen has more room.
                var maxWidthForScreen = Math.Min(control.ActualWidth, distanceToRight);
                
                // A missing or non-Visibility third value counts as visible; only a third value of
                // Collapsed or Hidden skips the reserve.
                if (values.Length > 2 && (!(values[2] is Visibility visibility) || visibility == Visibility.Visible))
                {
                    // If the horizontal scrollbar is visible, we need to reserve space for the vertical too
                    if (parameter is string stringParameter && bool.TryParse(stringParameter, out var reserveVerticalScrollBar) && reserveVerticalScrollBar)
                        maxWidthForScreen -= SystemParameters.VerticalScrollBarWidth;
                }

                return maxWidthForScreen;
            }

            // Zero also covers a null or wrong-typed control and dynamic fonts being off.
            return 0d;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // Width is one-way only; binding back throws.
            throw new NotImplementedException();
        }
    }
}
