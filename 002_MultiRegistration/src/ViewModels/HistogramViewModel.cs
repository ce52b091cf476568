/*
 * Builds an OxyPlot bar chart of the distance distribution the wrapper returns. It draws one
 * rectangle per interval, with interval boundaries along the bottom axis and counts on the left.
 */
using System.Collections.Generic;
using System.Linq;
using MultiRegistration.Helpers;
using MultiRegistration.Properties;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;

namespace MultiRegistration.ViewModels
{
    class HistogramViewModel
    {
        private readonly PlotModel _model;

        public HistogramViewModel()
        {
            _model = new PlotModel
            {
                Title = Resources.Histogram_Title,
                Subtitle = Resources.Histogram_Subtitle
            };

            var intervals = new List<uint>();
            var limits = new List<double>();
            MultiRegistrationMain.Wrapper.IdentGetDistancesDistribution(ref intervals, ref limits);

            var series = new RectangleBarSeries();
            // Bar i spans limits[i] to limits[i + 1] with height intervals[i], so limits must hold
            // one more value than intervals. For example, counts [3, 5] with limits [0, 0.5, 1]
            // give bars 0–0.5 of height 3 and 0.5–1 of height 5.
            for (var i = 0; i < intervals.Count; i++)
            {
                series.Items.Add(new RectangleBarItem(limits[i], 0, limits[i + 1], intervals[i]));
            }
            Model.Series.Add(series);

            // Panning and zooming are clamped to the smallest and largest limit, or to 0 when
            // there are none.
            var customLinearAxis = new CustomLinearAxis(limits)
            {
                Position = AxisPosition.Bottom,
                AbsoluteMinimum = limits.Count > 0 ? limits.Min() : 0,
                AbsoluteMaximum = limits.Count > 0 ? limits.Max() : 0
            };
            Model.Axes.Add(customLinearAxis);

            var linearAxis = new LinearAxis
            {
                Position = AxisPosition.Left,
                AbsoluteMinimum = 0,
                AbsoluteMaximum = intervals.Count > 0 ? intervals.Max() : 0,
                MajorStep = 1,
                MinorTickSize = 0
            };
            Model.Axes.Add(linearAxis);
        }

        public PlotModel Model { get { return _model; } }
    }
}
