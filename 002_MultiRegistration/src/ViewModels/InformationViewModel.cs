/*
 * Backs a dialog that saves information to a file in a format the user picks. Save asks the
 * wrapper for the available formats and joins their texts into one SaveFileDialog filter. It then
 * passes the chosen file name and that format's id back to the wrapper. Success closes the dialog
 * as accepted; failure shows an error and keeps it open.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;
using MultiRegistration.Helpers;
using MultiRegistration.Properties;
using MultiRegistration.ViewModels.General;

namespace MultiRegistration.ViewModels
{
    internal class InformationViewModel : DialogViewModel
    {
        private RelayCommand _saveCommand;
        private RelayCommand _closeCommand;

        public ICommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(x => Save()));
            }
        }
        private void Save()
        {
            var list = new Dictionary<uint, string>();
            MultiRegistrationMain.Wrapper.getInfoSettings(ref list);

            var filter = new StringBuilder();
            foreach (var p in list)
            {
                filter.Append(p.Value);
            }
            // Drops the final character of the joined text; an empty list yields an empty filter.
            if (filter.Length > 0)
                filter.Length--;

            var dialog = new SaveFileDialog
            {
                Filter = filter.ToString()
            };

            if (dialog.ShowDialog() == true)
            {
                // FilterIndex counts from 1, so index 2 picks the second key in the dictionary's
                // enumeration order, the same order the filter was built in.
                if (!MultiRegistrationMain.Wrapper.saveInfo(dialog.FileName, list.Keys.ElementAt(dialog.FilterIndex - 1)))
                {
                    MessageBox.Show(Resources.MessageBox_Information, Resources.MessageBox_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                    DialogResult = true;
            }
        }

        public ICommand CloseCommand
        {
            get
            {
                return _closeCommand ?? (_closeCommand = new RelayCommand(x => Close()));
            }
        }
        private void Close()
        {
            DialogResult = false;
        }
    }
}
