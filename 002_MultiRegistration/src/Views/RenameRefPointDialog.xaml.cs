/*
 * Loads the XAML, then binds the window to a new RenameRefPointViewModel seeded with the current
 * name.
 */
using MultiRegistration.ViewModels;

namespace MultiRegistration.Views
{
    public partial class RenameRefPointDialog
    {
        public RenameRefPointDialog(string name)
        {
            InitializeComponent();
            DataContext = new RenameRefPointViewModel(name);
        }
    }
}
