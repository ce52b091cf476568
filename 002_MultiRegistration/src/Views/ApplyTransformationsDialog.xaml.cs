/*
 * Loads the XAML, then binds the window to a new ApplyTransformationsViewModel built over the
 * collection of groups the caller passes in.
 */
using System.Collections.ObjectModel;
using MultiRegistration.ViewModels;

namespace MultiRegistration.Views
{
    public partial class ApplyTransformationsDialog
    {
        internal ApplyTransformationsDialog(ObservableCollection<GroupViewModel> groups)
        {
            InitializeComponent();
            DataContext = new ApplyTransformationsViewModel(groups);
        }
    }
}
