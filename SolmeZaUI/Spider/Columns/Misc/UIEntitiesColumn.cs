/*
 * Holds the settings of an entities column: entity strings, a selected entity, an output mode and
 * two separator strings. Each setter returns early on an equal value, otherwise stores it and
 * calls OnPropertyChanged with the property's name.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace SolmeZaUI.Spider.Columns.Misc
{
    public class UIEntitiesColumn : UISpiderColumn
    {
        /// <summary>
        /// All has the value 0, so a new column starts in All mode.
        /// </summary>
        public enum Mode
        {
            All,
            First,
            Delimited
        }

        private ObservableCollection<string> _entities;
        private string _selectedEntity;
        private Mode _outputMode;
        private string _separator;
        private string _showSeparator;

        public Mode OutputMode
        {
            get => _outputMode;
            set
            {
                if (value == _outputMode) return;
                _outputMode = value;
                OnPropertyChanged("OutputMode");
            }
        }

        public string SelectedEntity
        {
            get => _selectedEntity;
            set
            {
                if (value == _selectedEntity) return;
                _selectedEntity = value;
                OnPropertyChanged("SelectedEntity");
            }
        }

        public ObservableCollection<string> Entities
        {
            get => _entities;
            set
            {
                // Equals compares collection references here, so a new collection with identical
                // items still notifies, while adding items to the current collection bypasses this
                // setter.
                if (Equals(value, _entities)) return;
                _entities = value;
                OnPropertyChanged("Entities");
            }
        }

        public string Separator
        {
            get => _separator;
            set
            {
                if (value == _separator) return;
                _separator = value;
                OnPropertyChanged("Separator");
            }
        }

        public string ShowSeparator
        {
            get => _showSeparator;
            set
            {
                if (value == _showSeparator) return;
                _showSeparator = value;
                OnPropertyChanged("ShowSeparator");
            }
        }

        /// <summary>
        /// Entities and every string start as null until assigned.
        /// </summary>
        public UIEntitiesColumn()
        {
        }
    }
}
