/*
 * Loads the XAML, then binds the window to a new ExportTransformationsViewModel.
 */
using MultiRegistration.ViewModels;

namespace MultiRegistration.Views
{
    public partial class ExportTransformationsDialog
    {
        public ExportTransformationsDialog()
        {
            InitializeComponent();
            DataContext = new ExportTransformationsViewModel();
        }
    }
}
