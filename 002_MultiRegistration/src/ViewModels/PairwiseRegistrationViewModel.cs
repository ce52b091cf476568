/*
 * Lets the user pick one cluster from the list it is given, with the first cluster preselected.
 * Apply is offered only while a cluster is selected, and either command ends the dialog through
 * DialogResult.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using MultiRegistration.ViewModels.General;

namespace MultiRegistration.ViewModels
{
    /// <summary>
    /// Offers the clusters of groups that can be registered pairwise; the caller registers the
    /// SelectedCluster after a true result.
    /// </summary>
    class PairwiseRegistrationViewModel : DialogViewModel
    {
        private ClusterViewModel _selectedCluster;
        private RelayCommand _applyCommand;
        private RelayCommand _closeCommand;

        public PairwiseRegistrationViewModel(List<ClusterViewModel> clusters)
        {
            // The caller's list object itself is stored, not a copy; later changes to it raise no
            // notification here.
            Clusters = clusters;
            // FirstOrDefault gives null for an empty list, which leaves Apply disabled; a null
            // list makes it throw ArgumentNullException.
            SelectedCluster = Clusters.FirstOrDefault();
        }

        public List<ClusterViewModel> Clusters { get; private set; }
        public ClusterViewModel SelectedCluster
        {
            get { return _selectedCluster; }
            set
            {
                _selectedCluster = value;
                OnPropertyChanged("SelectedCluster");
            }
        }

        public ICommand ApplyCommand
        {
            get
            {
                // CanApply is read again only when WPF's CommandManager suggests a requery, not
                // directly when SelectedCluster is set.
                return _applyCommand ?? (_applyCommand = new RelayCommand(
                                                             x => Apply(),
                                                             x => CanApply));
            }
        }

        public bool CanApply
        {
            get
            {
                return SelectedCluster != null;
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
            // False means SelectedCluster is to be ignored, whatever it holds.
            DialogResult = false;
        }
    }
}
