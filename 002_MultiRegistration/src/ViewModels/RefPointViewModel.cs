/*
 * Wraps one RefPoint for a list row. Changes to Name and Weight go straight into the shared
 * RefPoint object, while Error and the three state flags each raise a second PropertyChanged for
 * the Display text derived from them. The group name is copied once in the constructor and only
 * changes if GroupName is set.
 */
using System.Globalization;
using NPC;

namespace MultiRegistration.ViewModels
{
    /// <summary>
    /// View model for one reference point; Id, Name and Weight read and write the wrapped RefPoint,
    /// while the group name, the error and the state flags live only here.
    /// </summary>
    class RefPointViewModel : General.ViewModelBase
    {
        #region Private Fields
        /// <summary>
        /// A reference to the caller's RefPoint, so edits made here are visible to everyone who
        /// holds it.
        /// </summary>
        private readonly RefPoint _point;

        private string _groupName;
        private double _error;
        private bool _disabled;
        private bool _unused;
        private bool _isBase;
        private bool _isSelected;

        #endregion
        #region Public Properties

        public uint Id
        {
            get { return _point.Id; }
        }

        public string Name
        {
            get { return _point.Name; }
            set
            {
                _point.Name = value;
                // Only the RefPoint object and the binding learn of the change; no wrapper call is
                // made here.
                OnPropertyChanged("Name");
            }
        }

        public string GroupName
        {
            get { return _groupName; }
            set
            {
                _groupName = value;
                OnPropertyChanged("GroupName");
            }
        }

        public double Weight
        {
            get { return _point.Weight; }
            set
            {
                _point.Weight = value;
                OnPropertyChanged("Weight");
            }
        }

        /// <summary>
        /// The point's error after the last registration, NaN while there is none.
        /// </summary>
        public double Error
        {
            get { return _error; }
            set
            {
                _error = value;
                OnPropertyChanged("Error");
                // DisplayError is derived from Error, so without this second notification its
                // column would keep showing the old text.
                OnPropertyChanged("DisplayError");
            }
        }

        public bool Unused
        {
            get { return _unused; }
            set
            {
                _unused = value;
                OnPropertyChanged("Unused");
                OnPropertyChanged("DisplayUnused");
            }
        }

        public bool Disabled
        {
            get { return _disabled; }
            set
            {
                _disabled = value;
                OnPropertyChanged("Disabled");
                OnPropertyChanged("DisplayDisabled");
            }
        }

        public bool IsBase
        {
            get { return _isBase; }
            set
            {
                _isBase = value;
                OnPropertyChanged("IsBase");
                OnPropertyChanged("DisplayBase");
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            // This is the only flag without a Display counterpart.
            set
            {
                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// Marker symbols and texts for list columns, as in GroupViewModel; no error shows empty.
        /// </summary>
        public string DisplayUnused
        { get { return Unused ? "◦" : ""; } }

        /// <summary>
        /// Disabled and IsBase use the same glyph, so only the column tells them apart.
        /// </summary>
        public string DisplayDisabled
        { get { return Disabled ? "•" : ""; } }

        public string DisplayBase
        { get { return IsBase ? "•" : ""; } }

        /// <summary>
        /// "0.####" rounds to at most four decimals and drops trailing zeros: 0.123456 shows as
        /// "0.1235" and 0.5 as "0.5", with the current culture's decimal separator, such as
        /// "0,1235".
        /// </summary>
        public string DisplayError
        { get { return double.IsNaN(Error) ? "" : Error.ToString("0.####", CultureInfo.CurrentCulture); } }
        #endregion

        public RefPointViewModel(RefPoint point, GroupViewModel group)
        {
            _point = point;
            // Read from the group once; later renames of the group do not reach this copy.
            _groupName = group.Name;
            // Starting at NaN instead of 0 makes DisplayError empty until a registration sets an
            // error.
            _error = double.NaN;
        }
    }
}
