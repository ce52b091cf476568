// Stands in for the plot view of OxyPlot's WPF package (OxyPlot.Wpf), which is not served here: it
// shows a PlotModel of OxyPlot.Core by letting the model render itself onto this element.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using OxyPlot;
using HorizontalAlignment = OxyPlot.HorizontalAlignment;
using VerticalAlignment = OxyPlot.VerticalAlignment;

namespace WpfControls
{
    public class PlotView : FrameworkElement
    {
        public static readonly DependencyProperty ModelProperty = DependencyProperty.Register(
            "Model", typeof(PlotModel), typeof(PlotView),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        public PlotModel Model
        {
            get { return (PlotModel)GetValue(ModelProperty); }
            set { SetValue(ModelProperty, value); }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            drawingContext.DrawRectangle(Brushes.White, null, new Rect(RenderSize));
            IPlotModel model = Model;
            if (model == null)
                return;
            model.Update(true);
            model.Render(new RenderContext(drawingContext), new OxyRect(0, 0, ActualWidth, ActualHeight));
        }
    }

    /// <summary>
    /// Draws what the model renders with a WPF drawing context.
    /// </summary>
    internal class RenderContext : RenderContextBase
    {
        private readonly DrawingContext m_dc;
        private int m_clipCount;

        public RenderContext(DrawingContext dc)
        {
            m_dc = dc;
            RendersToScreen = true;
        }

        public override int ClipCount
        {
            get { return m_clipCount; }
        }

        public override void DrawLine(IList<ScreenPoint> points, OxyColor stroke, double thickness, EdgeRenderingMode edgeRenderingMode, double[] dashArray, LineJoin lineJoin)
        {
            Draw(points, false, OxyColors.Undefined, stroke, thickness, dashArray);
        }

        public override void DrawPolygon(IList<ScreenPoint> points, OxyColor fill, OxyColor stroke, double thickness, EdgeRenderingMode edgeRenderingMode, double[] dashArray, LineJoin lineJoin)
        {
            Draw(points, true, fill, stroke, thickness, dashArray);
        }

        public override void DrawText(ScreenPoint p, string text, OxyColor fill, string fontFamily, double fontSize, double fontWeight, double rotate, HorizontalAlignment halign, VerticalAlignment valign, OxySize? maxSize)
        {
            if (string.IsNullOrEmpty(text))
                return;
            FormattedText formatted = Format(text, fontFamily, fontSize, fontWeight, Brush(fill));
            double dx = halign == HorizontalAlignment.Center ? -formatted.Width / 2 : halign == HorizontalAlignment.Right ? -formatted.Width : 0;
            double dy = valign == VerticalAlignment.Middle ? -formatted.Height / 2 : valign == VerticalAlignment.Bottom ? -formatted.Height : 0;
            m_dc.PushTransform(new TransformGroup
            {
                Children = { new RotateTransform(rotate), new TranslateTransform(p.X, p.Y) }
            });
            m_dc.DrawText(formatted, new Point(dx, dy));
            m_dc.Pop();
        }

        public override OxySize MeasureText(string text, string fontFamily, double fontSize, double fontWeight)
        {
            if (string.IsNullOrEmpty(text))
                return OxySize.Empty;
            FormattedText formatted = Format(text, fontFamily, fontSize, fontWeight, Brushes.Black);
            return new OxySize(formatted.Width, formatted.Height);
        }

        public override void PushClip(OxyRect clippingRectangle)
        {
            m_dc.PushClip(new RectangleGeometry(new Rect(clippingRectangle.Left, clippingRectangle.Top, clippingRectangle.Width, clippingRectangle.Height)));
            m_clipCount++;
        }

        public override void PopClip()
        {
            m_dc.Pop();
            m_clipCount--;
        }

        private void Draw(IList<ScreenPoint> points, bool closed, OxyColor fill, OxyColor stroke, double thickness, double[] dashArray)
        {
            if (points.Count < 2)
                return;
            var figure = new PathFigure(new Point(points[0].X, points[0].Y),
                points.Skip(1).Select(x => new LineSegment(new Point(x.X, x.Y), true)), closed);
            Pen pen = null;
            if (stroke.IsVisible() && thickness > 0)
            {
                pen = new Pen(Brush(stroke), thickness);
                if (dashArray != null)
                    pen.DashStyle = new DashStyle(dashArray, 0);
            }
            m_dc.DrawGeometry(Brush(fill), pen, new PathGeometry(new[] { figure }));
        }

        private static Brush Brush(OxyColor color)
        {
            return color.IsVisible() ? new SolidColorBrush(Color.FromArgb(color.A, color.R, color.G, color.B)) : null;
        }

        private static FormattedText Format(string text, string fontFamily, double fontSize, double fontWeight, Brush brush)
        {
            var typeface = new Typeface(new FontFamily(fontFamily ?? "Segoe UI"), FontStyles.Normal,
                FontWeight.FromOpenTypeWeight((int)fontWeight), FontStretches.Normal);
            return new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface, fontSize, brush, 1.0);
        }
    }
}
