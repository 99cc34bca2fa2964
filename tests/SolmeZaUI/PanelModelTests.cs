/*
 * Exercises two panel models without any UI. In the connector filter model, a search, a category
 * filter and a static filter exclude one another; in the date interval model, choosing a range
 * item sets the start and end dates.
 */
using System;
using SolmeZaUI.Connectors.Filters;
using SolmeZaUI.TaskPaneWizard.Parameters.Date;
using Xunit;

namespace Tests.SolmeZaUI
{
    public class PanelModelTests
    {
        [Fact]
        public void ConnectorFilters_ASearchClearsBothSelections()
        {
            var model = new UIFiltersModel();
            var marketing = new UIFilterModel { Name = "Marketing" };
            model.CategoryFilters.Add(marketing);

            model.SelectedCategoryFilter = marketing;
            Assert.Same(marketing, model.SelectedFilter);
            // Setting Search must clear the category chosen just above as well as any static
            // filter.
            model.Search = "ads";

            Assert.Null(model.SelectedCategoryFilter);
            Assert.Null(model.SelectedStaticFilter);
            Assert.Equal("ads", model.Search);
        }

        [Fact]
        public void ConnectorFilters_PickingAStaticFilterClearsTheSearchAndTheCategory()
        {
            var model = new UIFiltersModel();
            var marketing = new UIFilterModel { Name = "Marketing" };

            model.SelectedCategoryFilter = marketing;
            // NewFilter and UpdatesFilter are the model's own instances, which is why
            // SelectedFilter is later compared by reference.
            model.SelectedStaticFilter = model.NewFilter;
            Assert.Null(model.SelectedCategoryFilter);

            model.Search = "ads";
            // Picking a static filter clears the search to null, not to an empty string.
            model.SelectedStaticFilter = model.UpdatesFilter;

            Assert.Null(model.Search);
            Assert.Same(model.UpdatesFilter, model.SelectedFilter);
        }

        [Fact]
        public void DateInterval_APresetSetsBothDates()
        {
            var model = new UIDateIntervalParameterModel();

            // The item carries one function for each date, and selecting it must apply both.
            model.SelectedRangeItem = new UIDateRangeItem(() => new DateTime(2026, 12, 1), () => new DateTime(2026, 12, 7)) { Name = "Last week" };

            Assert.Equal((new DateTime(2026, 12, 1), new DateTime(2026, 12, 7)), (model.StartDate, model.EndDate));
        }

        [Fact]
        public void DateInterval_CustomFillsOnlyTheDatesStillUnset()
        {
            var model = new UIDateIntervalParameterModel { StartDate = new DateTime(2026, 1, 1) };

            // An item without date functions is the custom case, which keeps the start set above
            // and fills only the unset end.
            model.SelectedRangeItem = new UIDateRangeItem { Name = "Custom" };

            Assert.Equal(new DateTime(2026, 1, 1), model.StartDate);
            // The unset end becomes yesterday; comparing only the date part leaves the time of day
            // out of the check.
            Assert.Equal(DateTime.Now.AddDays(-1).Date, model.EndDate.Date);
        }
    }
}
