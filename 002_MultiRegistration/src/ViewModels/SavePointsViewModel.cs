/*
 * Collects a group name with no initial value and closes the dialog through DialogResult.
 * ApplyCommand sets it to true and can run only once a non-empty name is entered. CloseCommand
 * sets it to false.
 */
using System.Windows.Input;
using MultiRegistration.ViewModels.General;

namespace MultiRegistration.ViewModels
{
    /// <summary>
    /// Collects the name of the new group of the common reference points; the caller saves them
    /// on a true result.
    /// </summary>
    class SavePointsViewModel : DialogViewModel
    {
        /// <summary>
        /// The name starts as null, so CanApply is false and Apply stays disabled until the user
        /// types something.
        /// </summary>
        private string _groupName;
        private RelayCommand _applyCommand;
        private RelayCommand _closeCommand;

        public string GroupName
        {
            get { return _groupName; }
            set
            {
                _groupName = value;
                OnPropertyChanged("GroupName");
            }
        }

        public ICommand ApplyCommand
        {
            get
            {
                // The second delegate gates Apply through CanApply each time the command's
                // availability is queried.
                return _applyCommand ?? (_applyCommand = new RelayCommand(
                                                             x => Apply(),
                                                             x => CanApply));
            }
        }

        public bool CanApply
        {
            get
            {
                return !string.IsNullOrEmpty(GroupName);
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
