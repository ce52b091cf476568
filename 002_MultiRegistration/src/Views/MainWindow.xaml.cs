using System.Windows;
using System.Windows.Controls;
using MultiRegistration.Helpers;
using MultiRegistration.ViewModels;

namespace MultiRegistration.Views
{
    public partial class MainWindow
    {
        public MainWindow()
        {
            InitializeComponent();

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
