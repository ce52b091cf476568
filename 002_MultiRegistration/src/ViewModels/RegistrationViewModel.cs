/*
 * Keeps the choice between pairwise and iterative registration as one flag, with the iterative
 * choice as its negation. It closes the dialog through DialogResult: ApplyCommand sets it to true
 * and CloseCommand sets it to false. The constructor assigns through the setter, so pairwise is
 * selected from the start and both bindings are notified.
 */
using System.Windows.Input;
using MultiRegistration.ViewModels.General;

namespace MultiRegistration.ViewModels
{
    /// <summary>
    /// Chooses between pairwise and iterative registration; the caller reads the choice after a
    /// true result.
    /// </summary>
    class RegistrationViewModel : DialogViewModel
    {
        /// <summary>
        /// This single value backs both choices; false means iterative is selected.
        /// </summary>
        private bool _isPairwiseRegistrationSelected;
        private RelayCommand _applyCommand;
        private RelayCommand _closeCommand;

        public RegistrationViewModel()
        {
            IsPairwiseRegistrationSelected = true;
        }

        /// <summary>
        /// The two choices are exclusive, so both are announced together.
        /// </summary>
        public bool IsPairwiseRegistrationSelected
        {
            get { return _isPairwiseRegistrationSelected; }
            set
            {
                _isPairwiseRegistrationSelected = value;
                OnPropertyChanged("IsPairwiseRegistrationSelected");
                OnPropertyChanged("IsIterativeRegistrationSelected");
            }
        }

        public bool IsIterativeRegistrationSelected
        {
            get { return !_isPairwiseRegistrationSelected; }
            // Setting false here selects pairwise, so unchecking either radio button also flips
            // the flag. Both notifications come from the pairwise setter.
            set { IsPairwiseRegistrationSelected = !value; }
        }

        public ICommand ApplyCommand
        {
            get
            {
                // The command is created on first access and reused, so each binding gets the same
                // instance.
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
            DialogResult = false;
        }
    }
}
