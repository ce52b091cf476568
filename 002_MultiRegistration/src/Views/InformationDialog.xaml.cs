/*
 * Loads the XAML, writes the report straight into the ReportText element, then binds the window to
 * a new InformationViewModel.
 */
using MultiRegistration.ViewModels;

namespace MultiRegistration.Views
{
    public partial class InformationDialog
    {
        public InformationDialog(string report)
        {
            InitializeComponent();
            ReportText.Text = report;
            DataContext = new InformationViewModel();
        }
    }
}
