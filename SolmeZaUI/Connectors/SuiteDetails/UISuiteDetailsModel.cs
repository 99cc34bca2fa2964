/*
 * Bindable state for a suite's details pane: a title, three link view models, a version list with
 * its current selection, and three commands. Every property is a plain get/set pair stored through
 * the base class's Set, so no property checks or links values.
 */
using SolmeZaUI.Shared;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace SolmeZaUI.Connectors.SuiteDetails
{
    public class UISuiteDetailsModel : ViewModelBase
    {
        string _title;
        /// <summary>
        /// Kept as a string and passed through unchanged; its meaning is left to whatever binds to
        /// it.
        /// </summary>
        string _uninstallButtonAppearance;
        UILinkViewModel _author;
        UILinkViewModel _documentation;
        UILinkViewModel _source;
        /// <summary>
        /// Has no initializer, so Versions stays null until a caller assigns a collection.
        /// </summary>
        ObservableCollection<UISuiteVersionModel> _versions;
        UISuiteVersionModel _selectedVersion;
        /// <summary>
        /// Commands are assigned from outside like any other property; this model never creates or
        /// runs them.
        /// </summary>
        ICommand _update;
        ICommand _install;
        ICommand _remove;

        public string Title
        {
            get { return _title; }
            set { Set(ref _title, value); }
        }
        public string UninstallButtonAppearance
        {
            get { return _uninstallButtonAppearance; }
            set { Set(ref _uninstallButtonAppearance, value); }
        }
        public UILinkViewModel Author
        {
            get { return _author; }
            set { Set(ref _author, value); }
        }
        public UILinkViewModel Documentation
        {
            get { return _documentation; }
            set { Set(ref _documentation, value); }
        }
        public UILinkViewModel Source
        {
            get { return _source; }
            set { Set(ref _source, value); }
        }

        public ObservableCollection<UISuiteVersionModel> Versions
        {
            get { return _versions; }
            set { Set(ref _versions, value); }
        }
        /// <summary>
        /// Nothing ties this to an item in Versions, and replacing Versions does not clear it.
        /// </summary>
        public UISuiteVersionModel SelectedVersion
        {
            get { return _selectedVersion; }
            set { Set(ref _selectedVersion, value); }
        }
        public ICommand Update
        {
            get { return _update; }
            set { Set(ref _update, value); }
        }
        public ICommand Install
        {
            get { return _install; }
            set { Set(ref _install, value); }
        }
        public ICommand Remove
        {
            get { return _remove; }
            set { Set(ref _remove, value); }
        }
    }
}
