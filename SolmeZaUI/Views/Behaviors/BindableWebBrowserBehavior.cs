/*
 * Lets a view bind a WebBrowser's address and page title. A two-way Source is pushed into the
 * browser. The browser's Navigating, Navigated and LoadCompleted events write the actual address
 * and document title back, so the bound value follows navigation started from links inside the
 * page. Handlers are added in OnAttached and removed in OnDetaching, and a Source set before
 * attachment is applied on attach.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace SolmeZaUI.Views.Behaviors
{
    public class BindableWebBrowserBehavior : Behavior<WebBrowser>
    {
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register(
            "Source",
            typeof(Uri),
            typeof(BindableWebBrowserBehavior),
            new FrameworkPropertyMetadata(SourceChanged)
            {
                BindsTwoWayByDefault = true
            });

        /// <summary>
        /// Outgoing only: UpdateProperties is the only code here that writes it, and no callback
        /// pushes a bound value into the browser.
        /// </summary>
        public static readonly DependencyProperty PageTitleProperty = DependencyProperty.Register(
            "PageTitle",
            typeof(string),
            typeof(BindableWebBrowserBehavior));

        public string PageTitle
        {
            get => (string)GetValue(PageTitleProperty);
            set => SetValue(PageTitleProperty, value);
        }

        public Uri Source
        {
            get => (Uri)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }

        protected override void OnAttached()
        {
            base.OnAttached();

            AssociatedObject.Navigating += OnNavigating;
            AssociatedObject.Navigated += OnNavigated;
            AssociatedObject.LoadCompleted += OnLoadCompleted;

            // An address bound before the browser was attached is opened now.
            if (Source != null && AssociatedObject.Source != Source)
            {
                AssociatedObject.Source = Source;
            }
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();

            AssociatedObject.Navigating -= OnNavigating;
            AssociatedObject.Navigated -= OnNavigated;
            AssociatedObject.LoadCompleted -= OnLoadCompleted;
        }

        /// <summary>
        /// Only navigates when the bound value differs from the browser's address, so the
        /// write-back from UpdateProperties does not start the same navigation again. Before the
        /// browser is attached the value is only kept, and OnAttached opens it.
        /// </summary>
        private static void SourceChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var behavior = (BindableWebBrowserBehavior)sender;
            var value = (Uri)e.NewValue;

            if (behavior.AssociatedObject != null && behavior.AssociatedObject.Source != value)
            {
                behavior.AssociatedObject.Source = value;
            }
        }

        private void OnNavigating(object sender, System.Windows.Navigation.NavigatingCancelEventArgs e)
        {
            UpdateProperties((WebBrowser)sender);
        }

        private void OnNavigated(object sender, System.Windows.Navigation.NavigationEventArgs e)
        {
            UpdateProperties((WebBrowser)sender);
        }

        private void OnLoadCompleted(object sender, System.Windows.Navigation.NavigationEventArgs e)
        {
            UpdateProperties((WebBrowser)sender);
        }

        /// <summary>
        /// Called on each of the three navigation events. Writing Source here re-enters
        /// SourceChanged, which finds the two addresses equal and does nothing.
        /// </summary>
        private void UpdateProperties(WebBrowser browser)
        {
            Source = browser.Source;
            // The title is read late-bound from the browser's document object. While no document
            // is loaded, an empty string is published rather than null.
            PageTitle = (string)(browser.Document == null ? "" : ((dynamic)browser.Document).Title);
        }
    }
}
