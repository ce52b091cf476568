/*
 * Backs a dialog that collects a group name and an output folder. The folder comes from a Windows
 * Forms folder browser. Apply and Close only set DialogResult to true or false, which WindowBase
 * copies onto the window to end it. The entered values are left in the properties for whoever
 * opened the dialog.
 */
using System.Windows.Input;
using System.Windows.Forms;
using MultiRegistration.ViewModels.General;

namespace MultiRegistration.ViewModels
{
    class ExportPointsViewModel : DialogViewModel
    {
        private string _groupName;
        private string _outputDir;
        private RelayCommand _selectDirCommand;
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

        public string OutputDir
        {
            get { return _outputDir; }
            set
            {
                _outputDir = value;
                OnPropertyChanged("OutputDir");
            }
        }

        public ICommand SelectDirCommand
        {
            get
            {
                return _selectDirCommand ?? (_selectDirCommand = new RelayCommand(x => SelectDir()));
            }
        }
        private void SelectDir()
        {
            // Cancelling the browser leaves OutputDir as it was.
            var dialog = new FolderBrowserDialog();
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                OutputDir = dialog.SelectedPath;
            }
        }


        public ICommand ApplyCommand
        {
            get
            {
                return _applyCommand ?? (_applyCommand = new RelayCommand(
                                                             x => Apply(),
                                                             x => CanApply));
            }
        }

        public bool CanApply
        {
            get
            {
                // Both values start as null because no constructor sets them, so Apply stays
                // disabled until a name is typed and a folder chosen.
                return !string.IsNullOrEmpty(GroupName) && !string.IsNullOrEmpty(OutputDir);
            }
        }
        private void Apply()
        {
            // True marks the dialog as accepted; no export happens in this class.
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
