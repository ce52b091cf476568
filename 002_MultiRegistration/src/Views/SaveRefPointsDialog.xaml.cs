/*
 * Loads the XAML, then binds the window to a new SavePointsViewModel with an empty name.
 */
using MultiRegistration.ViewModels;

namespace MultiRegistration.Views
{
    public partial class SaveRefPointsDialog
    {
        public SaveRefPointsDialog()
        {
            InitializeComponent();
            DataContext = new SavePointsViewModel();
        }
    }
}
