/*
 * Loads the XAML only. The Apply button's handler sets DialogResult to true, which closes a window
 * shown as a dialog.
 */
using System.Windows;

namespace MultiRegistration.Views
{
    public partial class SetWeightDialog
    {
        public SetWeightDialog()
        {
            InitializeComponent();
        }

        private void Apply_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
