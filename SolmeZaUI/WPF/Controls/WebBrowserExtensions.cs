using System.Reflection;
using System.Windows.Controls;

namespace SolmeZaUI.WPF.Controls
{
    public static class WebBrowserExtensions
    {
        /// <summary>
        /// Sets the browser's underlying ActiveX object silent, so script errors of the pages it
        /// shows raise no dialogs. Does nothing before that object exists.
        /// </summary>
        public static void SuppressScriptErrors(this WebBrowser browser, bool hide)
        {
            var activeX = typeof(WebBrowser)
                .GetField("_axIWebBrowser2", BindingFlags.Instance | BindingFlags.NonPublic)
                ?.GetValue(browser);

            activeX?.GetType().InvokeMember("Silent", BindingFlags.SetProperty, null, activeX, new object[] { hide });
        }
    }
}
