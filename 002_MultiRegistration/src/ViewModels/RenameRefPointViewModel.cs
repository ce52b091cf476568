/*
 * Holds an editable point name, seeded with the current one, and closes the dialog through
 * DialogResult. ApplyCommand sets it to true and can run only while the name is neither null nor
 * empty. CloseCommand sets it to false.
 */
using System.Windows.Input;
using MultiRegistration.ViewModels.General;

namespace MultiRegistration.ViewModels
{
    /// <summary>
    /// Edits the new name of a reference point, starting from its current one; the caller
    /// renames it on a true result.
    /// </summary>
    class RenameRefPointViewModel : DialogViewModel
    {
        private string _name;
        private RelayCommand _applyCommand;
        private RelayCommand _closeCommand;

        public RenameRefPointViewModel(string name)
        {
            // The field is set directly, so no change notification is raised before the view
            // binds.
            _name = name;
        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        public ICommand ApplyCommand
        {
            get
            {
                // The second delegate gates Apply through CanApply, read each time the command's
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
                // A name made only of spaces still enables Apply; null or "" does not.
                return !string.IsNullOrEmpty(Name);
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
