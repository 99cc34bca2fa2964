/*
 * Tests the field-picker model. DataSource items are grouped by their Group into _RootList, and
 * SelectedFields, a comma-separated list of ids, checks the matching items. _CheckedItems keeps
 * the checked items in order; the Select command writes that order back to SelectedFields, while
 * Cancel does not. MaximumFields caps how many items can be checked.
 */
using System.Linq;
using SolmeZaUI.ViewModels;
using Xunit;

namespace Tests.SolmeZaUI
{
    public class UISelectFieldsModelTests
    {
        /// <summary>
        /// Anonymous objects, so the model must read Id, Label, Description and Group by member
        /// name rather than through a known type.
        /// </summary>
        private static readonly object[] Fields =
        {
            new { Id = "ga:city", Label = "City", Description = "The city of the session.", Group = "Dimensions" },
            new { Id = "ga:device", Label = "Device", Description = "The device.", Group = "Dimensions" },
            new { Id = "ga:sessions", Label = "Sessions", Description = "The number of sessions.", Group = "Metrics" }
        };

        private static UISelectFieldsModel NewModel(string selectedFields, CloseRequestedEventArgs[] closed = null)
        {
            var model = new UISelectFieldsModel
            {
                DataSource = Fields,
                SelectedFields = selectedFields
            };
            // A one-slot array lets the lambda hand the event args back to the caller.
            if (closed != null) model.CloseRequested += (s, e) => closed[0] = e;
            return model;
        }

        /// <summary>
        /// Searches every group's items for the single one with this id.
        /// </summary>
        private static UIItemViewModel Item(UISelectFieldsModel model, string id) =>
            model._RootList.SelectMany(g => g.Items).Single(i => i.Id == id);

        [Fact]
        public void SelectFields_GroupsTheFieldsChecksTheSelectedAndSavesTheChoice()
        {
            var closed = new CloseRequestedEventArgs[1];
            var model = NewModel("ga:sessions", closed);

            // Group captions count their checked items: only Sessions is preselected, so Metrics
            // shows (1) and Dimensions (0).
            Assert.Equal(new[] { "Dimensions (0)", "Metrics (1)" }, model._RootList.Select(g => $"{g.Label} {g.LabelPostFix}"));
            Assert.True(Item(model, "ga:sessions").IsChecked);

            model._SearchText = "Device";
            // The search checks the item whose label matches; the model then clears the search
            // text and Dimensions counts (1).
            model._SearchCommand.Execute("Device");
            model._SelectCommand.Execute(null);

            Assert.True(Item(model, "ga:device").IsChecked);
            Assert.Equal("", model._SearchText);
            Assert.Equal("(1)", model._RootList[0].LabelPostFix);
            // A newly checked item goes after those already selected.
            Assert.Equal("ga:sessions,ga:device", model.SelectedFields);
            Assert.False(closed[0].ByCancel);
        }

        [Fact]
        public void Search_ForAnUnknownLabel_ChecksNothingAndKeepsTheText()
        {
            var model = NewModel(null);

            model._SearchText = "device";
            // "device" does not match the label "Device", so the search checks nothing and the
            // text stays, unlike a successful search.
            model._SearchCommand.Execute("device");

            Assert.Empty(model._CheckedItems);
            Assert.Equal("device", model._SearchText);
        }

        [Fact]
        public void MaximumFields_RefusesOneCheckTooMany()
        {
            var model = NewModel("ga:city,ga:sessions");
            model.MaximumFields = 2;

            // With two checked and a maximum of two, this check is refused; after City is
            // unchecked, the same check succeeds and Device goes to the end.
            Item(model, "ga:device").IsChecked = true;
            Item(model, "ga:city").IsChecked = false;
            Item(model, "ga:device").IsChecked = true;

            Assert.Equal(new[] { "ga:sessions", "ga:device" }, model._CheckedItems.Select(i => i.Id));
        }

        [Fact]
        public void DataSource_SetAfterTheSelectionOrAgain_ChecksOnlyTheNewItemsWithinTheMaximum()
        {
            // Selection set before any data source, then the same source assigned twice; the
            // second assignment must not check items again or duplicate them, so the maximum still
            // holds.
            var model = new UISelectFieldsModel { SelectedFields = "ga:city,ga:sessions", MaximumFields = 2 };
            model.DataSource = Fields;
            model.DataSource = Fields;

            Item(model, "ga:city").IsChecked = false;
            Item(model, "ga:device").IsChecked = true;

            Assert.Equal(new[] { "ga:sessions", "ga:device" }, model._CheckedItems.Select(i => i.Id));
        }

        [Fact]
        public void Select_SavesTheFieldsInTheOrderTheyWereMovedTo()
        {
            var model = NewModel("ga:city,ga:device,ga:sessions");

            // Starting from City, Device, Sessions, moving Sessions up gives City, Sessions,
            // Device; moving City down then gives Sessions, City, Device.
            Item(model, "ga:sessions").MoveUpCommand.Execute(null);
            Item(model, "ga:city").MoveDownCommand.Execute(null);
            model._SelectCommand.Execute(null);

            Assert.Equal("ga:sessions,ga:city,ga:device", model.SelectedFields);
            Assert.Equal(new[] { "ga:sessions", "ga:city", "ga:device" }, model._CheckedItems.Select(i => i.Id));
        }

        [Fact]
        public void Cancel_ClosesByCancelAndKeepsTheSelection()
        {
            var closed = new CloseRequestedEventArgs[1];
            var model = NewModel("ga:city", closed);

            Item(model, "ga:device").IsChecked = true;
            model._CancelCommand.Execute(null);

            Assert.True(closed[0].ByCancel);
            // Cancel leaves SelectedFields as it was, although Device was checked before it.
            Assert.Equal("ga:city", model.SelectedFields);
        }
    }
}
