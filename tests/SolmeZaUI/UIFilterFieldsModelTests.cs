/*
 * Exercises the filter editor model. Each Filter becomes a row in _FiltersList with its field,
 * operator and expression resolved; rows are edited through search and property setters, and only
 * the OK command writes them back into the original Filter objects, while Cancel leaves those
 * objects unchanged. The tests also expect Add and OK to be disabled while any row lacks a field
 * or an operator.
 */
using System;
using System.Linq;
using SolmeZaUI.ViewModels;
using Xunit;
using static SolmeZaUI.ViewModels.UIFilterFieldsModel;

namespace Tests.SolmeZaUI
{
    public class UIFilterFieldsModelTests
    {
        /// <summary>
        /// A search that picks a field also picks that field's first operator: "==" for City and
        /// "&gt;" for Sessions.
        /// </summary>
        private static readonly Field[] Fields =
        {
            new Field { Id = "ga:city", Label = "City", Operators = new[] { new Operator { Id = "==", Label = "is" }, new Operator { Id = "!=", Label = "is not" } } },
            new Field { Id = "ga:sessions", Label = "Sessions", Operators = new[] { new Operator { Id = ">", Label = "above" } } }
        };

        private static (UIFilterFieldsModel Model, Filter Filter) NewModel()
        {
            // Returned with the model so tests can check that OK edits this very instance rather
            // than replacing it.
            var filter = new Filter { FieldId = "ga:city", OperatorId = "!=", Expression = "Paris" };
            return (new UIFilterFieldsModel { Fields = Fields, Filters = new[] { filter } }, filter);
        }

        [Fact]
        public void FilterFields_EditsTheRowsAndOkWritesThemIntoTheFilters()
        {
            var (model, filter) = NewModel();
            CloseRequestedEventArgs closed = null;
            model.CloseRequested += (s, e) => closed = e;
            var row = Assert.Single(model._FiltersList);

            // The row finds the field by FieldId and the operator by OperatorId within that
            // field's own list.
            Assert.Equal(("City", "!=", "Paris"), (row.CurrentField.Label, row.CurrentOperator.Id, row.CurrentExpression));

            row.SearchCommand.Execute("Sessions");
            row.CurrentExpression = "10";
            model._OkCommand.Execute(null);

            // Filter.ToString joins field id, operator id and expression with spaces.
            Assert.Equal("ga:sessions > 10", filter.ToString());
            Assert.Same(filter, Assert.Single(model.Filters));
            Assert.False(closed.ByCancel);
        }

        [Fact]
        public void AddAndOk_AreDisabledWhileARowLacksAFieldOrOperator()
        {
            var (model, _) = NewModel();
            var changes = 0;
            model._AddCommand.CanExecuteChanged += (s, e) => changes++;
            model._OkCommand.CanExecuteChanged += (s, e) => changes++;

            model._AddCommand.Execute(null);
            var added = model._FiltersList.Last();

            Assert.Equal(2, model._FiltersList.Count);
            Assert.False(model._AddCommand.CanExecute(null));
            Assert.False(model._OkCommand.CanExecute(null));
            // Adding an incomplete row raises CanExecuteChanged once on each command, so two
            // changes.
            Assert.Equal(2, changes);

            added.SearchCommand.Execute("City");

            Assert.Equal("==", added.CurrentOperator.Id);
            Assert.True(model._OkCommand.CanExecute(null));
            // Completing the row raises both events again, making four.
            Assert.Equal(4, changes);

            added.CurrentOperator = null;
            Assert.False(model._AddCommand.CanExecute(null));
            // Deleting the incomplete row re-enables Add, so removed rows no longer count.
            added.DeleteCommand.Execute(null);
            Assert.True(model._AddCommand.CanExecute(null));
        }

        [Fact]
        public void SearchThenCancel_LeavesTheFilterAsItWas()
        {
            var (model, filter) = NewModel();
            CloseRequestedEventArgs closed = null;
            model.CloseRequested += (s, e) => closed = e;

            model._FiltersList[0].SearchCommand.Execute("Sessions");
            model._CancelCommand.Execute(null);

            Assert.True(closed.ByCancel);
            // The search changed only the row; without OK the filter keeps its field, operator and
            // expression.
            Assert.Equal("ga:city != Paris", filter.ToString());
        }
    }
}
