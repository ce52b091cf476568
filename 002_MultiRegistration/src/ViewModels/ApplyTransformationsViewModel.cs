/*
 * Backs a dialog that asks the wrapper to apply transformations, either in one call for everything
 * or for a chosen group and point cloud. It keeps the caller's group collection, loads point
 * clouds by id from the wrapper and preselects the first of each. When SameNames is set, Apply
 * calls the parameterless ApplyTransformations and ignores both selections; otherwise it passes
 * the selected ids. Apply never sets DialogResult, so the dialog stays open after applying and
 * only Close ends it.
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
    class ApplyTransformationsViewModel : DialogViewModel
    {
        private bool _sameNames;
        private GroupViewModel _selectedGroup;
        private PointCloudViewModel _selectedPointCloud;
        private RelayCommand _applyCommand;
        private RelayCommand _closeCommand;

        public ApplyTransformationsViewModel(ObservableCollection<GroupViewModel> groups)
        {
            SameNames = false;
            // The caller's collection instance is kept, not copied, so later changes to it show up
            // in the group list.
            Groups = groups;

            PointClouds = new ObservableCollection<PointCloudViewModel>();
            var list = new Dictionary<uint, string>();
            MultiRegistrationMain.Wrapper.getPointClouds(ref list);
            foreach (var p in list)
            {
                PointClouds.Add(new PointCloudViewModel(p.Key, p.Value));
            }

            SelectedGroup = Groups.FirstOrDefault();
            SelectedPointCloud = PointClouds.FirstOrDefault();
        }

        public bool SameNames
        {
            get { return _sameNames; }
            set
            {
                _sameNames = value;
                OnPropertyChanged("SameNames");
                // AreControlsEnabled is derived from SameNames, so its change is raised here too;
                // without it, bound controls would not switch on or off.
                OnPropertyChanged("AreControlsEnabled");
            }
        }

        public bool AreControlsEnabled
        {
            get
            {
                return !SameNames;
            }
        }

        public ObservableCollection<GroupViewModel> Groups { get; private set; }
        public GroupViewModel SelectedGroup
        {
            get { return _selectedGroup; }
            set
            {
                _selectedGroup = value;
                OnPropertyChanged("SelectedGroup");
            }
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
                return _applyCommand ?? (_applyCommand = new RelayCommand(
                                                             x => Apply(),
                                                             x => CanApply));
            }
        }

        public bool CanApply
        {
            get
            {
                // Both selections are required even when SameNames makes Apply ignore them.
                return SelectedGroup != null && SelectedPointCloud != null;
            }
        }
        private void Apply()
        {
            if (SameNames)
            {
                // A false return counts as failure and is reported in an error box; the dialog
                // remains open either way.
                if (!MultiRegistrationMain.Wrapper.ApplyTransformations())
                {
                    MessageBox.Show(Resources.MessageBox_ApplyTransformations, Resources.MessageBox_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                // Passes the selected group's id first and the point cloud's id second.
                if (!MultiRegistrationMain.Wrapper.ApplyTransformation(SelectedGroup.Id, SelectedPointCloud.Id))
                {
                    MessageBox.Show(Resources.MessageBox_ApplyTransformations, Resources.MessageBox_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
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
