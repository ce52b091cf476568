/*
 * Loads the XAML, then binds the window to a new IdentifyRefPointsBeforeRegViewModel.
 */
using MultiRegistration.ViewModels;

namespace MultiRegistration.Views
{
    public partial class IdentifyRefPointsBeforeRegDialog
    {
        public IdentifyRefPointsBeforeRegDialog()
        {
            InitializeComponent();
            DataContext = new IdentifyRefPointsBeforeRegViewModel();
        }
    }
}
