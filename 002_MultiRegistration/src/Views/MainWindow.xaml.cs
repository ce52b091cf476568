using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using MultiRegistration.Helpers;
using MultiRegistration.ViewModels;
using MultiRegistration.ViewModels.General;

namespace MultiRegistration.Views
{
    public partial class MainWindow
    {
        public MainWindow()
        {
            InitializeComponent();

            var model = new MainViewModel();
            DataContext = model;            
            GroupsListView.AddHandler(GridViewColumnHeader.ClickEvent, new RoutedEventHandler((s, e) => SortByColumn(e, model.CanSortGroups, model.GroupsCollection)));
            RefPointsListView.AddHandler(GridViewColumnHeader.ClickEvent, new RoutedEventHandler((s, e) => SortByColumn(e, model.CanSortRefPoints, model.RefPointsCollection)));
        }

        /// <summary>
        /// A column header's click sorts an ungrouped list by the property the column shows, and a
        /// second click reverses it; other buttons' clicks (scroll bars, expanders) are ignored.
        /// </summary>
        private static void SortByColumn(RoutedEventArgs e, bool canSort, CollectionViewSource collection)
        {
            var column = (e.OriginalSource as GridViewColumnHeader)?.Column;
            if (!canSort || column == null)
                return;
            var path = ((Binding)column.DisplayMemberBinding).Path.Path;
            // The error column shows a number as text; sort by the number, not the text.
            if (path == "DisplayError")
                path = "Error";
            var ascending = new SortDescription(path, ListSortDirection.Ascending);
            var direction = collection.SortDescriptions.Count > 0 && collection.SortDescriptions[0] == ascending
                ? ListSortDirection.Descending : ListSortDirection.Ascending;
            collection.SortDescriptions.Clear();
            collection.SortDescriptions.Add(new SortDescription(path, direction));
        }
    }

    /// <summary>
    /// Each new window is owned by the one opened just before it, so dialogs stack over their
    /// caller; the shared stack must be popped in the same order windows close.
    /// </summary>
    public class WindowBase : Window
    {
        private readonly WindowStack _stack;

        public WindowBase()
        {
            _stack = MultiRegistrationMain.Stack;

            if (_stack.Count > 0)
                Owner = _stack.Peek();

            _stack.Push(this);

            // A dialog's view model closes it by setting its DialogResult.
            DataContextChanged += (s, e) =>
            {
                var viewModel = e.NewValue as DialogViewModel;
                if (viewModel == null)
                    return;
                viewModel.PropertyChanged += (o, args) =>
                {
                    if (args.PropertyName == "DialogResult")
                        DialogResult = viewModel.DialogResult;
                };
            };
        }

        protected override void OnClosed(System.EventArgs e)
        {
            // Pops whatever is on top, which assumes this window is the most recently opened one
            // still alive.
            _stack.Pop();
            base.OnClosed(e);
        }
    }

}
