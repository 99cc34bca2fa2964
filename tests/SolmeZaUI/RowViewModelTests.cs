/*
 * Checks the row view models behind the sort-field and error-rule editors: how a row finds its
 * field from an existing model or from a search, when it counts as valid, and what SaveChanges
 * writes back, read through each model's ToString.
 */
using System;
using System.Linq;
using SolmeZaUI.ViewModels;
using Xunit;

namespace Tests.SolmeZaUI
{
    public class RowViewModelTests
    {
        private static readonly UISortFieldsModel.Field[] SortFields =
        {
            new UISortFieldsModel.Field { Id = "ga:city", Label = "City", Group = "Dimensions" },
            new UISortFieldsModel.Field { Id = "ga:sessions", Label = "Sessions", Group = "Metrics" }
        };

        [Fact]
        public void SortRow_WithOrderNoneAndAMatchingField_Builds()
        {
            // The row resolves the model's FieldId in the field list and holds that same Field
            // instance; the model sets no order.
            var row = new UISortByFieldViewModel(new UISortFieldsModel.SortByField { FieldId = "ga:city" }, SortFields);

            Assert.Same(SortFields[0], row.CurrentField);
        }

        [Fact]
        public void SortRow_SearchPicksTheFieldAndAscendingAndSaveChangesWritesBoth()
        {
            var row = new UISortByFieldViewModel(SortFields);
            // A new row with no field chosen is invalid.
            Assert.False(row.IsValid());

            // The search matches a label, not an id, and picks the Sessions field; saving writes
            // Ascending although no order was chosen.
            row.SearchCommand.Execute("Sessions");
            row.SaveChanges();

            Assert.Equal("ga:sessions Ascending", row.Model.ToString());
        }

        [Fact]
        public void ErrorRuleRow_IsValidOnlyWithFunctionAndExceptionAndSavesTheChosenScope()
        {
            var rule = new UIErrorManagerModel.Rule();
            var row = new UIErrorManagerRuleViewModel(rule);

            row.CurrentFunction = "VLOOKUP";
            Assert.False(row.IsValid());
            row.CurrentException = "ArgumentException";
            Assert.True(row.IsValid());
            // Clearing the function makes the row invalid again, so validity follows the current
            // values.
            row.CurrentFunction = "";
            Assert.False(row.IsValid());

            row.CurrentFunction = "VLOOKUP";
            row.CurrentReturnValue = "#N/A";
            row.CurrentScope = row.ScopeList.Single(s => s.Model == UIErrorManagerModel.Scope.Permanent);
            row.SaveChanges();

            // The rule's ToString lists function, exception, return value, a flag this test leaves
            // untouched, and the scope.
            Assert.Equal("VLOOKUP ArgumentException #N/A False Permanent", rule.ToString());
        }
    }
}
