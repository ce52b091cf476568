/*
 * Wraps a GroupRefPoints object for data binding. Id and Name read and write through to the
 * wrapped group, while the flags and the reference point list live only in this view model. Each
 * setter raises a change notice for itself, and the four flag setters also raise one for their
 * Display string so a bound marker column refreshes. Add and remove points through AddRefPoint and
 * RemoveRefPoint, because only they also announce NumberOfPoints.
 */
using System.Collections.ObjectModel;

using NPC;

namespace MultiRegistration.ViewModels
{
    class GroupViewModel : General.ViewModelBase   
    {
        #region Private Fields
        private GroupRefPoints _group;
        /// <summary>
        /// Readonly, so bindings to RefPoints keep pointing at the same collection for the object's
        /// whole life.
        /// </summary>
        private readonly ObservableCollection<RefPointViewModel> _refPoints;

        private bool _disabled;
        private bool _unused;
        private bool _isBase;
        private bool _isVisible;
        private bool _isSelected;

        #endregion
        #region Public Properties

        public ObservableCollection<RefPointViewModel> RefPoints
        {
            get { return _refPoints; }
        }

        public uint Id
        {
            get { return _group.Id; }
            set
            {
                _group.Id = value;
                OnPropertyChanged("Id");
            }
        }

        public string Name
        {
            get { return _group.Name; }
            set
            {
                _group.Name = value;
                OnPropertyChanged("Name");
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

        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                _isVisible = value;
                OnPropertyChanged("IsVisible");
                OnPropertyChanged("DisplayVisible");
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }


        /// <summary>
        /// Gives an empty string when the flag is false, so the bound cell shows a marker or
        /// nothing, not True or False.
        /// </summary>
        public string DisplayUnused
        { get { return Unused ? "◦" : ""; } }

        public string DisplayDisabled
        { get { return Disabled ? "•" : ""; } }

        public string DisplayBase
        { get { return IsBase ? "•" : ""; } }

        public string DisplayVisible
        { get { return IsVisible ? "•" : ""; } }


        /// <summary>
        /// Computed from the collection on each read, with no backing field, so only an explicit
        /// notice tells the view it changed.
        /// </summary>
        public int NumberOfPoints
        {
            get { return RefPoints.Count; }
        }
        #endregion

        #region Public Methods

        public void AddRefPoint(RefPointViewModel refPoint)
        {
            RefPoints.Add(refPoint);
            OnPropertyChanged("NumberOfPoints");
        }

        public void RemoveRefPoint(RefPointViewModel refPoint)
        {
            // If the point is not in the list, the collection stays unchanged but NumberOfPoints
            // is still announced.
            RefPoints.Remove(refPoint);
            OnPropertyChanged("NumberOfPoints");
        }
        #endregion

        public GroupViewModel(GroupRefPoints group)
        {
            _group = group;
            _unused = false;
            _disabled = false;
            // Groups start visible. IsBase is not set here, so it starts false as a default bool.
            _isVisible = true;
            _isSelected = false;

            _refPoints = new ObservableCollection<RefPointViewModel>();
        }
    }
}
