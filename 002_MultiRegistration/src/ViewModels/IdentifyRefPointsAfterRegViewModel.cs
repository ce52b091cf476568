/*
 * Backs a dialog that edits one search radius, read at construction from the wrapper's
 * getIdentAfterRegParams. The radius can be replaced by the wrapper's automatic value, and a
 * histogram window can be opened for reference. Apply and Close only set DialogResult, so the
 * caller reads SearchRadius after the window closes.
 */
using System.Windows.Input;
using MultiRegistration.ViewModels.General;

namespace MultiRegistration.ViewModels
{
    class IdentifyRefPointsAfterRegViewModel : DialogViewModel
    {
        private double _searchRadius;
        private readonly RelayCommand _autoRadiusCommand;
        private readonly RelayCommand _showHistogramCommand;
        private readonly RelayCommand _applyCommand;
        private readonly RelayCommand _closeCommand;
        
        public IdentifyRefPointsAfterRegViewModel()
        {
            // The out argument writes the backing field directly, skipping the setter; no
            // notification is needed because nothing is bound yet.
            MultiRegistrationMain.Wrapper.getIdentAfterRegParams(out _searchRadius);

            // Commands are created once here and held in read-only fields, so each command
            // property returns the same instance.
            _autoRadiusCommand = new RelayCommand(x => AutoRadius());
            _showHistogramCommand = new RelayCommand(x => ShowHistogram());
            _applyCommand = new RelayCommand(
                                x => Apply(),
                                x => CanApply);
            _closeCommand = new RelayCommand(x => Close());
        }

        public double SearchRadius
        {
            get { return _searchRadius; }
            set
            {
                _searchRadius = value;
                OnPropertyChanged("SearchRadius");
            }
        }

        public ICommand AutoRadiusCommand { get { return _autoRadiusCommand; } }
        private void AutoRadius()
        {
            // Goes through the setter so the shown value refreshes.
            SearchRadius = MultiRegistrationMain.Wrapper.identGetAutoRadiusSearch();
        }

        public ICommand ShowHistogramCommand { get { return _showHistogramCommand; } }
        private void ShowHistogram()
        {
            var dialog = new Views.HistogramDialog();
            // ShowDialog blocks until the histogram window closes.
            dialog.ShowDialog();
        }

        public ICommand ApplyCommand { get { return _applyCommand; } }
        public bool CanApply
        {
            get
            {
                return true;
            }
        }
        private void Apply()
        {
            DialogResult = true;
        }

        public ICommand CloseCommand { get { return _closeCommand; } }
        private void Close()
        {
            DialogResult = false;
        }
    }
}
