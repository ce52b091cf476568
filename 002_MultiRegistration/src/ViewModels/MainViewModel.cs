using MultiRegistration.ViewModels.General;
using MultiRegistration.Views;
using NPC;
using RCSProject;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows.Data;
using System.Windows.Input;

namespace MultiRegistration.ViewModels
{
    /// <summary>
    /// View model for the registration panel. Groups and RefPoints mirror state held by
    /// MultiRegistrationMain.Wrapper. Every edit goes to the wrapper first, and the wrapper's
    /// returned ID lists are then copied into the view-model flags. The Make* helpers overwrite the
    /// flag on every item, so each list the wrapper returns must be the complete current set, not a
    /// change list.
    /// </summary>
    internal class MainViewModel : ViewModelBase
    {
        private int _selectedTabIndex;
        private int _groupsGroupBy;
        private int _refPointsGroupBy;

        /// <summary>
        /// Both collections are created once and never replaced. The CollectionViewSources below
        /// bind to these instances, so replacing them would leave the views pointing at stale
        /// collections.
        /// </summary>
        private readonly ObservableCollection<GroupViewModel> _groups;
        private readonly ObservableCollection<RefPointViewModel> _refPoints;
        /// <summary>
        /// Sorting and grouping for the grids are driven through these view sources. GroupsGroupBy
        /// and RefPointsGroupBy rebuild their descriptions.
        /// </summary>
        private readonly CollectionViewSource _groupsCollection;
        private readonly CollectionViewSource _refPointsCollection;
        
        // Groups columns widths
        private int _unusedGroupsColumnWidth = 150;
        /// <summary>
        /// These are the widths the user last gave each column. The Width getters return 0 instead
        /// while the grid is grouped by that column.
        /// </summary>
        private int _disabledGroupsColumnWidth = 150;
        private int _baseGroupsColumnWidth = 150;
        private int _visibleGroupsColumnWidth = 150;
        
        // Reference points columns widths
        private int _nameRefPointsColumnWidth = 150;
        private int _groupNameRefPointsColumnWidth = 150;
        private int _unusedRefPointsColumnWidth = 100;
        private int _disabledRefPointsColumnWidth = 70;
        private int _baseRefPointsColumnWidth = 70;

        #region Constructors

        public MainViewModel()
        {
            // Both expanders start open. FoldAll and UnfoldAll later change these flags and raise
            // the change notification themselves, because the auto-properties do not.
            AreAllGroupsExpandedOnGroupsTab = true;
            AreAllGroupsExpandedOnRefPointsTab = true;
            IsGroupsLoaded = false;
            IsRegistrationComplete = false;

            // Create collections of Groups and Reference points
            _groups = new ObservableCollection<GroupViewModel>();
            _refPoints = new ObservableCollection<RefPointViewModel>();

            // The initial sort matches what the GroupBy setters add as their trailing sort when
            // nothing is grouped (value 0). This keeps the first display consistent with later
            // resets.
            _groupsCollection = new CollectionViewSource { Source = Groups };
            GroupsCollection.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));

            // Reference points start sorted by Name, then GroupName. Points that share a name
            // across groups therefore appear next to each other.
            _refPointsCollection = new CollectionViewSource {Source = RefPoints};
            RefPointsCollection.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
            RefPointsCollection.SortDescriptions.Add(new SortDescription("GroupName", ListSortDirection.Ascending));

            // Initialize commands

            _identifyUnnamedRefPointsForGroupsCommand =
                new RelayCommand(x => IdentifyUnnamedRefPointsForGroups(), x => CanIdentifyUnnamedRefPointsForGroups());
            _aboutRegistrationCommand = new RelayCommand(x => AboutRegistration());
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets index of selected tabs in the form (0 - Groups, 1 - Reference points)
        /// </summary>
        public int SelectedTabIndex
        {
            get { return _selectedTabIndex; }
            set 
            { 
                // IsGroupsTabActivated and IsRefPointsTabActivated are derived from this index, so
                // they must be re-announced here. Otherwise bindings and CanFoldAll would keep
                // stale values.
                _selectedTabIndex = value; 
                OnPropertyChanged(() => SelectedTabIndex);
                OnPropertyChanged(() => IsGroupsTabActivated);
                OnPropertyChanged(() => IsRefPointsTabActivated);
            }
        }

        /// <summary>
        /// Gets if tab with Groups is activated
        /// </summary>
        public bool IsGroupsTabActivated
        {
            get { return (SelectedTabIndex == 0); }
        }

        /// <summary>
        /// Gets if tab with Reference points is activated
        /// </summary>
        public bool IsRefPointsTabActivated
        {
            get { return (SelectedTabIndex == 1); }
        }
        
        /// <summary>
        /// Gets or sets actual grouping of groups (used for setting GroupBy and SortBy for CollectionViewSource)
        /// </summary>
        public int GroupsGroupBy 
        { 
            get { return _groupsGroupBy; }
            set
            {
                // Value 0 means no grouping. Values 2 to 5 group by Unused, Disabled, IsBase and
                // IsVisible. Any other value just sorts by Name.
                _groupsGroupBy = value;
                OnPropertyChanged(() => GroupsGroupBy);
                // Every width and visibility property reads GroupsGroupBy, so all of them are
                // re-announced. The column that is being grouped on collapses to width 0.
                OnPropertyChanged(() => CanSortGroups);
                OnPropertyChanged(() => UnusedGroupsColumnWidth);
                OnPropertyChanged(() => UnusedGroupsColumnVisibility);
                OnPropertyChanged(() => DisabledGroupsColumnWidth);
                OnPropertyChanged(() => DisabledGroupsColumnVisibility);
                OnPropertyChanged(() => BaseGroupsColumnWidth);
                OnPropertyChanged(() => BaseGroupsColumnVisibility);
                OnPropertyChanged(() => VisibleGroupsColumnWidth);
                OnPropertyChanged(() => VisibleGroupsColumnVisibility);

                // Unselect groups
                DeselectGroups();

                // Set new GroupBy and SortBy
                GroupsCollection.GroupDescriptions.Clear();
                GroupsCollection.SortDescriptions.Clear();
                switch (GroupsGroupBy)
                {
                    case 2:
                        // The flag is sorted descending before grouping, so the "true" group comes
                        // first. Sorting first also keeps each group's rows contiguous.
                        GroupsCollection.SortDescriptions.Add(new SortDescription("Unused", ListSortDirection.Descending));
                        GroupsCollection.GroupDescriptions.Add(new PropertyGroupDescription("Unused"));
                        break;
                    case 3:
                        GroupsCollection.SortDescriptions.Add(new SortDescription("Disabled", ListSortDirection.Descending));
                        GroupsCollection.GroupDescriptions.Add(new PropertyGroupDescription("Disabled"));
                        break;
                    case 4:
                        GroupsCollection.SortDescriptions.Add(new SortDescription("IsBase", ListSortDirection.Descending));
                        GroupsCollection.GroupDescriptions.Add(new PropertyGroupDescription("IsBase"));
                        break;
                    case 5:
                        GroupsCollection.SortDescriptions.Add(new SortDescription("IsVisible", ListSortDirection.Descending));
                        GroupsCollection.GroupDescriptions.Add(new PropertyGroupDescription("IsVisible"));
                        break;
                }
                // Name is always the last sort key, so rows inside each group, or the whole list
                // when ungrouped, are ordered by name.
                GroupsCollection.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
            }
        }

        /// <summary>
        /// Gets if groups can be sorted by users
        /// </summary>
        public bool CanSortGroups
        {
            // User column sorting is allowed only when ungrouped, since a header click would
            // replace the sort that keeps groups contiguous.
            get { return (GroupsGroupBy == 0); }
        }

        /// <summary>
        /// Gets or sets actual grouping of reference points (used for setting GroupBy and SortBy for CollectionViewSource)
        /// </summary>
        public int RefPointsGroupBy 
        { 
            get { return _refPointsGroupBy; }
            set
            {
                // Value 0 means no grouping. 2 groups by Name, 3 by GroupName, 4 by Unused, 5 by
                // Disabled and 6 by IsBase.
                _refPointsGroupBy = value;
                OnPropertyChanged(() => RefPointsGroupBy);
                OnPropertyChanged(() => CanSortRefPoints);
                OnPropertyChanged(() => NameRefPointsColumnWidth);
                OnPropertyChanged(() => NameRefPointsColumnVisibility);
                OnPropertyChanged(() => GroupNameRefPointsColumnWidth);
                OnPropertyChanged(() => GroupNameRefPointsColumnVisibility);
                OnPropertyChanged(() => UnusedRefPointsColumnWidth);
                OnPropertyChanged(() => UnusedRefPointsColumnVisibility);
                OnPropertyChanged(() => DisabledRefPointsColumnWidth);
                OnPropertyChanged(() => DisabledRefPointsColumnVisibility);
                OnPropertyChanged(() => BaseRefPointsColumnWidth);
                OnPropertyChanged(() => BaseRefPointsColumnVisibility);

                // Unselect points
                DeselectRefPoints();

                // Set new GroupBy and SortBy
                RefPointsCollection.GroupDescriptions.Clear();
                RefPointsCollection.SortDescriptions.Clear();
                switch (RefPointsGroupBy)
                {
                    case 2:
                        // There is no sort of its own here. The trailing Name sort added after the
                        // switch orders the Name groups.
                        RefPointsCollection.GroupDescriptions.Add(new PropertyGroupDescription("Name"));
                        break;
                    case 3:
                        // GroupName is sorted first and Name second. The method then returns early
                        // so the trailing Name/GroupName pair is not appended; that pair would
                        // make Name the tie-breaker after GroupName a second time.
                        RefPointsCollection.SortDescriptions.Add(new SortDescription("GroupName", ListSortDirection.Ascending));
                        RefPointsCollection.GroupDescriptions.Add(new PropertyGroupDescription("GroupName"));
                        RefPointsCollection.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
                        return;
                    case 4:
                        // The flag is sorted descending so the "true" group is shown first. Name
                        // and GroupName follow as tie-breakers after the switch.
                        RefPointsCollection.SortDescriptions.Add(new SortDescription("Unused", ListSortDirection.Descending));
                        RefPointsCollection.GroupDescriptions.Add(new PropertyGroupDescription("Unused"));
                        break;
                    case 5:
                        RefPointsCollection.SortDescriptions.Add(new SortDescription("Disabled", ListSortDirection.Descending));
                        RefPointsCollection.GroupDescriptions.Add(new PropertyGroupDescription("Disabled"));
                        break;
                    case 6:
                        RefPointsCollection.SortDescriptions.Add(new SortDescription("IsBase", ListSortDirection.Descending));
                        RefPointsCollection.GroupDescriptions.Add(new PropertyGroupDescription("IsBase"));
                        break;
                }
                // Name, then GroupName, is the default order. It matches the order set in the
                // constructor.
                RefPointsCollection.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
                RefPointsCollection.SortDescriptions.Add(new SortDescription("GroupName", ListSortDirection.Ascending));
            }
        }

