/*
 * Loads the XAML, then binds the window to the view model the caller created and holds.
 */
using MultiRegistration.ViewModels;

namespace MultiRegistration.Views
{
    public partial class RegistrationDialog
    {
        internal RegistrationDialog(RegistrationViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
