/*
 * Sizes a ListView's GridView columns so the star columns, listed by index, share the width the
 * fixed ones leave over. Once the ListView loads, its inner ScrollViewer is found, the widths are
 * set, and every ScrollChanged sets them again, which also covers the vertical scroll bar
 * appearing or disappearing. OnDetaching finds the viewer again to unsubscribe.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using SolmeZaUI.MVVM;
using System;

namespace SolmeZaUI.Views.Behaviours
{
    public class ListViewColumnWidthBehavior : Behavior<ListView>
    {
        #region Public properties

        /// <summary>
        /// The default one-element array names column 0 as the only star column.
        /// </summary>
        public static readonly DependencyProperty StarColumnsIndicesProperty =
            DependencyProperty.Register("StarColumnsIndices",
                typeof(int[]),
                typeof(ListViewColumnWidthBehavior),
                new PropertyMetadata(new int[1]));

        public int[] StarColumnsIndices
        {
            get => (int[])GetValue(StarColumnsIndicesProperty);
            set => SetValue(StarColumnsIndicesProperty, value);
        }

        #endregion

        #region Overrides

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.Loaded += OnLoaded;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();

            // unsubscribe from loaded event
            AssociatedObject.Loaded -= OnLoaded;

            // The scroll viewer is looked up again here; if none is found there is no scroll
            // handler to remove.
            ScrollViewer scrollViewer = Helper.FindVisualChild<ScrollViewer>(AssociatedObject);
            if (scrollViewer == null)
            {
                return;
            }

            // dispose of the event handler (prevents a memory leak)
            scrollViewer.ScrollChanged -= OnScrollViewScrollChanged;
        }

        #endregion

        #region Event Handling

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            var scrollViewer = Helper.FindVisualChild<ScrollViewer>(AssociatedObject);
            if (scrollViewer == null)
            {
                return;
            }

            // set the initial values
            SetWidth(scrollViewer);

            // follow scroll changes
            scrollViewer.ScrollChanged += OnScrollViewScrollChanged;
        }

        private void OnScrollViewScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            var scrollViewer = sender as ScrollViewer;
            SetWidth(scrollViewer);
        }
        #endregion
        
        #region Private methods

        private void SetWidth(ScrollViewer scrollViewer)
        {
            if (scrollViewer == null)
            {
                return;
            }

            if (!(AssociatedObject.View is GridView gridView))
            {
                return;
            }

            // Every column whose index is not listed counts as fixed, whether or not it has a
            // header.
            var rigidColumnsWidth = gridView.Columns
                .Where((GridViewColumn c, int i) => !StarColumnsIndices.Contains(i))
                .Sum(c => c.Width);

            rigidColumnsWidth += 2.5;

            if (scrollViewer.ComputedVerticalScrollBarVisibility == Visibility.Visible)
            {
                rigidColumnsWidth += 19;
            }

            // Only the first min(headed columns, listed indices) entries of StarColumnsIndices are
            // used. For example, indices {0, 3} with one headed column give all the leftover space
            // to column 0.
            var headersCount = gridView.Columns.Where(e => e.Header != null).Count();
            var actualStarComlumnCount = headersCount < StarColumnsIndices.Count()
                ? headersCount
                : StarColumnsIndices.Count();

            // Example: ActualWidth 500, star indices {0}, fixed columns of 100 and 150, scroll bar
            // shown: 250 + 2.5 + 19 = 271.5, so column 0 gets 228.5. A negative leftover is
            // clamped to 0.
            var starColumnWidth = (AssociatedObject.ActualWidth - rigidColumnsWidth) / actualStarComlumnCount;
            if (starColumnWidth < 0)
            {
                starColumnWidth = 0;
            }

            for (int i = 0; i < actualStarComlumnCount; i++)
            {
                var index = StarColumnsIndices[i];
                // Indices outside the column list are skipped but still count in the divisor
                // above.
                if (index >= 0 && index < gridView.Columns.Count)
                {
                    gridView.Columns[index].Width = starColumnWidth;
                }
            }
        }

        #endregion
    }
}
