/*
 * Loads the XAML, then binds the window to a new IdentifyRefPointsAfterRegViewModel.
 */
using MultiRegistration.ViewModels;

namespace MultiRegistration.Views
{
    public partial class IdentifyRefPointsAfterRegDialog
    {
        public IdentifyRefPointsAfterRegDialog()
        {
            InitializeComponent();
            DataContext = new IdentifyRefPointsAfterRegViewModel();
        }
    }
}
