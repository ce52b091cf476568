/*
 * Loads the XAML, then binds the window to a new ExportPointsViewModel.
 */
using MultiRegistration.ViewModels;

namespace MultiRegistration.Views
{
    public partial class ExportRefPointsDialog
    {
        public ExportRefPointsDialog()
        {
            InitializeComponent();
            DataContext = new ExportPointsViewModel();
        }
    }
}
