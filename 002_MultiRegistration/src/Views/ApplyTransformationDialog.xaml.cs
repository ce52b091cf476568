/*
 * Loads the XAML, then binds the window to a new ApplyTransformationViewModel.
 */
using MultiRegistration.ViewModels;

namespace MultiRegistration.Views
{
    public partial class ApplyTransformationDialog
    {
        public ApplyTransformationDialog()
        {
            InitializeComponent();
            DataContext = new ApplyTransformationViewModel();
        }
    }
}
