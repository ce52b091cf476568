/*
 * Backs a dialog that chooses a matrix type and a target directory. Matrix types are loaded by id
 * from the wrapper's export-transformation settings, and the first one is preselected. The
 * directory starts unset and is filled by the folder browser. Apply and Close only set
 * DialogResult, which WindowBase copies onto the window to close it, so the caller reads
 * SelectedMatrixType and Directory itself.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using MultiRegistration.ViewModels.General;
using System.Windows.Forms;

namespace MultiRegistration.ViewModels
{
    class ExportTransformationsViewModel : DialogViewModel
    {
        private string _directory;
        private MatrixTypeViewModel _selectedMatrixType;
        private RelayCommand _selectDirCommand;
        private RelayCommand _applyCommand;
        private RelayCommand _closeCommand;

        public ExportTransformationsViewModel()
        {
            MatrixTypes = new ObservableCollection<MatrixTypeViewModel>();
            var list = new Dictionary<uint, string>();
            // The wrapper fills the dictionary through ref; its keys become MatrixTypeViewModel
            // ids and its values the shown names.
            MultiRegistrationMain.Wrapper.getExportTransformationSettings(ref list);
            foreach (var p in list)
            {
                MatrixTypes.Add(new MatrixTypeViewModel(p.Key, p.Value));
            }
            // Null when the wrapper reports no types, which keeps Apply disabled.
            SelectedMatrixType = MatrixTypes.FirstOrDefault();
        }

        public string Directory
        {
            get { return _directory; }
            set
            {
                _directory = value;
                OnPropertyChanged("Directory");
            }
        }

        public ObservableCollection<MatrixTypeViewModel> MatrixTypes { get; private set; }
        public MatrixTypeViewModel SelectedMatrixType
        {
            get { return _selectedMatrixType; }
            set
            {
                _selectedMatrixType = value;
                OnPropertyChanged("SelectedMatrixType");
            }
        }

        public ICommand SelectDirCommand
        {
            get
            {
                // Built once on first read; after that the same command instance is returned.
                return _selectDirCommand ?? (_selectDirCommand = new RelayCommand(x => SelectDir()));
            }
        }
        /// <summary>
        /// Picks a folder; cancelling keeps the previous directory.
        /// </summary>
        private void SelectDir()
        {
            var dialog = new FolderBrowserDialog();
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Directory = dialog.SelectedPath;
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
                // An empty string counts as no directory, as does null before the first pick.
                return SelectedMatrixType != null && !string.IsNullOrEmpty(Directory);
            }
        }
        private void Apply()
        {
            // Accepts the dialog without exporting anything here.
            DialogResult = true;
        }

        public ICommand CloseCommand
        {
            get
            {
                // Close leaves Directory and the selection untouched; only the false result marks
                // the cancel.
                return _closeCommand ?? (_closeCommand = new RelayCommand(x => Close()));
            }
        }
        private void Close()
        {
            DialogResult = false;
        }
    }
}