        /// <summary>
        /// Gets if reference points can be sorted by users
        /// </summary>
        public bool CanSortRefPoints
        {
            // User column sorting is allowed only while the points are not grouped.
            get { return (RefPointsGroupBy == 0); }
        }

        /// <summary>
        /// Gets or sets whether the group expanders on the groups tab are expanded
        /// </summary>
        public bool AreAllGroupsExpandedOnGroupsTab { get; set; }

        /// <summary>
        /// Gets or sets whether the group expanders on the reference points tab are expanded
        /// </summary>
        public bool AreAllGroupsExpandedOnRefPointsTab { get; set; }

        /// <summary>
        /// Gets or sets if groups are loaded
        /// </summary>
        public bool IsGroupsLoaded { get; set; }

        /// <summary>
        /// Gets or sets if registration was complete already
        /// </summary>
        public bool IsRegistrationComplete { get; set; }

        /// <summary>
        /// Gets list of groups
        /// </summary>
        public ObservableCollection<GroupViewModel> Groups
        {
            get { return _groups; }
        }

        /// <summary>
        /// Gets list of selected groups
        /// </summary>
        public IList<GroupViewModel> SelectedGroups
        {
            get
            {
                // This is a new snapshot list on every read. Callers that read it several times
                // within one action get separate lists, each reflecting IsSelected at the moment
                // of that read.
                return Groups.Where(x => x.IsSelected).ToList();
            }
        }

        /// <summary>
        /// Gets list of IDs of selected groups
        /// </summary>
        public List<uint> SelectedGroupsIds
        {
            get
            {
                // The IDs are recomputed from the current selection on every access. After
                // RefreshCollections deselects everything, this returns an empty list.
                return SelectedGroups.Select(group => group.Id).ToList();
            }
        }

        /// <summary>
        /// List of reference points
        /// </summary>
        public ObservableCollection<RefPointViewModel> RefPoints
        {
            get { return _refPoints; }
        }

        /// <summary>
        /// Gets list of selected reference points
        /// </summary>
        public IList<RefPointViewModel> SelectedRefPoints
        {
            get
            {
                return RefPoints.Where(x => x.IsSelected).ToList();
            }
        }

        /// <summary>
        /// Gets list of IDs of selected reference points
        /// </summary>
        public List<uint> SelectedRefPointsIds
        {
            get
            {
                return SelectedRefPoints.Select(point => point.Id).ToList();
            }
        }

        /// <summary>
        /// Gets the CollectionViewSource for groups
        /// </summary>
        public CollectionViewSource GroupsCollection
        {
            get { return _groupsCollection; }
        }

        /// <summary>
        /// Gets the CollectionViewSource for reference points
        /// </summary>
        public CollectionViewSource RefPointsCollection
        {
            get { return _refPointsCollection; }
        }

        /// <summary>
        /// Gets or sets width of column Unused of DataGrid with groups (while the column is visible)
        /// </summary>
        public int UnusedGroupsColumnWidth
        {
            get
            {
                // The stored width is kept while the value 0 is reported, so the user's width
                // comes back when grouping switches away from this column.
                return (GroupsGroupBy == 2) ? 0 : _unusedGroupsColumnWidth;
            }
            set
            {
                _unusedGroupsColumnWidth = value;
                OnPropertyChanged(() => UnusedGroupsColumnWidth);
                // Only this setter also re-announces visibility. The other width setters notify
                // only their width.
                OnPropertyChanged(() => UnusedGroupsColumnVisibility);
            }
        }

