/*
 * Template editor where a combo box inserts model field placeholders into the text at the caret.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SolmeZaUI.ViewModels;


namespace SolmeZaUI.Views
{
    /// <summary>
    /// Interaction logic for UIStringBuilderWindow.xaml
    /// </summary>
    public partial class UIStringBuilderWindow : Window
    {
        public UIStringBilderModel Model { get; set; }

        public UIStringBuilderWindow(UIStringBilderModel model)
        {
            DataContext = Model = model;
            InitializeComponent();

            // Union puts the "Insert:" prompt at index 0 and drops duplicate headers. The handler
            // is attached after index 0 is selected, so this setup inserts nothing.
            CboInsert.ItemsSource = new List<string> { "Insert:" }.Union(Model.Headers).ToList();
            CboInsert.SelectedIndex = 0;
            CboInsert.SelectionChanged += CboInsertOnSelectionChanged;
        }

        private void CboInsertOnSelectionChanged(object sender, SelectionChangedEventArgs selectionChangedEventArgs)
        {
            if (CboInsert.SelectedIndex == 0) return;

            // Choosing Name with text "Hi " and the caret at 3 gives "Hi @Model.Name". Resetting
            // to index 0 raises this handler again, and that call returns at the first check.
            TxtTemplate.Text = TxtTemplate.Text.Insert(TxtTemplate.CaretIndex, $"@Model.{CboInsert.SelectedItem}");
            CboInsert.SelectedIndex = 0;

        }
    }
}
