/*
 * Loads the XAML, then binds the window to a new HistogramViewModel.
 */
using MultiRegistration.ViewModels;

namespace MultiRegistration.Views
{
    public partial class HistogramDialog
    {
        public HistogramDialog()
        {
            InitializeComponent();
            DataContext = new HistogramViewModel();
        }
    }
}
