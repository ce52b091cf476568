/*
 * Loads the XAML, then binds the window to a new RenameGroupViewModel seeded with the current
 * name.
 */
using MultiRegistration.ViewModels;

namespace MultiRegistration.Views
{
    public partial class RenameGroupDialog
    {
        public RenameGroupDialog(string name)
        {
            InitializeComponent();
            DataContext = new RenameGroupViewModel(name);
        }
    }
}
