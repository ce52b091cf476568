/*
 * Backs the dialog of the iterative registration with two editable settings and two commands that
 * end the dialog by setting DialogResult: true to apply and false to close. The constructor
 * assigns the settings through their properties, which raises PropertyChanged before any view is
 * attached.
 */
using System.Windows.Input;
using MultiRegistration.ViewModels.General;

namespace MultiRegistration.ViewModels
{
    /// <summary>
    /// Edits the settings of the iterative registration; the caller reads them after a true
    /// result.
    /// </summary>
    class IterativeRegistrationViewModel : DialogViewModel
    {
        private int _maximumNumberOfIterations;
        private double _criterionForStopping;
        private RelayCommand _applyCommand;
        private RelayCommand _closeCommand;

        public IterativeRegistrationViewModel()
        {
            // These are the values a caller reads if the user applies without editing anything.
            MaximumNumberOfIterations = 100;
            CriterionForStopping = 0.0001;
        }

        public int MaximumNumberOfIterations
        {
            get { return _maximumNumberOfIterations; }
            // Any value is stored as given, and PropertyChanged is raised even when the value has
            // not changed.
            set
            {
                _maximumNumberOfIterations = value;
                OnPropertyChanged("MaximumNumberOfIterations");
            }
        }

        /// <summary>
        /// The iterations stop once the root-mean-square error changes by less than this.
        /// </summary>
        public double CriterionForStopping
        {
            get { return _criterionForStopping; }
            set
            {
                _criterionForStopping = value;
                OnPropertyChanged("CriterionForStopping");
            }
        }

        public ICommand ApplyCommand
        {
            get
            {
                // The ?? builds the command on first read and reuses it afterwards; with no
                // can-execute delegate it is always enabled.
                return _applyCommand ?? (_applyCommand = new RelayCommand(x => Apply()));
            }
        }
        private void Apply()
        {
            DialogResult = true;
        }

        public ICommand CloseCommand
        {
            get
            {
                return _closeCommand ?? (_closeCommand = new RelayCommand(x => Close()));
            }
        }
        private void Close()
        {
            // False tells the caller to ignore the settings.
            DialogResult = false;
        }
    }
}
