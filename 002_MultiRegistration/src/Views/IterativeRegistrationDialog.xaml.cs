/*
 * Loads the XAML, then binds the window to the caller's view model, so the caller can read its
 * values after the window closes.
 */
using MultiRegistration.ViewModels;

namespace MultiRegistration.Views
{
    public partial class IterativeRegistrationDialog
    {
        internal IterativeRegistrationDialog(IterativeRegistrationViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
