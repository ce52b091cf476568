/*
 * The constructor asks the wrapper for an id-to-name list of groups and wraps each entry in a
 * GroupViewModel in FromGroups. AddCommand and RemoveCommand move the selected items from one list
 * to the other, and each is enabled only while its source list has a selection. ApplyCommand is
 * enabled once ToGroups holds at least one group; it clears their selection and sets DialogResult
 * to true. CloseCommand sets it to false. After a true result, ToGroupsIds gives the chosen ids in
 * the order they sit in ToGroups.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using MultiRegistration.ViewModels.General;
using NPC;

namespace MultiRegistration.ViewModels
{
    /// <summary>
    /// Moves groups between the ones available in the document (FromGroups) and the ones to take
    /// into the registration (ToGroups); the caller adds ToGroups after a true result.
    /// </summary>
    class SelectGroupsViewModel : DialogViewModel
    {
        private RelayCommand _addCommand;
        private RelayCommand _removeCommand;
        private RelayCommand _applyCommand;
        private RelayCommand _closeCommand;

        public SelectGroupsViewModel()
        {
            FromGroups = new ObservableCollection<GroupViewModel>();
            ToGroups = new ObservableCollection<GroupViewModel>();
            // The wrapper fills this dictionary by reference. Each key and value becomes the Id
            // and Name of a new GroupRefPoints.
            var list = new Dictionary<uint, string>();
            // The wrapper lists the groups of the document that are not yet in the registration.
            MultiRegistrationMain.Wrapper.getGroups(ref list);
            foreach (var p in list)
            {
                FromGroups.Add(new GroupViewModel(new GroupRefPoints { Id = p.Key, Name = p.Value }));
            }
        }

        public ObservableCollection<GroupViewModel> FromGroups { get; private set; }
        public ObservableCollection<GroupViewModel> ToGroups { get; private set; }

        public List<uint> ToGroupsIds
        {
            // Each read builds a new list, so changing the result does not affect ToGroups.
            get { return ToGroups.Select(group => group.Id).ToList(); }
        }

        public ICommand AddCommand
        {
            get
            {
                return _addCommand ?? (_addCommand = new RelayCommand(
                                                         x => Move(FromGroups, ToGroups),
                                                         x => FromGroups.Any(group => group.IsSelected)));
            }
        }

        public ICommand RemoveCommand
        {
            get
            {
                return _removeCommand ?? (_removeCommand = new RelayCommand(
                                                           x => Move(ToGroups, FromGroups),
                                                           x => ToGroups.Any(group => group.IsSelected)));
            }
        }

        /// <summary>
        /// Moves the selected groups; they arrive unselected.
        /// </summary>
        private static void Move(ObservableCollection<GroupViewModel> from, ObservableCollection<GroupViewModel> to)
        {
            // ToList takes a snapshot first, because removing from the collection while
            // enumerating the Where over it would throw.
            foreach (GroupViewModel group in from.Where(x => x.IsSelected).ToList())
            {
                from.Remove(group);
                // The selection is cleared before the move, so the destination does not enable its
                // own move command. For example, selecting two groups in FromGroups and running
                // Add leaves both in ToGroups unselected, and RemoveCommand stays disabled until
                // the user selects one there.
                group.IsSelected = false;
                to.Add(group);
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
                // A single group is enough to allow Apply.
                return ToGroups.Any();
            }
        }
        private void Apply()
        {
            // Groups selected in ToGroups would come to the panel selected.
            foreach (GroupViewModel group in ToGroups)
            {
                group.IsSelected = false;
            }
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
