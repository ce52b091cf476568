/*
 * Backs a dialog that edits two values, a threshold distance and a minimal difference, read
 * together from the wrapper's getIdentBeforeRegParams at construction. A histogram window can be
 * opened from it. Apply and Close only set DialogResult, which WindowBase copies onto the window
 * to close it, and the caller reads the two properties afterwards.
 */
using System.Windows.Input;
using MultiRegistration.ViewModels.General;

namespace MultiRegistration.ViewModels
{
    class IdentifyRefPointsBeforeRegViewModel : DialogViewModel
    {
        private double _thresholdDistance;
        private double _minimalDifference;
        private readonly RelayCommand _showHistogramCommand;
        private readonly RelayCommand _applyCommand;
        private readonly RelayCommand _closeCommand;

        public IdentifyRefPointsBeforeRegViewModel()
        {
            // Both out arguments fill the backing fields directly, bypassing the setters; this
            // raises no change notification, which matters little because no view is bound during
            // construction.
            MultiRegistrationMain.Wrapper.getIdentBeforeRegParams(out _thresholdDistance, out _minimalDifference);

            _showHistogramCommand = new RelayCommand(x => ShowHistogram());
            // Commands are created once here and held in read-only fields, so each command
            // property returns the same instance.
            _applyCommand = new RelayCommand(
                                x => Apply(),
                                x => CanApply);
            _closeCommand = new RelayCommand(x => Close());
        }

        public double ThresholdDistance
        {
            get { return _thresholdDistance; }
            set
            {
                _thresholdDistance = value;
                OnPropertyChanged("ThresholdDistance");
            }
        }

        public double MinimalDifference
        {
            get { return _minimalDifference; }
            set
            {
                _minimalDifference = value;
                OnPropertyChanged("MinimalDifference");
            }
        }

        public ICommand ShowHistogramCommand { get { return _showHistogramCommand; } }
        private void ShowHistogram()
        {
            var dialog = new Views.HistogramDialog();
            // ShowDialog blocks until the histogram closes.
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
