using System.Collections.Generic;
using OxyPlot.Axes;

namespace MultiRegistration.Helpers
{
    /// <summary>
    /// A linear axis whose ticks and labels stand at the given values (the histogram's bin
    /// limits) instead of at a regular step.
    /// </summary>
    class CustomLinearAxis : LinearAxis
    {
        private readonly IList<double> _limits;

        public CustomLinearAxis(IList<double> limits)
        {
            _limits = limits;
        }

        public override void GetTickValues(out IList<double> majorLabelValues, out IList<double> majorTickValues, out IList<double> minorTickValues)
        {
            majorLabelValues = _limits;
            majorTickValues = _limits;
            minorTickValues = new List<double>();
        }
    }
}
