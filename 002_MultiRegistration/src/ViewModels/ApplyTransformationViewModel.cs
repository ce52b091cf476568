/*
 * Backs a dialog that picks one point cloud. The list is filled from the wrapper's
 * apply-transformation settings, keyed by id, and the first entry is preselected. Apply and Close
 * only set DialogResult to true or false. WindowBase copies that value onto the window, which ends
 * the dialog, and the choice stays readable in SelectedPointCloud afterwards.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using MultiRegistration.Properties;
using MultiRegistration.ViewModels.General;

namespace MultiRegistration.ViewModels
{
    internal class ApplyTransformationViewModel : DialogViewModel
    {
        private PointCloudViewModel _selectedPointCloud;
        private RelayCommand _applyCommand;
        private RelayCommand _closeCommand;

        public ApplyTransformationViewModel()
        {
            PointClouds = new ObservableCollection<PointCloudViewModel>();
            var list = new Dictionary<uint, string>();
            MultiRegistrationMain.Wrapper.getApplyTransformationSettings(ref list);
            foreach (var p in list)
            {
                PointClouds.Add(new PointCloudViewModel(p.Key, p.Value));
            }
            // FirstOrDefault gives null when the wrapper returns no entries, which keeps CanApply
            // false.
            SelectedPointCloud = PointClouds.FirstOrDefault();
        }

        public ObservableCollection<PointCloudViewModel> PointClouds { get; private set; }
        public PointCloudViewModel SelectedPointCloud
        {
            get { return _selectedPointCloud; }
            set
            {
                _selectedPointCloud = value;
                OnPropertyChanged("SelectedPointCloud");
            }
        }

        public ICommand ApplyCommand
        {
            get
            {
                // The command is built on the first read and then reused; its can-execute check
                // reads CanApply each time it is queried, so it always sees the current selection.
                return _applyCommand ?? (_applyCommand = new RelayCommand(
                                                             x => Apply(),
                                                             x => CanApply));
            }
        }

        public bool CanApply
        {
            get
            {
                return SelectedPointCloud != null;
            }
        }
        private void Apply()
        {
            // No work is done here; true closes the dialog as accepted.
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
