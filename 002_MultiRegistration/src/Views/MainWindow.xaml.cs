using System.Windows;
using System.Windows.Controls;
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
            GroupsListView.GroupStyle.Add((GroupStyle)FindResource("GroupsGrouping"));

            var model = new MainViewModel();
            DataContext = model;            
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
