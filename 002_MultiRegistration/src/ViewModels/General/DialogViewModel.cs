namespace MultiRegistration.ViewModels.General
{
    /// <summary>
    /// View model of a modal dialog: setting DialogResult closes the dialog showing it (see
    /// WindowBase) with that result.
    /// </summary>
    public abstract class DialogViewModel : ViewModelBase
    {
        private bool? _dialogResult;

        public bool? DialogResult
        {
            get { return _dialogResult; }
            set
            {
                _dialogResult = value;
                OnPropertyChanged("DialogResult");
            }
        }
    }
}
