// Stand-in for the CAD host's registration engine: the complete unused sets, the current view set
// on points, and the report lines of groups and points.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using HostMgd.ApplicationServices;

namespace Geometry.reg
{
    public partial class MultiRegistrator
    {
        private const double FrameMargin = 1.1;

        internal void FillUnused(List<uint> unusedGroups, List<uint> unusedPoints)
        {
            unusedGroups.Clear();
            unusedGroups.AddRange(UnusedGroups());
            unusedPoints.Clear();
            unusedPoints.AddRange(UnusedPoints());
        }

        /// <summary>
        /// Sets the current view to frame the points (x, y) with a margin, in the proportions of the
        /// current view; its clip stays.
        /// </summary>
        internal void FrameView(IEnumerable<Point> points)
        {
            List<double[]> p = points.Select(Position).ToList();
            if (p.Count == 0)
                return;
            double minX = p.Min(q => q[0]), maxX = p.Max(q => q[0]);
            double minY = p.Min(q => q[1]), maxY = p.Max(q => q[1]);
            DrawingFile.View view = Document.CurrentView.Clone();
            view.CenterX = (minX + maxX) / 2;
            view.CenterY = (minY + maxY) / 2;
            if (maxX > minX || maxY > minY)
            {
                double ratio = view.Width / view.Height;
                view.Height = Math.Max(maxY - minY, (maxX - minX) / ratio) * FrameMargin;
                view.Width = view.Height * ratio;
            }
            Document.CurrentView = view;
        }

        /// <summary>
        /// Sets the current view's centre on the point, keeping its height, width and clip.
        /// </summary>
        internal void CenterView(Point point)
        {
            double[] p = Position(point);
            DrawingFile.View view = Document.CurrentView.Clone();
            view.CenterX = p[0];
            view.CenterY = p[1];
            Document.CurrentView = view;
        }

        internal IEnumerable<string> Report(Group group)
        {
            List<Point> used = group.Points.Where(IsUsed).ToList();
            yield return string.Format("Группа «{0}»", group.Source.Name);
            yield return string.Format("  Точек: {0}, используемых: {1}, без имени: {2}", group.Points.Count, used.Count,
                group.Points.Count(p => string.IsNullOrEmpty(p.Source.Name)));
            yield return string.Format("  Включена: {0}, базовая: {1}, видимая: {2}, используется: {3}, зарегистрирована: {4}",
                YesNo(group.Enabled), YesNo(group.IsBase), YesNo(group.Source.Visible), YesNo(IsUsed(group)), YesNo(group.Matrix != null));
            List<double> errors = group.Points.Select(p => p.Error).Where(e => !double.IsNaN(e)).ToList();
            if (errors.Count > 0)
                yield return "  Средняя квадратичная ошибка: " + Number(Math.Sqrt(errors.Average(e => e * e)));
        }

        internal IEnumerable<string> Report(Point point)
        {
            yield return string.IsNullOrEmpty(point.Source.Name)
                ? string.Format("Точка без имени группы «{0}»", point.Group.Source.Name)
                : string.Format("Точка «{0}» группы «{1}»", point.Source.Name, point.Group.Source.Name);
            yield return string.Format("  Включена: {0}, базовая: {1}, используется: {2}",
                YesNo(point.Enabled), YesNo(point.Group.IsBase), YesNo(IsUsed(point)));
            yield return "  Вес: " + Number(point.Weight);
            yield return "  Координаты: " + string.Join(" ", Position(point).Select(Number));
            if (!double.IsNaN(point.Error))
                yield return "  Ошибка: " + Number(point.Error);
        }

        private static string YesNo(bool value)
        {
            return value ? "да" : "нет";
        }

        private static string Number(double value)
        {
            return value.ToString("0.######", CultureInfo.InvariantCulture);
        }
    }
}
