/*
 * Holds the filter state for a list: a free-text search, three fixed filters and a replaceable
 * list of category filters. Setting a non-null search clears both selections. Picking a static or
 * category filter clears the other kind and copies the pick into SelectedFilter, which then clears
 * the search. The setters call one another, and the chain stops because assigning null never
 * cascades.
 */
using SolmeZaUI.Shared;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace SolmeZaUI.Connectors.Filters
{
    public class UIFiltersModel : ViewModelBase
    {
        string _search;
        UIFilterModel _selectedFilter;
        UIFilterModel _selectedStaticFilter;
        UIFilterModel _selectedCategoryFilter;
        /// <summary>
        /// Starts as an empty collection so bindings see a list before any categories arrive,
        /// though the setter can still replace it, including with null.
        /// </summary>
        ObservableCollection<UIFilterModel> _categoryFilters = new ObservableCollection<UIFilterModel>();

        public string Search
        {
            get { return _search; }
            set
            {
                Set(ref _search, value);
                // Any non-null value, even an empty string, clears both selections, while null (as
                // assigned by SelectedFilter) skips this and so stops the setters from calling
                // each other endlessly.
                if(value != null)
                {
                    SelectedCategoryFilter = null;
                    SelectedStaticFilter = null;
                }
            }
        }
        /// <summary>
        /// Static filter options
        /// </summary>
        public IEnumerable<UIFilterModel> StaticFilters => new[]
        {
            AllFilter, NewFilter, UpdatesFilter
        };
        /// <summary>
        /// Category filters
        /// </summary>
        public ObservableCollection<UIFilterModel> CategoryFilters
        {
            get { return _categoryFilters; }
            set { Set(ref _categoryFilters, value); }
        }

        /// <summary>
        /// Built once per model, so StaticFilters hands out these same three instances although it
        /// creates a new array on every read.
        /// </summary>
        public UIFilterModel AllFilter { get; } = new UIFilterModel { Name = "All" };
        public UIFilterModel NewFilter { get; } = new UIFilterModel { Name = "New" };
        public UIFilterModel UpdatesFilter { get; } = new UIFilterModel { Name = "Updates" };

        /// <summary>
        /// Currently selected filter
        /// </summary>
        public UIFilterModel SelectedFilter
        {
            get { return _selectedFilter; }
            // Private, so it changes only through the two selection setters below; a null value
            // leaves the search as it is.
            private set
            {
                Set(ref _selectedFilter, value);
                if(value != null)
                {
                    // clear search
                    Search = null;
                }
            }
        }

        public UIFilterModel SelectedStaticFilter
        {
            get { return _selectedStaticFilter; }
            set
            {
                Set(ref _selectedStaticFilter, value);
                // Order matters: store the pick, clear the category (null does not cascade), then
                // set SelectedFilter, which clears Search.
                if(value != null)
                {
                    // clear categories & set selected
                    SelectedCategoryFilter = null;
                    SelectedFilter = value;
                }
            }
        }

        public UIFilterModel SelectedCategoryFilter
        {
            get { return _selectedCategoryFilter; }
            set
            {
                Set(ref _selectedCategoryFilter, value);
                // Example: with All selected, picking category X stores X, sets
                // SelectedStaticFilter to null, sets SelectedFilter to X, and that sets Search to
                // null, leaving only X active.
                if (value != null)
                {
                    // clear statics
                    SelectedStaticFilter = null;
                    SelectedFilter = value;
                }
            }
        }
    }
}
