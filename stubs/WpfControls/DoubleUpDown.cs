// Stands in for the DoubleUpDown numeric picker of the WPF toolkit (Extended.Wpf.Toolkit), which is
// not served here: a text box whose Value is the number typed in it, null while it holds none.
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace WpfControls
{
    public class DoubleUpDown : TextBox
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(double?), typeof(DoubleUpDown),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        public double? Value
        {
            get { return (double?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            double value;
            Value = double.TryParse(Text, NumberStyles.Float, CultureInfo.CurrentCulture, out value) ? value : (double?)null;
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var picker = (DoubleUpDown)d;
            double parsed;
            bool same = double.TryParse(picker.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out parsed)
                ? parsed == picker.Value
                : picker.Value == null;
            if (!same)
                picker.Text = picker.Value.HasValue ? picker.Value.Value.ToString(CultureInfo.CurrentCulture) : "";
        }
    }
}
