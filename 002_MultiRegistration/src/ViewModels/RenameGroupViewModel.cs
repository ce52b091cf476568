/*
 * Holds an editable name, seeded with the group's current one, and closes the dialog through
 * DialogResult. ApplyCommand sets it to true and can run only while the name is neither null nor
 * empty. CloseCommand sets it to false.
 */
using System.Windows.Input;
using MultiRegistration.ViewModels.General;

namespace MultiRegistration.ViewModels
{
    /// <summary>
    /// Edits the new name of a group, starting from its current one; the caller renames it on
    /// a true result.
    /// </summary>
    class RenameGroupViewModel : DialogViewModel
    {
        private string _resultName;
        private RelayCommand _applyCommand;
        private RelayCommand _closeCommand;

        public RenameGroupViewModel(string name)
        {
            // The field is set directly, so no change notification is raised before the view
            // binds.
            _resultName = name;
        }

        public string ResultName
        {
            get { return _resultName; }
            set
            {
                _resultName = value;
                OnPropertyChanged("ResultName");
            }
        }

        public ICommand ApplyCommand
        {
            get
            {
                // The second delegate gates Apply; it reads CanApply whenever the command's
                // availability is queried, so clearing the text disables Apply.
                return _applyCommand ?? (_applyCommand = new RelayCommand(
                                                             x => Apply(),
                                                             x => CanApply));
            }
        }

        public bool CanApply
        {
            get
            {
                // A name made only of spaces passes this check; null or "" does not.
                return !string.IsNullOrEmpty(ResultName);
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