        /// <summary>
        /// Gets value of visibility the Unused column of DataGrid with groups
        /// </summary>
        public Visibility UnusedGroupsColumnVisibility
        {
            get
            {
                return (GroupsGroupBy == 2) ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        /// <summary>
        /// Gets or sets width of column Disabled of DataGrid with groups
        /// </summary>
        public int DisabledGroupsColumnWidth
        {
            get
            {
                return (GroupsGroupBy == 3) ? 0 : _disabledGroupsColumnWidth;
            }
            set
            {
                _disabledGroupsColumnWidth = value;
                OnPropertyChanged(() => DisabledGroupsColumnWidth);
            }
        }

        /// <summary>
        /// Gets value of visibility the Disabled column of DataGrid with groups
        /// </summary>
        public Visibility DisabledGroupsColumnVisibility
        {
            get
            {
                return (GroupsGroupBy == 3) ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        /// <summary>
        /// Gets or sets width of column Base of DataGrid with groups
        /// </summary>
        public int BaseGroupsColumnWidth
        {
            get
            {
                return (GroupsGroupBy == 4) ? 0 : _baseGroupsColumnWidth;
            }
            set
            {
                _baseGroupsColumnWidth = value;
                OnPropertyChanged(() => BaseGroupsColumnWidth);
            }
        }

        /// <summary>
        /// Gets value of visibility the Base column of DataGrid with groups
        /// </summary>
        public Visibility BaseGroupsColumnVisibility
        {
            get
            {
                return (GroupsGroupBy == 4) ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        /// <summary>
        /// Gets or sets width of column Visible of DataGrid with groups
        /// </summary>
        public int VisibleGroupsColumnWidth
        {
            get
            {
                return (GroupsGroupBy == 5) ? 0 : _visibleGroupsColumnWidth;
            }
            set
            {
                _visibleGroupsColumnWidth = value;
                OnPropertyChanged(() => VisibleGroupsColumnWidth);
            }
        }

        /// <summary>
        /// Gets value of visibility the Visible column of DataGrid with groups
        /// </summary>
        public Visibility VisibleGroupsColumnVisibility
        {
            get
            {
                return (GroupsGroupBy == 5) ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        /// <summary>
        /// Gets or sets width of column Name of DataGrid with reference points
        /// </summary>
        public int NameRefPointsColumnWidth
        {
            get
            {
                return (RefPointsGroupBy == 2) ? 0 : _nameRefPointsColumnWidth;
            }
            set
            {
                _nameRefPointsColumnWidth = value;
                OnPropertyChanged(() => NameRefPointsColumnWidth);
            }
        }

        /// <summary>
        /// Gets or sets visibility of column Name of DataGrid with reference points
        /// </summary>
        public Visibility NameRefPointsColumnVisibility
        {
            get
            {
                return (RefPointsGroupBy == 2) ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        /// <summary>
        /// Gets or sets width of column Group name of DataGrid with reference points
        /// </summary>
        public int GroupNameRefPointsColumnWidth
        {
            get
            {
                return (RefPointsGroupBy == 3) ? 0 : _groupNameRefPointsColumnWidth;
            }
            set
            {
                _groupNameRefPointsColumnWidth = value;
                OnPropertyChanged(() => GroupNameRefPointsColumnWidth);
            }
        }

        /// <summary>
        /// Gets or sets visibility of column Group name of DataGrid with reference points
        /// </summary>
        public Visibility GroupNameRefPointsColumnVisibility
        {
            get
            {
                return (RefPointsGroupBy == 3) ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        /// <summary>
        /// Gets or sets width of column Unused of DataGrid with reference points (while the column is visible)
        /// </summary>
        public int UnusedRefPointsColumnWidth
        {
            get
            {
                return (RefPointsGroupBy == 4) ? 0 : _unusedRefPointsColumnWidth;
            }
            set
            {
                _unusedRefPointsColumnWidth = value;
                OnPropertyChanged(() => UnusedRefPointsColumnWidth);
            }
        }

        /// <summary>
        /// Gets or sets visibility of column Unused of DataGrid with reference points
        /// </summary>
        public Visibility UnusedRefPointsColumnVisibility
        {
            get
            {
                return (RefPointsGroupBy == 4) ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        /// <summary>
        /// Gets or sets width of column Disabled of DataGrid with reference points
        /// </summary>
        public int DisabledRefPointsColumnWidth
        {
            get
            {
                return (RefPointsGroupBy == 5) ? 0 : _disabledRefPointsColumnWidth;
            }
            set
            {
                _disabledRefPointsColumnWidth = value;
                OnPropertyChanged(() => DisabledRefPointsColumnWidth);
            }
        }

        /// <summary>
        /// Gets or sets visibility of column Disabled of DataGrid with reference points
        /// </summary>
        public Visibility DisabledRefPointsColumnVisibility
        {
            get
            {
                return (RefPointsGroupBy == 5) ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        /// <summary>
        /// Gets or sets width of column Base of DataGrid with reference points
        /// </summary>
        public int BaseRefPointsColumnWidth
        {
            get
            {
                return (RefPointsGroupBy == 6) ? 0 : _baseRefPointsColumnWidth;
            }
            set
            {
                _baseRefPointsColumnWidth = value;
                OnPropertyChanged(() => BaseRefPointsColumnWidth);
            }
        }

        /// <summary>
        /// Gets or sets visibility of column Base of DataGrid with reference points
        /// </summary>
        public Visibility BaseRefPointsColumnVisibility
        {
            get
            {
                return (RefPointsGroupBy == 6) ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Gets the command for adding groups for registration
        /// </summary>
        public ICommand SelectGroupsCommand
        {
            get
            {
                // Commands are created on first access and then reused, so WPF sees the same
                // ICommand instance for every binding.
                return _selectGroupsCommand ?? (_selectGroupsCommand = new RelayCommand(
                           x => SelectGroups(), x => CanSelectGroups));
            }
        }
        private RelayCommand _selectGroupsCommand;

        /// <summary>
        /// Gets whether user can select groups for registration
        /// </summary>
        public bool CanSelectGroups
        {
            get 
            {
                // Adding groups is blocked once a registration has completed. ResetRegistration
                // clears that state again.
                return (!IsRegistrationComplete);
            }
        }

        /// <summary>
        /// Opens a dialog with available groups
        /// </summary>
        private void SelectGroups()
        {
            // Nothing changes unless the dialog returns true and at least one group was chosen.
            SelectGroupsDialog dialog = new SelectGroupsDialog();
            bool? result = dialog.ShowDialog();
            if (result == true)
            {
                SelectGroupsViewModel vm = (SelectGroupsViewModel)dialog.DataContext;
                if (vm.ToGroups.Any())
                {
                    // Add new groups to the Groups collection
                    vm.ToGroups.ToList().ForEach(x => Groups.Add(x));

                    // Add all reference points from new groups to the RefPoints collection
                    List<uint> unusedGroups = new List<uint>();
                    List<uint> unusedPoints = new List<uint>();
                    // The wrapper also reports which groups and points it now treats as unused.
                    List<RefPoint> points = MultiRegistrationMain.Wrapper.getRefPoints(vm.ToGroupsIds, ref unusedGroups, ref unusedPoints);
                    points.ForEach(x =>
                    {
                        GroupViewModel group = Groups.First(y => y.Id == x.GroupId);
                        // GroupName is copied from the group as it is at load time.
                        // RenameGroupForPoints keeps this copy in step after renames.
                        RefPointViewModel refPoint = new RefPointViewModel(x, group)
                                                     {
                                                         GroupName = group.Name
                                                     };
                        RefPoints.Add(refPoint);
                        group.AddRefPoint(refPoint);
                    });

                    // Set all groups and points as unused
                    MakeGroupsUnused(unusedGroups);
                    MakeRefPointsUnused(unusedPoints);

                    // Once set, this flag is never cleared here, even when all groups are later
                    // deleted.
                    IsGroupsLoaded = true;
                }
            }
        }
        
        /// <summary>
        /// Gets the command for Register
        /// </summary>
        public ICommand RegisteCommand
        {
            get
            {
                // CanRegister requires loaded groups, at least one group in the list, and no
                // completed registration.
                return _registerCommand ?? (_registerCommand = new RelayCommand(
                           x => Register(), x => CanRegister));
            }
        }
        private RelayCommand _registerCommand;

        /// <summary>
        /// Gets whether user can Register
        /// </summary>
        public bool CanRegister
        {
            get
            {
                return (!IsRegistrationComplete && IsGroupsLoaded && Groups.Count > 0);
            }
        }

        /// <summary>
        /// Registers the given groups
        /// </summary>
        private void Register()
        {
            RegistrationViewModel viewmodel = new RegistrationViewModel();
            RegistrationDialog dialog = new RegistrationDialog(viewmodel);
            bool? result = dialog.ShowDialog();
            if (result == true)
            {
                // The wrapper fills this map with a per-point error keyed by point ID. The values
                // are copied only when registration succeeds.
                Dictionary<uint, double> errors = new Dictionary<uint, double>();
                // A null result means the user cancelled somewhere along the way. In that case
                // nothing is reported and the state stays as it was.
                bool? registrationResult = null;
                
                // Iterative registration
                if (viewmodel.IsIterativeRegistrationSelected)
                {
                    registrationResult = IterativeRegistration(ref errors);
                }

                // Pairwise registration
                else if (viewmodel.IsPairwiseRegistrationSelected)
                {
                    registrationResult = PairwiseRegistration(ref errors);
                }
                
                if (registrationResult != null)
                {
                    // Registration is successful
                    if (registrationResult.Value)
                    {
                        // Set errors of reference points
                        foreach (KeyValuePair<uint, double> error in errors)
                        {
                            // IDs the wrapper reports that are not in RefPoints are skipped
                            // silently.
                            RefPointViewModel refPoint = RefPoints.FirstOrDefault(x => x.Id == error.Key);
                            if (refPoint != null)
                            {
                                refPoint.Error = error.Value;
                            }
                        }
                        // This is set before the identification prompt below, which needs a
                        // completed registration.
                        IsRegistrationComplete = true;

                        if (MultiRegistrationMain.Wrapper.isThereUnnamedRefsAfterReg())
                        {
                            // This flag enables GetIdentifiedRefPointsCommand later, but only
                            // while registration stays complete and the user has not chosen to
                            // re-register after a rename.
                            _isIdentifiedRefPoints = true;

                            // Do you want to identify unnamed reference points?
                            if (MessageBox.Show(Properties.Resources.Message_IdentityUnnamedRefPoints, Properties.Resources.MessageBox_IdentityUnnamedRefPoints, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                            {
                                // This may call Register again from inside itself if the user
                                // accepts re-registration after a rename.
                                GetIdentifiedRefPoints();
                            }
                        }
                        else
                        {
                            _isIdentifiedRefPoints = false;
                        }
                    }
                    // Error during the registration
                    else
                    {
                        MessageBox.Show(Properties.Resources.MessageBox_RegistrationError, Properties.Resources.MessageBox_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Starts iterative registration
        /// </summary>
        private bool? IterativeRegistration(ref Dictionary<uint, double> errors)
        {
            IterativeRegistrationViewModel viewmodel = new IterativeRegistrationViewModel();
            IterativeRegistrationDialog dialog = new IterativeRegistrationDialog(viewmodel);
            bool? result = dialog.ShowDialog();
            if (result == true)
            {
                // Nothing runs unless the settings dialog is confirmed. Cancelling returns null,
                // which Register treats as "do nothing".
                return MultiRegistrationMain.Wrapper.startIterativeRegistration(viewmodel.MaximumNumberOfIterations, viewmodel.CriterionForStopping, ref errors);
            }
            return null;
        }

        /// <summary>
        /// Starts pairwise registration
        /// </summary>
        private bool? PairwiseRegistration(ref Dictionary<uint, double> errors)
        {
            // A first pairwise attempt is made on the current setup. Clusters are looked at only
            // if that attempt fails.
            bool registrationResult = MultiRegistrationMain.Wrapper.startPairwiseRegistration(ref errors);
            if (!registrationResult)
            {
                // Get clusters of groups
                Dictionary<uint, List<uint>> clusters = new Dictionary<uint, List<uint>>();
                MultiRegistrationMain.Wrapper.getPairwiseRegistrationClusters(ref clusters);

                // Pairwise registration isn't possible
                if (clusters == null || clusters.Count == 0)
                {
                    if (MessageBox.Show(Properties.Resources.Message_PairwiseRegistrationImpossible, Properties.Resources.MessageBox_Warning, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        return IterativeRegistration(ref errors);
                    }
                    else
                    {
                        return null;
                    }
                }
                // Pairwise registration is possible
                else
                {
                    // Each cluster is shown with the Groups view models whose IDs it lists. IDs
                    // not present in Groups are left out of the dialog.
                    PairwiseRegistrationViewModel viewmodel = new PairwiseRegistrationViewModel(clusters.Select(cluster => new ClusterViewModel(cluster.Key, Groups.Where(x => cluster.Value.Contains(x.Id)))).ToList());
                    PairwiseRegistrationDialog dialog = new PairwiseRegistrationDialog(viewmodel);
                    bool? dialogResult = dialog.ShowDialog();
                    if (dialogResult == true)
                    {
                        // Disable all groups outside the selected cluster
                        uint clusterId = viewmodel.SelectedCluster.Id;
                        List<uint> disabledPoints = new List<uint>();
                        List<uint> unusedGroups = new List<uint>(); 
                        List<uint> unusedPoints = new List<uint>(); 
                        // The wrapper disables every group outside the chosen cluster. Its lists
                        // then replace the Disabled and Unused flags of all points and groups
                        // before the second attempt.
                        MultiRegistrationMain.Wrapper.disableAllButThisCluster(clusterId, ref disabledPoints, ref unusedGroups, ref unusedPoints);
                        MakeRefPointsDisabled(disabledPoints);
                        MakeGroupsUnused(unusedGroups);
                        MakeRefPointsUnused(unusedPoints);
                        // Start pairwise registration
                        registrationResult = MultiRegistrationMain.Wrapper.startPairwiseRegistration(ref errors);
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            // The value returned here is true from a first attempt that succeeded, or the result
            // of the cluster retry.
            return registrationResult;
        }

        /// <summary>
        /// Gets the command for resetting registration
        /// </summary>
        public ICommand ResetRegistrationCommand
        {
            get
            {
                return _resetRegistrationCommand ?? (_resetRegistrationCommand = new RelayCommand(
                           x => ResetRegistration(), x => CanResetRegistration));
            }
        }
        private RelayCommand _resetRegistrationCommand;

        /// <summary>
        /// Gets whether user can reset registration
        /// </summary>
        public bool CanResetRegistration
        {
            get
            {
                return IsRegistrationComplete;
            }
        }

        /// <summary>
        /// Resets the last registration
        /// </summary>
        private void ResetRegistration()
        {
            // The wrapper is reset first. Errors are then set to NaN, so the grid shows no error
            // until the next successful registration.
            MultiRegistrationMain.Wrapper.resetRegistration();
            foreach (var point in RefPoints)
            {
                point.Error = Double.NaN;
            }
            IsRegistrationComplete = false;
        }

        /// <summary>
        /// Gets the command for Information
        /// </summary>
        public ICommand InformationCommand
        {
            get
            {
                return _informationCommand ?? (_informationCommand = new RelayCommand(
                           x => Information(), x => CanInformation));
            }
        }
        private RelayCommand _informationCommand;

        /// <summary>
        /// Gets whether user can Information
        /// </summary>
        public bool CanInformation
        {
            get
            {
                return IsRegistrationComplete;
            }
        }

        /// <summary>
        /// Shows information about last registration
        /// </summary>
        private void Information()
        {
            InformationDialog dialog = new InformationDialog(MultiRegistrationMain.Wrapper.getRegistrationInfo());
            dialog.ShowDialog();
        }

        /// <summary>
        /// Gets the command for identifying of unnamed reference points using groups already merged
        /// </summary>
        public ICommand GetIdentifiedRefPointsCommand
        {
            get
            {
                return _getIdentifiedRefPointsCommand ?? (_getIdentifiedRefPointsCommand = new RelayCommand(
                    x => GetIdentifiedRefPoints(), x => CanGetIdentifiedRefPoints()));
            }
        }
        private RelayCommand _getIdentifiedRefPointsCommand;
        private bool _isIdentifiedRefPoints;
        private bool _wasRefPointsRenamed;

        /// <summary>
        /// Gets whether user can get reference points from already merged groups
        /// </summary>
        private bool CanGetIdentifiedRefPoints()
        {
            // Identification after registration is offered only if unnamed points remained after
            // it and the user has not already renamed points and re-registered.
            return IsRegistrationComplete && _isIdentifiedRefPoints && !_wasRefPointsRenamed;
        }

        /// <summary>
        /// Identifies unnamed reference points from already merged groups
        /// </summary>
        private void GetIdentifiedRefPoints()
        {
            IdentifyRefPointsAfterRegDialog dialog = new IdentifyRefPointsAfterRegDialog();
            bool? dialogResult = dialog.ShowDialog();
            if (dialogResult == true)
            {
                IdentifyRefPointsAfterRegViewModel vm = dialog.DataContext as IdentifyRefPointsAfterRegViewModel;
                // If the dialog's DataContext is not the expected view model, nothing is done.
                if (vm == null) return;

                Dictionary<uint, string> peakResult = new Dictionary<uint, string>();
                List<uint> unusedGroups = new List<uint>();
                List<uint> unusedRefPoints = new List<uint>();
                // The wrapper returns new names keyed by point ID, along with complete unused sets
                // for groups and points.
                MultiRegistrationMain.Wrapper.identAfterReg(vm.SearchRadius, ref peakResult, ref unusedGroups, ref unusedRefPoints);

                // Rename reference points
                foreach (uint refPointId in peakResult.Keys)
                {
                    RefPointViewModel refPoint = RefPoints.FirstOrDefault(x => x.Id == refPointId);
                    if (refPoint != null)
                    {
                        refPoint.Name = peakResult[refPointId];
                    }
                }

                // Set groups and reference points as unused
                MakeGroupsUnused(unusedGroups);
                MakeRefPointsUnused(unusedRefPoints);

                // Some reference points were renamed
                if (peakResult.Count > 0)
                {
                    // Do you want to repeat registration?
                    if (MessageBox.Show(string.Format(Properties.Resources.Message_AssignNamesRefPoints, peakResult.Count), Properties.Resources.MessageBox_IdentityUnnamedRefPoints, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        // The flag is set before Register runs. Any later state change inside
                        // Register will then see that renaming has already happened.
                        _wasRefPointsRenamed = true;

                        // The registration is reset before registering again; Register sets
                        // IsRegistrationComplete again only on success.
                        ResetRegistration();
                        Register();
                    }
                    else
                    {
                        _wasRefPointsRenamed = false;
                    }
                }
                // Zero reference points were renamed
                else
                {
                    MessageBox.Show(Properties.Resources.Message_AssignNamesZeroRefPoints, Properties.Resources.MessageBox_IdentityUnnamedRefPoints, MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
        }

        /// <summary>
        /// Gets the command for saving common reference points as a new group
        /// </summary>
        public ICommand SavePointsCommand
        {
            get
            {
                return _savePointsCommand ?? (_savePointsCommand = new RelayCommand(
                           x => SavePoints(), x => CanSavePoints));
            }
        }
        private RelayCommand _savePointsCommand;

        /// <summary>
        /// Gets whether user can save common reference points as a new group
        /// </summary>
        public bool CanSavePoints
        {
            get
            {
                return IsRegistrationComplete;
            }
        }

        /// <summary>
        /// Saves common reference points as new group
        /// </summary>
        private void SavePoints()
        {
            SaveRefPointsDialog dialog = new SaveRefPointsDialog();
            bool? result = dialog.ShowDialog();
            if (result == true)
            {
                SavePointsViewModel vm = (SavePointsViewModel)dialog.DataContext;
                // Only failure is reported. On success no message is shown.
                if (!MultiRegistrationMain.Wrapper.saveCommonRefPoints(vm.GroupName))
                {
                    MessageBox.Show(Properties.Resources.MessageBox_SavePointsError, Properties.Resources.MessageBox_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// Gets the command for exporting common reference points as a new group
        /// </summary>
        public ICommand ExportPointsCommand
        {
            get
            {
                return _exportPointsCommand ?? (_exportPointsCommand = new RelayCommand(
                           x => ExportPoints(), x => CanExportPoints));
            }
        }
        private RelayCommand _exportPointsCommand;

        /// <summary>
        /// Gets whether user can export common reference points as a new group
        /// </summary>
        public bool CanExportPoints
        {
            get
            {
                return IsRegistrationComplete;
            }
        }

        /// <summary>
        /// Exports common reference points as new group
        /// </summary>
        private void ExportPoints()
        {
            ExportRefPointsDialog dialog = new ExportRefPointsDialog();
            bool? result = dialog.ShowDialog();
            if (result == true)
            {
                ExportPointsViewModel vm = (ExportPointsViewModel)dialog.DataContext;
                if (!MultiRegistrationMain.Wrapper.exportCommonRefPoints(vm.GroupName, vm.OutputDir))
                {
                    MessageBox.Show(Properties.Resources.MessageBox_ExportPointsError, Properties.Resources.MessageBox_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// Gets the command for exporting transformations
        /// </summary>
        public ICommand ExportTransformationsCommand
        {
            get
            {
                return _exportTransformationsCommand ?? (_exportTransformationsCommand = new RelayCommand(
                           x => ExportTransformations(), x => CanExportTransformations));
            }
        }
        private RelayCommand _exportTransformationsCommand;

        /// <summary>
        /// Gets whether user can export transformations
        /// </summary>
        public bool CanExportTransformations
        {
            get
            {
                return IsRegistrationComplete;
            }
        }

        /// <summary>
        /// Exports transformations
        /// </summary>
        private void ExportTransformations()
        {
            ExportTransformationsDialog dialog = new ExportTransformationsDialog();
            bool? result = dialog.ShowDialog();
            if (result == true)
            {
                ExportTransformationsViewModel vm = (ExportTransformationsViewModel)dialog.DataContext;
                if (!MultiRegistrationMain.Wrapper.exportTransformations(vm.SelectedMatrixType.Id, vm.Directory))
                {
                    MessageBox.Show(Properties.Resources.MessageBox_ExportTransformationsError, Properties.Resources.MessageBox_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// Gets the command for applying transformations
        /// </summary>
        public ICommand ApplyTransformationsCommand
        {
            get
            {
                return _applyTransformationsCommand ?? (_applyTransformationsCommand = new RelayCommand(
                           x => ApplyTransformations(), x => CanApplyTransformations));
            }
        }
        private RelayCommand _applyTransformationsCommand;

        /// <summary>
        /// Gets whether user can apply transformations
        /// </summary>
        public bool CanApplyTransformations
        {
            get
            {
                return IsRegistrationComplete;
            }
        }

        /// <summary>
        /// Applies transformations
        /// </summary>
        private void ApplyTransformations()
        {
            // The whole Groups collection is passed to the dialog. Whatever that dialog does with
            // it happens inside the dialog.
            ApplyTransformationsDialog dialog = new ApplyTransformationsDialog(Groups);
            dialog.ShowDialog();
        }

        /// <summary>
        /// Gets the command for Close button
        /// </summary>
        public ICommand CloseCommand
        {
            get
            {
                return _closeCommand ?? (_closeCommand = new RelayCommand(
                           x => Close()));
            }
        }
        private RelayCommand _closeCommand;

        /// <summary>
        /// Closes the form
        /// </summary>
        private void Close()
        {
            // Are you sure? All information about the current registration will be lost.
            if (MessageBox.Show(Properties.Resources.MessageBox_CancelRegistrationWarning, Properties.Resources.MessageBox_Warning, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                // Close the palette set and destroy singleton of the wrapper
                MultiRegistrationMain.ClosePaletteAndDestroyWrapper();
            }
        }

        /// <summary>
        /// Gets the command for enabling selected groups
        /// </summary>
        public ICommand EnableGroupsCommand
        {
            get
            {
                return _enableGroupsCommand ?? (_enableGroupsCommand = new RelayCommand(
                           x => EnableGroups(), x => CanEnableGroups));
            }
        }
        private RelayCommand _enableGroupsCommand;

        /// <summary>
        /// Gets whether user can enable selected groups
        /// </summary>
        public bool CanEnableGroups
        {
            get
            {
                return (!IsRegistrationComplete && SelectedGroups.Any());
            }
        }

        /// <summary>
        /// Enables selected groups
        /// </summary>
        private void EnableGroups()
        {
            List<uint> disabledPoints = new List<uint>();
            List<uint> unusedGroups = new List<uint>();
            List<uint> unusedPoints = new List<uint>();
            // The wrapper returns complete disabled, unused sets after enabling. The local
            // Disabled flag is set only on the selected groups; the points take the wrapper's
            // list.
            MultiRegistrationMain.Wrapper.enableGroups(SelectedGroupsIds, ref disabledPoints, ref unusedGroups, ref unusedPoints);
            // This runs before RefreshCollections, because RefreshCollections deselects everything
            // and SelectedGroups would then be empty.
            foreach (GroupViewModel group in SelectedGroups)
            {
                group.Disabled = false;
            }
            MakeRefPointsDisabled(disabledPoints);
            MakeGroupsUnused(unusedGroups);
            MakeRefPointsUnused(unusedPoints);
            // The view is refreshed because the sort and group keys (Disabled, Unused) changed.
            // Selection is also cleared by this call.
            RefreshCollections();
        }

        /// <summary>
        /// Gets the command for disabling selected groups
        /// </summary>
        public ICommand DisableGroupsCommand
        {
            get
            {
                return _disableGroupsCommand ?? (_disableGroupsCommand = new RelayCommand(
                           x => DisableGroups(), x => CanDisableGroups));
            }
        }
        private RelayCommand _disableGroupsCommand;

        /// <summary>
        /// Gets whether user can disable selected groups
        /// </summary>
        public bool CanDisableGroups
        {
            get
            {
                return (!IsRegistrationComplete && SelectedGroups.Any());
            }
        }

        /// <summary>
        /// Disables selected groups
        /// </summary>
        private void DisableGroups()
        {
            List<uint> disabledPoints = new List<uint>();
            List<uint> unusedGroups = new List<uint>();
            List<uint> unusedPoints = new List<uint>();
            // Same order as EnableGroups. The wrapper call and the local flags both use the
            // selection before RefreshCollections clears it.
            MultiRegistrationMain.Wrapper.disableGroups(SelectedGroupsIds, ref disabledPoints, ref unusedGroups, ref unusedPoints);
            foreach (GroupViewModel group in SelectedGroups)
            {
                group.Disabled = true;
            }
            MakeRefPointsDisabled(disabledPoints);
            MakeGroupsUnused(unusedGroups);
            MakeRefPointsUnused(unusedPoints);
            RefreshCollections();
        }

        /// <summary>
        /// Gets the command for setting selected groups as the base group(s)
        /// </summary>
        public ICommand SetBaseCommand
        {
            get
            {
                return _setBaseCommand ?? (_setBaseCommand = new RelayCommand(
                           x => SetBase(), x => CanSetBase));
            }
        }
        private RelayCommand _setBaseCommand;

        /// <summary>
        /// Gets whether user can set selected groups as the base group(s)
        /// </summary>
        public bool CanSetBase
        {
            get
            {
                return (!IsRegistrationComplete && SelectedGroups.Any());
            }
        }

        /// <summary>
        /// Sets selected groups as the base group(s)
        /// </summary>
        private void SetBase()
        {
            List<uint> baseGroups = new List<uint>();
            List<uint> baseRefPoints = new List<uint>();
            List<uint> unusedGroups = new List<uint>();
            List<uint> unusedRefPoints = new List<uint>();
            // The wrapper returns the full resulting base sets, which may differ from the
            // selection. Those sets, not SelectedGroupsIds, drive IsBase on groups and points.
            MultiRegistrationMain.Wrapper.setBaseGroups(SelectedGroupsIds, ref baseGroups, ref baseRefPoints,
                                                        ref unusedGroups, ref unusedRefPoints);
            MakeGroupsBase(baseGroups);
            MakeRefPointsBase(baseRefPoints);
            MakeGroupsUnused(unusedGroups);
            MakeRefPointsUnused(unusedRefPoints);
            RefreshCollections();
        }

        /// <summary>
        /// Gets the command for unsetting selected groups as base group(s)
        /// </summary>
        public ICommand UnsetBaseCommand
        {
            get
            {
                return _unsetBaseCommand ?? (_unsetBaseCommand = new RelayCommand(
                           x => UnsetBase(), x => CanUnsetBase));
            }
        }
        private RelayCommand _unsetBaseCommand;

        /// <summary>
        /// Gets whether user can unset selected groups as base group(s)
        /// </summary>
        public bool CanUnsetBase
        {
            get
            {
                return (!IsRegistrationComplete && SelectedGroups.Any());
            }
        }

        /// <summary>
        /// Unsets selected groups as base group(s)
        /// </summary>
        private void UnsetBase()
        {
            List<uint> baseGroups = new List<uint>();
            List<uint> baseRefPoints = new List<uint>();
            List<uint> unusedGroups = new List<uint>();
            List<uint> unusedRefPoints = new List<uint>();
            // As with SetBase, the returned lists replace IsBase on every group and point.
            MultiRegistrationMain.Wrapper.unsetBaseGroups(SelectedGroupsIds, ref baseGroups, ref baseRefPoints,
                                                          ref unusedGroups, ref unusedRefPoints);
            MakeGroupsBase(baseGroups);
            MakeRefPointsBase(baseRefPoints);
            MakeGroupsUnused(unusedGroups);
            MakeRefPointsUnused(unusedRefPoints);
            RefreshCollections();
        }

        /// <summary>
        /// Gets the command for identifying of unnamed reference points of selected groups
        /// </summary>
        public ICommand IdentifyUnnamedRefPointsForGroupsCommand
        {
            get
            {
                return _identifyUnnamedRefPointsForGroupsCommand;
            }
        }
        private readonly RelayCommand _identifyUnnamedRefPointsForGroupsCommand;

        /// <summary>
        /// Gets whether user can identify unnamed reference points of selected groups
        /// </summary>
        private bool CanIdentifyUnnamedRefPointsForGroups()
        {
            // At least two selected groups are needed, so there is something to match points
            // between.
            return !IsRegistrationComplete && SelectedGroups.Count > 1;
        }

        /// <summary>
        /// Identifies unnamed reference points of selected groups
        /// </summary>
        private void IdentifyUnnamedRefPointsForGroups()
        {
            // This checks the wrapper for unnamed points before any dialog is shown. If there are
            // none, the user is told that all points are named.
            if (MultiRegistrationMain.Wrapper.isThereUnnamedRefsBeforeReg())
            {
                IdentifyRefPointsBeforeRegDialog dialog = new IdentifyRefPointsBeforeRegDialog();
                bool? dialogResult = dialog.ShowDialog();
                if (dialogResult == true)
                {
                    IdentifyRefPointsBeforeRegViewModel vm = dialog.DataContext as IdentifyRefPointsBeforeRegViewModel;
                    if (vm == null) return;

                    Dictionary<uint, string> peakResult = new Dictionary<uint, string>();
                    List<uint> unusedGroups = new List<uint>();
                    List<uint> unusedRefPoints = new List<uint>();
                    // This overload is limited to the selected groups. IdentifyUnnamedRefPoints
                    // uses the overload without IDs for all groups.
                    MultiRegistrationMain.Wrapper.identBeforeReg(SelectedGroupsIds, vm.ThresholdDistance, vm.MinimalDifference, ref peakResult, ref unusedGroups, ref unusedRefPoints);

                    // Rename reference points
                    foreach (uint refPointId in peakResult.Keys)
                    {
                        RefPointViewModel refPoint = RefPoints.FirstOrDefault(x => x.Id == refPointId);
                        if (refPoint != null)
                        {
                            refPoint.Name = peakResult[refPointId];
                        }
                    }

                    // Set groups and reference points as unused
                    MakeGroupsUnused(unusedGroups);
                    MakeRefPointsUnused(unusedRefPoints);

                    // Successful work of method
                    MessageBox.Show(String.Format(Properties.Resources.Message_IdentifiedXRefPoints, peakResult.Count), Properties.Resources.MessageBox_IdentityUnnamedRefPoints, MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            else
            {
                MessageBox.Show(Properties.Resources.Message_AllReferencePointsAreNamed, Properties.Resources.MessageBox_Warning, MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        /// <summary>
        /// Gets the command for renaming of group
        /// </summary>
        public ICommand RenameGroupCommand
        {
            get
            {
                return _renameGroupCommand ?? (_renameGroupCommand = new RelayCommand(
                           x => RenameGroup(), x => CanRenameGroup));
            }
        }
        private RelayCommand _renameGroupCommand;

        /// <summary>
        /// Gets whether user can rename group
        /// </summary>
        public bool CanRenameGroup
        {
            get
            {
                return (!IsRegistrationComplete && SelectedGroups.Count == 1);
            }
        }

        /// <summary>
        /// Renames the selected group
        /// </summary>
        private void RenameGroup()
        {
            // CanRenameGroup ensures exactly one group is selected, so First is safe while the
            // command is enabled.
            RenameGroupDialog dialog = new RenameGroupDialog(SelectedGroups.First().Name);
            bool? result = dialog.ShowDialog();
            if (result == true)
            {
                RenameGroupViewModel vm = (RenameGroupViewModel)dialog.DataContext;
                List<uint> renamedRefPoints = new List<uint>();
                // The wrapper reports which points moved to the new group name. Only those get
                // GroupName updated.
                if (!MultiRegistrationMain.Wrapper.renameGroup(SelectedGroupsIds.First(), vm.ResultName, ref renamedRefPoints))
                {
                    MessageBox.Show(Properties.Resources.MessageBox_RenameGroup, Properties.Resources.MessageBox_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    // Rename group, its points and the group of points
                    RenameGroupForPoints(vm.ResultName, renamedRefPoints);
                    SelectedGroups.First().Name = vm.ResultName;
                }
            }
            // This runs even if the dialog was cancelled, so the selection is always cleared
            // afterwards.
            RefreshCollections();
        }

        /// <summary>
        /// Gets the command for setting visibility TRUE for selected groups
        /// </summary>
        public ICommand MakeVisibleCommand
        {
            get
            {
                return _makeVisibleCommand ?? (_makeVisibleCommand = new RelayCommand(
                           x => MakeVisible(), x => CanMakeVisible));
            }
        }
        private RelayCommand _makeVisibleCommand;

        /// <summary>
        /// Gets whether user can set visibility TRUE for selected groups
        /// </summary>
        public bool CanMakeVisible
        {
            get
            {
                return (SelectedGroups.Any());
            }
        }

        /// <summary>
        /// Sets visibility TRUE for selected groups
        /// </summary>
        private void MakeVisible()
        {
            // This is allowed even after registration, since visibility does not affect the
            // alignment state checked by the other commands.
            MultiRegistrationMain.Wrapper.setVisibility(SelectedGroupsIds, true); 
            foreach (GroupViewModel group in SelectedGroups)
            {
                group.IsVisible = true;
            }
            RefreshCollections();
        }

        /// <summary>
        /// Gets the command for setting visibility FALSE for selected groups
        /// </summary>
        public ICommand MakeInvisibleCommand
        {
            get
            {
                return _makeInvisibleCommand ?? (_makeInvisibleCommand = new RelayCommand(
                           x => MakeInvisible(), x => CanMakeInvisible));
            }
        }
        private RelayCommand _makeInvisibleCommand;

        /// <summary>
        /// Gets whether user can set visibility FALSE for selected groups
        /// </summary>
        public bool CanMakeInvisible
        {
            get
            {
                return (SelectedGroups.Any());
            }
        }

        /// <summary>
        /// Sets visibility FALSE for selected groups
        /// </summary>
        private void MakeInvisible()
        {
            MultiRegistrationMain.Wrapper.setVisibility(SelectedGroupsIds, false);
            foreach (GroupViewModel group in SelectedGroups)
            {
                group.IsVisible = false;
            }
            RefreshCollections();
        }

        /// <summary>
        /// Gets the command for showing selected group in CAD window
        /// </summary>
        public ICommand ShowGroupCommand
        {
            get
            {
                return _showGroupCommand ?? (_showGroupCommand = new RelayCommand(
                           x => ShowGroup(), x => CanShowGroup));
            }
        }
        private RelayCommand _showGroupCommand;

        /// <summary>
        /// Gets whether user can show selected group in CAD window
        /// </summary>
        public bool CanShowGroup
        {
            get
            {
                return (IsGroupsLoaded && SelectedGroups.Count == 1);
            }
        }

        /// <summary>
        /// Shows selected group in CAD window
        /// </summary>
        private void ShowGroup()
        {
            MultiRegistrationMain.Wrapper.showGroup(SelectedGroupsIds.First());
        }

        /// <summary>
        /// Gets the command for removing selected groups
        /// </summary>
        public ICommand DeleteGroupsCommand
        {
            get
            {
                return _deleteGroupsCommand ?? (_deleteGroupsCommand = new RelayCommand(
                           x => DeleteGroups(), x => CanDeleteGroups));
            }
        }
        private RelayCommand _deleteGroupsCommand;

        /// <summary>
        /// Gets whether user can remove selected groups
        /// </summary>
        public bool CanDeleteGroups
        {
            get
            {
                return (!IsRegistrationComplete && SelectedGroups.Any());
            }
        }

        /// <summary>
        /// Deletes selected groups
        /// </summary>
        private void DeleteGroups()
        {
            List<uint> unusedGroups = new List<uint>();
            List<uint> unusedPoints = new List<uint>();
            // The wrapper returns the IDs of points removed along with the groups. These are
            // removed from RefPoints before the groups themselves.
            List<uint> deletedPoints = MultiRegistrationMain.Wrapper.deleteGroups(SelectedGroupsIds, ref unusedGroups, ref unusedPoints);
            MakeGroupsUnused(unusedGroups);
            MakeRefPointsUnused(unusedPoints);
            // Points are removed while their groups still exist. RemoveRefPoints looks up each
            // point's group by name to detach it, and the selection is still intact for the
            // RemoveGroups call.
            RemoveRefPoints(deletedPoints);
            RemoveGroups(SelectedGroupsIds);
        }

        /// <summary>
        /// Gets the command for getting information about selected groups
        /// </summary>
        public ICommand GetGroupsInformationCommand
        {
            get
            {
                return _getGroupsInformationCommand ?? (_getGroupsInformationCommand = new RelayCommand(
                           x => GetGroupsInformation(), x => CanGetGroupsInformation));
            }
        }
        private RelayCommand _getGroupsInformationCommand;

        /// <summary>
        /// Gets whether user can get information about selected groups
        /// </summary>
        public bool CanGetGroupsInformation
        {
            get
            {
                return (SelectedGroups.Any());
            }
        }

        /// <summary>
        /// Obtains information about selected groups
        /// </summary>
        private void GetGroupsInformation()
        {
            InformationDialog dialog = new InformationDialog(MultiRegistrationMain.Wrapper.getInfoAboutGroups(SelectedGroupsIds));
            dialog.ShowDialog();
        }

        /// <summary>
        /// Gets the command for applying the last transformation
        /// </summary>
        public ICommand ApplyTransformationCommand
        {
            get
            {
                return _applyTransformationCommand ?? (_applyTransformationCommand = new RelayCommand(
                           x => ApplyTransformation(), x => CanApplyTransformation));
            }
        }
        private RelayCommand _applyTransformationCommand;

        /// <summary>
        /// Gets whether user can apply the last transformation
        /// </summary>
        public bool CanApplyTransformation
        {
            get
            {
                // Exactly one group is required. Only the first selected ID is passed on.
                return (IsRegistrationComplete && SelectedGroups.Count == 1);
            }
        }

        /// <summary>
        /// Applies the last transformation
        /// </summary>
        private void ApplyTransformation()
        {
            ApplyTransformationDialog dialog = new ApplyTransformationDialog();
            bool? result = dialog.ShowDialog();
            if (result == true)
            {
                ApplyTransformationViewModel vm = (ApplyTransformationViewModel)dialog.DataContext;
                if (!MultiRegistrationMain.Wrapper.ApplyTransformation(SelectedGroupsIds.First(), vm.SelectedPointCloud.Id))
                {
                    MessageBox.Show(Properties.Resources.MessageBox_ApplyTransformation, Properties.Resources.MessageBox_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// Gets the command for exporting transformations of selected groups
        /// </summary>
        public ICommand ExportTransformationCommand
        {
            get
            {
                return _exportTransformationCommand ?? (_exportTransformationCommand = new RelayCommand(
                           x => ExportTransformation(), x => CanExportTransformation));
            }
        }
        private RelayCommand _exportTransformationCommand;

        /// <summary>
        /// Gets whether user can export transformations of selected groups
        /// </summary>
        public bool CanExportTransformation
        {
            get
            {
                return (IsRegistrationComplete && SelectedGroups.Any());
            }
        }

        /// <summary>
        /// Exports transformations of selected groups
        /// </summary>
        private void ExportTransformation()
        {
            ExportTransformationsDialog dialog = new ExportTransformationsDialog();
            bool? result = dialog.ShowDialog();
            if (result == true)
            {
                ExportTransformationsViewModel vm = (ExportTransformationsViewModel)dialog.DataContext;
                // This overload exports only the selected groups. ExportTransformations uses the
                // one without IDs.
                if (!MultiRegistrationMain.Wrapper.exportTransformations(SelectedGroupsIds, vm.SelectedMatrixType.Id, vm.Directory))
                {
                    MessageBox.Show(Properties.Resources.MessageBox_ExportTransformationsError, Properties.Resources.MessageBox_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// Gets the command for selecting all groups
        /// </summary>
        public ICommand SelectAllGroupsCommand
        {
            get
            {
                return _selectAllGroupsCommand ?? (_selectAllGroupsCommand = new RelayCommand(
                           x => SelectAllGroups(), x => (IsGroupsLoaded && Groups.Count > 0)));
            }
        }
        private RelayCommand _selectAllGroupsCommand;

        /// <summary>
        /// Selects all groups
        /// </summary>
        private void SelectAllGroups()
        {
            foreach (GroupViewModel group in Groups)
            {
                group.IsSelected = true;
            }
        }

        /// <summary>
        /// Gets the command for deselecting all groups
        /// </summary>
        public ICommand DeselectGroupsCommand
        {
            get
            {
                return _deselectGroupsCommand ?? (_deselectGroupsCommand = new RelayCommand(
                           x => DeselectGroups(), x => (IsGroupsLoaded && Groups.Count > 0)));
            }
        }
        private RelayCommand _deselectGroupsCommand;

        /// <summary>
        /// Deselects all groups
        /// </summary>
        private void DeselectGroups()
        {
            foreach (GroupViewModel group in Groups)
            {
                group.IsSelected = false;
            }
        }

        /// <summary>
        /// Gets the command for enabling selected reference points
        /// </summary>
        public ICommand EnableRefPointsCommand
        {
            get
            {
                return _enableRefPointsCommand ?? (_enableRefPointsCommand = new RelayCommand(
                           x => EnableRefPoints(), x => CanEnableRefPoints));
            }
        }
        private RelayCommand _enableRefPointsCommand;
        
        /// <summary>
        /// Gets whether user can enable selected reference points
        /// </summary>
        public bool CanEnableRefPoints
        {
            get
            {
                return (!IsRegistrationComplete && SelectedRefPoints.Any());
            }
        }
        
        /// <summary>
        /// Enables selected reference points
        /// </summary>
        private void EnableRefPoints()
        {
            List<uint> disabledGroups = new List<uint>();
            List<uint> unusedGroups = new List<uint>();
            List<uint> unusedPoints = new List<uint>();
            // Unlike group enabling, the wrapper here returns the disabled group set, because
            // enabling points can change which groups remain disabled.
            MultiRegistrationMain.Wrapper.enableRefPoints(SelectedRefPointsIds, ref disabledGroups, ref unusedGroups, ref unusedPoints);
            foreach (RefPointViewModel point in SelectedRefPoints)
            {
                point.Disabled = false;
            }
            MakeGroupsDisabled(disabledGroups);
            MakeGroupsUnused(unusedGroups);
            MakeRefPointsUnused(unusedPoints);
            RefreshCollections();
        }

        /// <summary>
        /// Gets the command for disabling selected reference points
        /// </summary>
        public ICommand DisableRefPointsCommand
        {
            get
            {
                return _disableRefPointsCommand ?? (_disableRefPointsCommand = new RelayCommand(
                           x => DisableRefPoints(), x => CanDisableRefPoints));
            }
        }
        private RelayCommand _disableRefPointsCommand;
        
        /// <summary>
        /// Gets whether user can disable selected reference points
        /// </summary>
        public bool CanDisableRefPoints
        {
            get
            {
                return (!IsRegistrationComplete && SelectedRefPoints.Any());
            }
        }

        /// <summary>
        /// Disables selected reference points
        /// </summary>
        private void DisableRefPoints()
        {
            List<uint> disabledGroups = new List<uint>();
            List<uint> unusedGroups = new List<uint>();
            List<uint> unusedPoints = new List<uint>();
            MultiRegistrationMain.Wrapper.disableRefPoints(SelectedRefPointsIds, ref disabledGroups, ref unusedGroups, ref unusedPoints);
            foreach (RefPointViewModel point in SelectedRefPoints)
            {
                point.Disabled = true;
            }
            MakeGroupsDisabled(disabledGroups);
            MakeGroupsUnused(unusedGroups);
            MakeRefPointsUnused(unusedPoints);
            RefreshCollections();
        }

        /// <summary>
        /// Gets the command for setting weights of selected reference points
        /// </summary>
        public ICommand SetWeightCommand
        {
            get
            {
                return _setWeightCommand ?? (_setWeightCommand = new RelayCommand(
                           x => SetWeight(), x => CanSetWeight));
            }
        }
        private RelayCommand _setWeightCommand;

        /// <summary>
        /// Gets whether user can set weights of selected reference points
        /// </summary>
        public bool CanSetWeight
        {
            get
            {
                return (!IsRegistrationComplete && SelectedRefPoints.Any());
            }
        }

        /// <summary>
        /// Sets weights of selected reference points
        /// </summary>
        private void SetWeight()
        {
            SetWeightDialog dialog = new SetWeightDialog();
            bool? result = dialog.ShowDialog();
            if (result == true)
            {
                // The dialog can be confirmed with an empty value. That case is ignored.
                if (dialog.WeightPicker.Value != null)
                {
                    double weight = dialog.WeightPicker.Value.Value;
                    List<uint> unusedGroups = new List<uint>();
                    List<uint> unusedPoints = new List<uint>();
                    // Point weights are updated locally only if the wrapper accepts them. The
                    // unused flags below are applied whatever the result.
                    if (MultiRegistrationMain.Wrapper.setWeightRefPoints(SelectedRefPointsIds, weight, ref unusedGroups, ref unusedPoints))
                    {
                        foreach (RefPointViewModel point in SelectedRefPoints)
                        {
                            point.Weight = weight;
                        }
                    }
                    MakeGroupsUnused(unusedGroups);
                    MakeRefPointsUnused(unusedPoints);
                }
            }
        }

        /// <summary>
        /// Gets the command for renaming selected reference point
        /// </summary>
        public ICommand RenameRefPointCommand
        {
            get
            {
                return _renameRefPointCommand ?? (_renameRefPointCommand = new RelayCommand(
                           x => RenameRefPoint(), x => CanRenameRefPoint));
            }
        }
        private RelayCommand _renameRefPointCommand;
        
        /// <summary>
        /// Gets whether user can rename selected reference point
        /// </summary>
        public bool CanRenameRefPoint
        {
            get
            {
                return (!IsRegistrationComplete && SelectedRefPoints.Count == 1);
            }
        }

        /// <summary>
        /// Renames selected reference point
        /// </summary>
        private void RenameRefPoint()
        {
            RenameRefPointDialog dialog = new RenameRefPointDialog(SelectedRefPoints.First().Name);
            bool? result = dialog.ShowDialog();
            if (result == true)
            {
                RenameRefPointViewModel vm = (RenameRefPointViewModel)dialog.DataContext;
                // Starting value for the ID the wrapper writes back through ref.
                uint renamedRefPoint = uint.MaxValue;
                List<uint> unusedGroups = new List<uint>();
                List<uint> unusedRefPoints = new List<uint>();
                if (!MultiRegistrationMain.Wrapper.renameRefPoint(SelectedRefPointsIds.First(), vm.Name, ref renamedRefPoint, ref unusedGroups, ref unusedRefPoints))
                {
                    MessageBox.Show(Properties.Resources.MessageBox_RenameRefPoint, Properties.Resources.MessageBox_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    MakeGroupsUnused(unusedGroups);
                    MakeRefPointsUnused(unusedRefPoints);
                    // The name is updated only after the wrapper accepts the rename. On failure
                    // the old name stays.
                    SelectedRefPoints.First().Name = vm.Name;
                }
            }
            RefreshCollections();
        }

        /// <summary>
        /// Gets the command for showing selected reference point in CAD window
        /// </summary>
        public ICommand ShowRefPointCommand
        {
            get
            {
                return _showRefPointCommand ?? (_showRefPointCommand = new RelayCommand(
                           x => ShowRefPoint(), x => CanShowRefPoint));
            }
        }
        private RelayCommand _showRefPointCommand;

        /// <summary>
        /// Gets whether user can show selected reference point in CAD window
        /// </summary>
        public bool CanShowRefPoint
        {
            get
            {
                return (IsGroupsLoaded && SelectedRefPoints.Count == 1);
            }
        }

        /// <summary>
        /// Shows selected reference point in CAD window
        /// </summary>
        private void ShowRefPoint()
        {
            MultiRegistrationMain.Wrapper.showRefPoint(SelectedRefPointsIds.First());
        }

        /// <summary>
        /// Gets the command for removing selected reference points
        /// </summary>
        public ICommand DeleteRefPointsCommand
        {
            get
            {
                return _deleteRefPointsCommand ?? (_deleteRefPointsCommand = new RelayCommand(
                           x => DeleteRefPoints(), x => CanDeleteRefPoints));
            }
        }
        private RelayCommand _deleteRefPointsCommand;

        /// <summary>
        /// Gets whether user can remove selected reference points
        /// </summary>
        public bool CanDeleteRefPoints
        {
            get
            {
                return (!IsRegistrationComplete && SelectedRefPoints.Any());
            }
        }

        /// <summary>
        /// Deletes selected reference points
        /// </summary>
        private void DeleteRefPoints()
        {
            List<uint> unusedGroups = new List<uint>();
            List<uint> unusedPoints = new List<uint>();
            // The wrapper returns the groups removed because of this. Those groups are removed
            // first, while the selected points are still in RefPoints and still selected.
            List<uint> deletedGroups = MultiRegistrationMain.Wrapper.deleteRefPoints(SelectedRefPointsIds, ref unusedGroups, ref unusedPoints);
            MakeGroupsUnused(unusedGroups);
            MakeRefPointsUnused(unusedPoints);
            RemoveGroups(deletedGroups);
            // RemoveRefPoints detaches each point from a group with the same GroupName. After a
            // group has been removed, that lookup finds nothing and is skipped.
            RemoveRefPoints(SelectedRefPointsIds);
        }

        /// <summary>
        /// Gets the command for getting information about selected reference points
        /// </summary>
        public ICommand GetRefPointsInformationCommand
        {
            get
            {
                return _getRefPointsInformationCommand ?? (_getRefPointsInformationCommand = new RelayCommand(
                           x => GetRefPointsInformation(), x => CanGetRefPointsInformation));
            }
        }
        private RelayCommand _getRefPointsInformationCommand;

        /// <summary>
        /// Gets whether user can get information about selected reference points
        /// </summary>
        public bool CanGetRefPointsInformation
        {
            get
            {
                return (SelectedRefPoints.Any());
            }
        }

        /// <summary>
        /// Obtains information about selected reference points
        /// </summary>
        private void GetRefPointsInformation()
        {
            InformationDialog dialog = new InformationDialog(MultiRegistrationMain.Wrapper.getInfoAboutRefPoints(SelectedRefPointsIds));
            dialog.ShowDialog();
        }

        /// <summary>
        /// Gets the command for selecting all reference points
        /// </summary>
        public ICommand SelectAllRefPointsCommand
        {
            get
            {
                return _selectAllRefPointsCommand ?? (_selectAllRefPointsCommand = new RelayCommand(
                           x => SelectAllRefPoints(), x => (IsGroupsLoaded && Groups.Count > 0)));
            }
        }
        private RelayCommand _selectAllRefPointsCommand;

        /// <summary>
        /// Selects all reference points
        /// </summary>
        private void SelectAllRefPoints()
        {
            foreach (RefPointViewModel point in RefPoints)
            {
                point.IsSelected = true;
            }
        }

        /// <summary>
        /// Gets the command for deselecting all reference points
        /// </summary>
        public ICommand DeselectRefPointsCommand
        {
            get
            {
                return _deselectRefPointsCommand ?? (_deselectRefPointsCommand = new RelayCommand(
                           x => DeselectRefPoints(), x => (IsGroupsLoaded && Groups.Count > 0)));
            }
        }
        private RelayCommand _deselectRefPointsCommand;

        /// <summary>
        /// Deselects all reference points
        /// </summary>
        private void DeselectRefPoints()
        {
            foreach (RefPointViewModel point in RefPoints)
            {
                point.IsSelected = false;
            }
        }

        /// <summary>
        /// Gets the command for identifying of unnamed reference points of all groups
        /// </summary>
        public ICommand IdentifyUnnamedRefPointsCommand
        {
            get
            {
                return _identifyUnnamedRefPointsCommand ?? (_identifyUnnamedRefPointsCommand = new RelayCommand(
                           x => IdentifyUnnamedRefPoints(), x => CanIdentifyUnnamedRefPoints));
            }
        }
        private RelayCommand _identifyUnnamedRefPointsCommand;

        /// <summary>
        /// Gets whether user can identify unnamed reference points of all groups
        /// </summary>
        private bool CanIdentifyUnnamedRefPoints
        {
            get
            {
                // At least two groups must be loaded, so there is something to match points
                // between.
                return (!IsRegistrationComplete && IsGroupsLoaded && Groups.Count > 1);
            }
        }

        /// <summary>
        /// Identifies unnamed reference points of all groups
        /// </summary>
        private void IdentifyUnnamedRefPoints()
        {
            if (MultiRegistrationMain.Wrapper.isThereUnnamedRefsBeforeReg())
            {
                IdentifyRefPointsBeforeRegDialog dialog = new IdentifyRefPointsBeforeRegDialog();
                bool? dialogResult = dialog.ShowDialog();
                if (dialogResult == true)
                {
                    IdentifyRefPointsBeforeRegViewModel vm = dialog.DataContext as IdentifyRefPointsBeforeRegViewModel;
                    if (vm == null) return;

                    Dictionary<uint, string> peakResult = new Dictionary<uint, string>();
                    List<uint> unusedGroups = new List<uint>();
                    List<uint> unusedRefPoints = new List<uint>();
                    MultiRegistrationMain.Wrapper.identBeforeReg(vm.ThresholdDistance, vm.MinimalDifference, ref peakResult, ref unusedGroups, ref unusedRefPoints);

                    // Rename reference points
                    foreach (uint refPointId in peakResult.Keys)
                    {
                        RefPointViewModel refPoint = RefPoints.FirstOrDefault(x => x.Id == refPointId);
                        if (refPoint != null)
                        {
                            refPoint.Name = peakResult[refPointId];
                        }
                    }

                    // Set groups and reference points as unused
                    MakeGroupsUnused(unusedGroups);
                    MakeRefPointsUnused(unusedRefPoints);

                    // Successful work of method
                    MessageBox.Show(String.Format(Properties.Resources.Message_IdentifiedXRefPoints, peakResult.Count), Properties.Resources.MessageBox_IdentityUnnamedRefPoints, MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            else
            {
                MessageBox.Show(Properties.Resources.Message_AllReferencePointsAreNamed, Properties.Resources.MessageBox_Warning, MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        /// <summary>
        /// Gets the command for collapsing all groups
        /// </summary>
        public ICommand FoldAllCommand
        {
            get
            {
                return _foldAllCommand ?? (_foldAllCommand = new RelayCommand(
                           x => FoldAll(), x => CanFoldAll));
            }
        }
        private RelayCommand _foldAllCommand;

        /// <summary>
        /// Gets whether user can Collapse all groups
        /// </summary>
        public bool CanFoldAll
        {
            get
            {
                // Folding means something only when the active tab's grid is grouped.
                // UnfoldAllCommand uses the same condition.
                return ((IsGroupsTabActivated && GroupsGroupBy != 0) || (IsRefPointsTabActivated && RefPointsGroupBy != 0));
            }
        }

        /// <summary>
        /// Collapses all groups
        /// </summary>
        private void FoldAll()
        {
            if (IsGroupsTabActivated)
            {
                // Only the expander flag of the active tab changes. The other tab keeps its state.
                AreAllGroupsExpandedOnGroupsTab = false;
                OnPropertyChanged(() => AreAllGroupsExpandedOnGroupsTab);
            }
            else if (IsRefPointsTabActivated)
            {
                AreAllGroupsExpandedOnRefPointsTab = false;
                OnPropertyChanged(() => AreAllGroupsExpandedOnRefPointsTab);
            }
        }

        /// <summary>
        /// Gets the command for expanding all groups
        /// </summary>
        public ICommand UnfoldAllCommand
        {
            get
            {
                return _unfoldAllCommand ?? (_unfoldAllCommand = new RelayCommand(
                           x => UnfoldAll(), x => CanFoldAll));
            }
        }
        private RelayCommand _unfoldAllCommand;

        /// <summary>
        /// Expands all groups
        /// </summary>
        private void UnfoldAll()
        {
            if (IsGroupsTabActivated)
            {
                AreAllGroupsExpandedOnGroupsTab = true;
                OnPropertyChanged(() => AreAllGroupsExpandedOnGroupsTab);
            }
            else if (IsRefPointsTabActivated)
            {
                AreAllGroupsExpandedOnRefPointsTab = true;
                OnPropertyChanged(() => AreAllGroupsExpandedOnRefPointsTab);
            }
        }

        /// <summary>
        /// Gets the command for showing all groups
        /// </summary>
        public ICommand ShowAllCommand
        {
            get
            {
                return _showAllCommand ?? (_showAllCommand = new RelayCommand(
                           x => ShowAll(), x => (IsGroupsLoaded && Groups.Count > 0)));
            }
        }
        private RelayCommand _showAllCommand;

        /// <summary>
        /// Shows all groups
        /// </summary>
        private void ShowAll()
        {
            MultiRegistrationMain.Wrapper.showAll();
        }

        /// <summary>
        /// Gets the command for help
        /// </summary>
        public ICommand AboutRegistrationCommand
        {
            get
            {
                return _aboutRegistrationCommand;
            }
        }
        private readonly RelayCommand _aboutRegistrationCommand;

        /// <summary>
        /// Shows help
        /// </summary>
        private void AboutRegistration()
        {
            MultiRegistrationMain.Wrapper.help();
        }

        #endregion

        #region Groups management

        /// <summary>
        /// Removes the given groups from collection
        /// </summary>
        /// <param name="groupIds">Collection of IDs of the groups to be removed</param>
        private void RemoveGroups(ICollection<uint> groupIds)
        {
            if (groupIds == null) return;
            // The loop runs backwards, so RemoveAt does not shift items that have not been checked
            // yet. A null list removes nothing.
            for (int i = (Groups.Count - 1); i >= 0; i--)
            {
                if (groupIds.Contains(Groups[i].Id))
                {
                    Groups.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Removes the given reference points from collection
        /// </summary>
        /// <param name="refPointIds">Collection of IDs of the reference points to be removed</param>
        private void RemoveRefPoints(ICollection<uint> refPointIds)
        {
            if (refPointIds == null) return;
            for (int i = (RefPoints.Count - 1); i >= 0; i--)
            {
                RefPointViewModel point = RefPoints[i];
                if (refPointIds.Contains(point.Id))
                {
                    RefPoints.RemoveAt(i);
                    // The group is found by name, not by ID. A point whose GroupName does not
                    // match any group is removed from RefPoints only.
                    GroupViewModel group = Groups.FirstOrDefault(x => (x.Name == point.GroupName));
                    if (group != null)
                    {
                        group.RemoveRefPoint(point);
                    }
                }
            }
        }

        /// <summary>
        /// Sets all groups with given IDs as disabled
        /// </summary>
        /// <param name="groupIds">Collection of IDs of disabled groups</param>
        private void MakeGroupsDisabled(ICollection<uint> groupIds)
        {
            foreach (GroupViewModel group in Groups)
            {
                // Every group is rewritten, so a group missing from the list becomes enabled.
                group.Disabled = groupIds.Contains(group.Id);
            }
        }

        /// <summary>
        /// Sets all reference points with given IDs as disabled
        /// </summary>
        /// <param name="refPointIds">Collection of IDs of disabled reference points</param>
        private void MakeRefPointsDisabled(ICollection<uint> refPointIds)
        {
            foreach (RefPointViewModel point in RefPoints)
            {
                point.Disabled = refPointIds.Contains(point.Id);
            }
        }

        /// <summary>
        /// Sets all groups with given IDs as unused
        /// </summary>
        /// <param name="groupIds">Collection of IDs of unused groups</param>
        private void MakeGroupsUnused(ICollection<uint> groupIds)
        {
            foreach (GroupViewModel group in Groups)
            {
                // Every group is rewritten. An empty list clears Unused on all groups.
                group.Unused = groupIds.Contains(group.Id);
            }
        }

        /// <summary>
        /// Sets all reference points with given IDs as unused
        /// </summary>
        /// <param name="refPointIds">Collection of IDs of unused reference points</param>
        private void MakeRefPointsUnused(ICollection<uint> refPointIds)
        {
            foreach (RefPointViewModel point in RefPoints)
            {
                point.Unused = refPointIds.Contains(point.Id);
            }
        }

        /// <summary>
        /// Sets all groups with given IDs as base groups
        /// </summary>
        /// <param name="groupIds">Collection of IDs of a base group</param>
        private void MakeGroupsBase(ICollection<uint> groupIds)
        {
            foreach (GroupViewModel group in Groups)
            {
                group.IsBase = groupIds.Contains(group.Id);
            }
        }

        /// <summary>
        /// Sets all reference points with given IDs as base reference points
        /// </summary>
        /// <param name="refPointIds">Collection of IDs of base reference points</param>
        private void MakeRefPointsBase(ICollection<uint> refPointIds)
        {
            foreach (RefPointViewModel point in RefPoints)
            {
                // Every point is rewritten. Points missing from the list lose IsBase.
                point.IsBase = refPointIds.Contains(point.Id);
            }
        }

        /// <summary>
        /// Renames group of the given reference points
        /// </summary>
        /// <param name="newGroupName">New group name for the given points</param>
        /// <param name="refPointIds">Collection of IDs of reference points which change their group name</param>
        private void RenameGroupForPoints(string newGroupName, ICollection<uint> refPointIds)
        {
            // Only points whose ID is in the list change their GroupName. An empty list leaves all
            // points as they are.
            foreach (RefPointViewModel point in RefPoints.Where(x => refPointIds.Contains(x.Id)))
            {
                point.GroupName = newGroupName;
            }
        }

        /// <summary>
        /// Refreshes content of both collections
        /// </summary>
        private void RefreshCollections()
        {
            // Selection is cleared before the views refresh, so stale selections do not survive
            // regrouping or resorting and enable commands on hidden rows.
            DeselectGroups();
            DeselectRefPoints();
            // The views sort and group on Disabled, Unused, IsBase, IsVisible and the names. A
            // manual refresh is needed for flag changes to move rows.
            GroupsCollection.View.Refresh();
            RefPointsCollection.View.Refresh();
        }

        #endregion
    }
}
