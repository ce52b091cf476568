/*
 * Loads the XAML, then binds the window to a new SelectGroupsViewModel, whose constructor queries
 * the wrapper for groups.
 */
using MultiRegistration.ViewModels;

namespace MultiRegistration.Views
{
    public partial class SelectGroupsDialog
    {
        public SelectGroupsDialog()
        {
            InitializeComponent();
            DataContext = new SelectGroupsViewModel();
        }
    }
}
