/*
 * One row of a suite's version list: a version string, a date and an installed flag, each stored
 * through the base Set with no checks.
 */
using SolmeZaUI.Shared;
using System;

namespace SolmeZaUI.Connectors.SuiteDetails
{
    public class UISuiteVersionModel : ViewModelBase
    {
        string _version;
        /// <summary>
        /// Holds DateTime.MinValue until a date is assigned.
        /// </summary>
        DateTime _date;
        bool _isInstalled;

        public string Version
        {
            get { return _version; }
            set { Set(ref _version, value); }
        }
        public DateTime Date
        {
            get { return _date; }
            set { Set(ref _date, value); }
        }
        public bool IsInstalled
        {
            get { return _isInstalled; }
            set { Set(ref _isInstalled, value); }
        }
    }
}
