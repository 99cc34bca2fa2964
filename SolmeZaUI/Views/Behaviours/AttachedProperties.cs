/*
 * Attached properties that add small behaviours to WPF elements from markup. They run a command
 * with true or false as the mouse enters or leaves, scroll a tree item into view, move keyboard
 * focus, build a TextBlock's inlines from an info item, and bind a DisplayText value to a member
 * path given as a string. Each property's change callback does the work, so nothing happens until
 * a value actually changes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using SolmeZaUI.MVVM;
using SolmeZaUI.ViewModels;

namespace SolmeZaUI.Views.Behaviours
{
    public static class AttachedProperties
    {
        #region Mouse Over command

        /// <summary>
        /// Setting a command subscribes the element to MouseEnter and MouseLeave, and clearing it
        /// unsubscribes.
        /// </summary>
        public static readonly DependencyProperty MouseOverCommand = DependencyProperty.RegisterAttached(
            "MouseOverCommand", typeof(ICommand), typeof(AttachedProperties),
            new PropertyMetadata(null, OnMouseOverCommandChanged));

        public static void SetMouseOverCommand(DependencyObject o, ICommand value)
        {
            o.SetValue(MouseOverCommand, value);
        }

        public static ICommand GetMouseOverCommand(DependencyObject o)
        {
            return o.GetValue(MouseOverCommand) as ICommand;
        }

        private static void OnMouseOverCommandChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            var element = dependencyObject as UIElement;
            if (element == null)
            {

                return;
            }

            // Handlers are removed before being added, so replacing one command with another
            // leaves one handler of each kind. Removal matches because the new delegates wrap the
            // same static methods.
            if (args.OldValue != null)
            {
                element.RemoveHandler(UIElement.MouseLeaveEvent, new RoutedEventHandler(MouseLeave));
                element.RemoveHandler(UIElement.MouseEnterEvent, new RoutedEventHandler(MouseEnter));
            }

            if (args.NewValue != null)
            {
                element.AddHandler(UIElement.MouseLeaveEvent, new RoutedEventHandler(MouseLeave));
                element.AddHandler(UIElement.MouseEnterEvent, new RoutedEventHandler(MouseEnter));
            }
        }

        /// <summary>
        /// The command is read at event time, so the current value is used. The parameter is true
        /// on enter and false on leave, and a refused CanExecute skips the call.
        /// </summary>
        private static void ExecuteCommand(object sender, bool parameter)
        {
            var dependencyObject = sender as DependencyObject;
            var command = dependencyObject?.GetValue(MouseOverCommand) as ICommand;
            if (command == null)
            {
                return;
            }

            if (command.CanExecute(parameter))
            {
                command.Execute(parameter);
            }
        }

        private static void MouseEnter(object sender, RoutedEventArgs e)
        {
            ExecuteCommand(sender, true);
        }

        private static void MouseLeave(object sender, RoutedEventArgs e)
        {
            ExecuteCommand(sender, false);
        }

        #endregion

        #region Focus Treeview Item behavior

        public static readonly DependencyProperty BringIntoViewWhenSelectedProperty =
            DependencyProperty.RegisterAttached("BringIntoViewWhenSelected",
                typeof(bool),
                typeof(AttachedProperties),
                new UIPropertyMetadata(false, OnBringIntoViewWhenSelectedChanged));

        public static bool GetBringIntoViewWhenSelected(TreeViewItem treeViewItem)
        {
            return (bool)treeViewItem.GetValue(BringIntoViewWhenSelectedProperty);
        }

        public static void SetBringIntoViewWhenSelected(TreeViewItem treeViewItem, bool value)
        {
            treeViewItem.SetValue(BringIntoViewWhenSelectedProperty, value);
        }

        private static void OnBringIntoViewWhenSelectedChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
            var item = depObj as TreeViewItem;
            if (item == null)
            {
                return;
            }

            if (!(e.NewValue is bool))
            {
                return;
            }

            // Only a change to true scrolls. Because the callback runs only on change, the value
            // must go back to false before another true scrolls again.
            if ((bool)e.NewValue)
            {
                item.BringIntoView();
            }
        }

        #endregion

        #region Set UI focus

        public static readonly DependencyProperty IsFocusedProperty =
            DependencyProperty.RegisterAttached("IsFocused",
                typeof(bool),
                typeof(AttachedProperties),
                new UIPropertyMetadata(false, OnIsFocusedPropertyChanged));

        public static bool GetIsFocused(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsFocusedProperty);
        }

        public static void SetIsFocused(DependencyObject obj, bool value)
        {
            obj.SetValue(IsFocusedProperty, value);
        }

        private static void OnIsFocusedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var uie = (UIElement)d;
            // Focus is taken only when the value turns true, and setting false does not remove it.
            // The value must return to false before a later true focuses again.
            if ((bool)e.NewValue)
            {
                uie.Focus();
            }
        }

        #endregion

        #region InfoItems behavior

        /// <summary>
        /// AffectsMeasure makes layout measure the element again when the item changes, since its
        /// inlines are rebuilt.
        /// </summary>
        public static readonly DependencyProperty InfoItemTextProperty =
            DependencyProperty.RegisterAttached("InfoItemText",
                typeof(UIInfoItemViewModel),
                typeof(AttachedProperties),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsMeasure, InfoItemTextPropertyChanged));

        public static void SetInfoItemText(DependencyObject textBlock, UIInfoItemViewModel value)
        {
            textBlock.SetValue(InfoItemTextProperty, value);
        }

        public static UIInfoItemViewModel GetInfoItemText(DependencyObject textBlock)
        {
            return (UIInfoItemViewModel)textBlock.GetValue(InfoItemTextProperty);
        }

        private static void InfoItemTextPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TextBlock t = d as TextBlock;
            if (t == null)
            {
                return;
            }

            UIInfoItemViewModel infoItem = e.NewValue as UIInfoItemViewModel;
            // A null or differently typed value returns before Clear, so the previous inlines stay
            // shown.
            if (infoItem == null)
            {
                return;
            }

            // Example: Header "Version", Info "2.1" and no Url give a bold "Version: " followed by
            // plain "2.1". With a Url, the "2.1" becomes a hyperlink.
            t.Inlines.Clear();
            
            // The header
            if (!string.IsNullOrEmpty(infoItem.Model.Header))
            {
                Run run = new Run(infoItem.Model.Header + ": ")
                {
                    FontWeight = FontWeights.Bold
                };

                t.Inlines.Add(run);
            }
            
            // The actual info
            if (string.IsNullOrEmpty(infoItem.Model.Info))
            {
                // With no info text, only the header run, if any, is left.
                return;
            }

            Run content = new Run(infoItem.Model.Info);
            if (!string.IsNullOrEmpty(infoItem.Model.Url))
            {
                // Clicking the link calls the item's UriDelegate with its Url. The lambda captures
                // infoItem, so each TextBlock opens its own item's address.
                Hyperlink url = new Hyperlink(content)
                {
                    Command = new DelegateCommand(p =>
                    {
                        infoItem.UriDelegate(infoItem.Model.Url);
                    }, null)
                };
                
                t.Inlines.Add(url);
            }
            else
            {
                t.Inlines.Add(content);
            }
        }

        #endregion

        #region DisplayMemberPath behavior

        public static string GetDisplayMemberPath(DependencyObject obj)
        {
            return (string) obj.GetValue(DisplayMemberPathProperty);
        }

        public static void SetDisplayMemberPath(DependencyObject obj, string value)
        {
            obj.SetValue(DisplayMemberPathProperty, value);
        }

        public static DependencyProperty DisplayMemberPathProperty = DependencyProperty.RegisterAttached(
            "DisplayMemberPath",
            typeof(string),
            typeof(AttachedProperties),
            new FrameworkPropertyMetadata("", DisplayMemberPathChanged));

        /// <summary>
        /// Runs only when the path changes. The DisplayText binding is made on the same element,
        /// with the path resolved against its DataContext, so until a path is set DisplayText keeps
        /// its empty default.
        /// </summary>
        private static void DisplayMemberPathChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var element = sender as FrameworkElement;
            if (element == null)
            {
                return;
            }
            
            // get the new path
            var path = GetDisplayMemberPath(element);

            // update the binding
            element.SetBinding(DisplayTextProperty, new System.Windows.Data.Binding(path));
        }

        public static string GetDisplayText(DependencyObject obj)
        {
            return (string)obj.GetValue(DisplayTextProperty);
        }

        public static void SetDisplayText(DependencyObject obj, string value)
        {
            obj.SetValue(DisplayTextProperty, value);
        }

        /// <summary>
        /// Holds the value resolved through the binding made in DisplayMemberPathChanged, with an
        /// empty string as default.
        /// </summary>
        public static DependencyProperty DisplayTextProperty = DependencyProperty.RegisterAttached(
            "DisplayText",
            typeof(string),
            typeof(AttachedProperties),
            new FrameworkPropertyMetadata(""));

        #endregion
    }
}
