// Stand-in for the CAD host's registration engine: weighted least-squares rigid fits of groups by
// their points of the same name (pairwise and iterative registration), the errors, identification of
// unnamed points and the registration report.
using System;
using System.Collections.Generic;
using System.Linq;
using RCSProject;

namespace Geometry.reg
{
    public partial class MultiRegistrator
    {
        /// <summary>
        /// A point of a group, the position it is fitted to and the weight of the pair.
        /// </summary>
        internal class Pair
        {
            public Point Point;
            public double[] Target;
            public double Weight;
        }

        // Defaults of identification, in drawing units: threshold and minimal difference before
        // registration, search radius after it.
        internal double IdentThreshold = 0.1;
        internal double IdentMinDifference = 0.1;
        internal double IdentRadius = 0.1;

        internal bool IsRegistered
        {
            get { return Groups.Any(g => g.Matrix != null); }
        }

        internal IEnumerable<Group> Registered
        {
            get { return Groups.Where(g => g.Matrix != null); }
        }

        internal void ResetRegistration()
        {
            foreach (Group group in Groups)
            {
                group.Matrix = null;
                group.Points.ForEach(p => p.Error = double.NaN);
            }
        }

        /// <summary>
        /// Registers the enabled groups one by one, each to the registered group sharing most used
        /// names with it; false, and nothing registered, without a base group or when some group
        /// cannot be reached.
        /// </summary>
        internal bool RegisterPairwise()
        {
            List<Group> enabled = StartRegistration();
            if (enabled == null)
                return false;
            while (true)
            {
                var next = (from g in enabled
                            where g.Matrix == null
                            from h in enabled
                            where h.Matrix != null
                            let pairs = Pairs(g, new[] { h })
                            where pairs.Count >= 3
                            orderby pairs.Count descending
                            select new { g, pairs }).FirstOrDefault();
                if (next == null)
                    break;
                next.g.Matrix = Fit(next.pairs);
            }
            return FinishRegistration(enabled);
        }

        /// <summary>
        /// Registers the enabled groups one by one to the means of the registered ones, then refits
        /// every non-base group to the means of the others until the root-mean-square error changes by
        /// less than the criterion or after maxIterations rounds.
        /// </summary>
        internal bool RegisterIterative(int maxIterations, double criterion)
        {
            List<Group> enabled = StartRegistration();
            if (enabled == null)
                return false;
            while (true)
            {
                List<Group> registered = enabled.Where(g => g.Matrix != null).ToList();
                var next = enabled.Where(g => g.Matrix == null)
                    .Select(g => new { g, pairs = Pairs(g, registered) })
                    .Where(x => x.pairs.Count >= 3)
                    .OrderByDescending(x => x.pairs.Count).FirstOrDefault();
                if (next == null)
                    break;
                next.g.Matrix = Fit(next.pairs);
            }
            if (!FinishRegistration(enabled))
                return false;
            double rms = ComputeErrors();
            for (int i = 0; i < maxIterations; i++)
            {
                foreach (Group group in enabled.Where(g => !g.IsBase))
                    group.Matrix = Fit(Pairs(group, enabled.Where(g => g != group)));
                double next = ComputeErrors();
                bool converged = Math.Abs(rms - next) < criterion;
                rms = next;
                if (converged)
                    break;
            }
            return true;
        }

        private List<Group> StartRegistration()
        {
            ResetRegistration();
            List<Group> enabled = Groups.Where(g => g.Enabled).ToList();
            if (!enabled.Any(g => g.IsBase))
                return null;
            foreach (Group group in enabled.Where(g => g.IsBase))
                group.Matrix = HostMgd.ApplicationServices.DrawingFile.Identity();
            return enabled;
        }

        private bool FinishRegistration(List<Group> enabled)
        {
            if (enabled.Any(g => g.Matrix == null))
            {
                ResetRegistration();
                return false;
            }
            ComputeErrors();
            return true;
        }

        /// <summary>
        /// Sets each used point's error in the registered groups; gives their root-mean-square.
        /// </summary>
        internal double ComputeErrors()
        {
            List<Group> registered = Registered.ToList();
            var errors = new List<double>();
            foreach (Point point in Points)
                point.Error = double.NaN;
            foreach (Group group in registered)
            {
                foreach (Point point in group.Points.Where(IsUsed))
                {
                    double[] mean = Mean(UsedNamed(registered.Where(g => g != group), point.Source.Name));
                    if (mean == null)
                        continue;
                    point.Error = Distance(Position(point), mean);
                    errors.Add(point.Error);
                }
            }
            return errors.Count > 0 ? Math.Sqrt(errors.Average(e => e * e)) : 0;
        }

        /// <summary>
        /// The connected sets of enabled groups linked by sharing at least three used names, that hold
        /// a base group and another group.
        /// </summary>
        internal List<List<Group>> Clusters()
        {
            List<Group> left = Groups.Where(g => g.Enabled).ToList();
            var clusters = new List<List<Group>>();
            while (left.Count > 0)
            {
                var cluster = new List<Group> { left[0] };
                left.RemoveAt(0);
                for (int i = 0; i < cluster.Count; i++)
                {
                    List<Group> linked = left.Where(g => Pairs(g, new[] { cluster[i] }).Count >= 3).ToList();
                    cluster.AddRange(linked);
                    left.RemoveAll(linked.Contains);
                }
                if (cluster.Count > 1 && cluster.Any(g => g.IsBase))
                    clusters.Add(cluster);
            }
            return clusters;
        }

        /// <summary>
        /// For each used name of the group (its first point of that name) that the other groups use,
        /// the weighted mean world position of their points of that name.
        /// </summary>
        private List<Pair> Pairs(Group group, IEnumerable<Group> others)
        {
            var pairs = new List<Pair>();
            foreach (Point point in group.Points.Where(IsUsed).GroupBy(p => p.Source.Name).Select(n => n.First()))
            {
                List<Point> same = UsedNamed(others, point.Source.Name).ToList();
                if (same.Count > 0)
                    pairs.Add(new Pair { Point = point, Target = Mean(same), Weight = point.Weight * same.Sum(p => p.Weight) });
            }
            return pairs;
        }

        private IEnumerable<Point> UsedNamed(IEnumerable<Group> groups, string name)
        {
            return groups.SelectMany(g => g.Points).Where(p => p.Source.Name == name && IsUsed(p));
        }

        /// <summary>
        /// The weighted mean world position of the points, null for none.
        /// </summary>
        internal static double[] Mean(IEnumerable<Point> points)
        {
            var sum = new double[3];
            double weight = 0;
            foreach (Point point in points)
            {
                double[] p = Position(point);
                for (int k = 0; k < 3; k++)
                    sum[k] += point.Weight * p[k];
                weight += point.Weight;
            }
            return weight > 0 ? sum.Select(s => s / weight).ToArray() : null;
        }

        internal static double Distance(double[] a, double[] b)
        {
            return Math.Sqrt(Enumerable.Range(0, 3).Sum(k => (a[k] - b[k]) * (a[k] - b[k])));
        }

        private static double Distance(ReferencePoint a, ReferencePoint b)
        {
            return Distance(new[] { a.X, a.Y, a.Z }, new[] { b.X, b.Y, b.Z });
        }

        /// <summary>
        /// The weighted least-squares rigid transformation (row-major 4x4) taking the points from
        /// their group's frame to their targets, by Horn's quaternion method.
        /// </summary>
        private static double[] Fit(List<Pair> pairs)
        {
            double w = pairs.Sum(x => x.Weight);
            var pc = new double[3];
            var qc = new double[3];
            foreach (Pair x in pairs)
            {
                double[] p = { x.Point.Source.X, x.Point.Source.Y, x.Point.Source.Z };
                for (int k = 0; k < 3; k++)
                {
                    pc[k] += x.Weight * p[k] / w;
                    qc[k] += x.Weight * x.Target[k] / w;
                }
            }
            var s = new double[3, 3];
            foreach (Pair x in pairs)
            {
                double[] p = { x.Point.Source.X - pc[0], x.Point.Source.Y - pc[1], x.Point.Source.Z - pc[2] };
                for (int i = 0; i < 3; i++)
                    for (int j = 0; j < 3; j++)
                        s[i, j] += x.Weight * p[i] * (x.Target[j] - qc[j]);
            }
            double[,] n =
            {
                { s[0, 0] + s[1, 1] + s[2, 2], s[1, 2] - s[2, 1], s[2, 0] - s[0, 2], s[0, 1] - s[1, 0] },
                { s[1, 2] - s[2, 1], s[0, 0] - s[1, 1] - s[2, 2], s[0, 1] + s[1, 0], s[2, 0] + s[0, 2] },
                { s[2, 0] - s[0, 2], s[0, 1] + s[1, 0], -s[0, 0] + s[1, 1] - s[2, 2], s[1, 2] + s[2, 1] },
                { s[0, 1] - s[1, 0], s[2, 0] + s[0, 2], s[1, 2] + s[2, 1], -s[0, 0] - s[1, 1] + s[2, 2] }
            };
            double[] q = LargestEigenvector(n);
            double a = q[0], b = q[1], c = q[2], d = q[3];
            double[] r =
            {
                a * a + b * b - c * c - d * d, 2 * (b * c - a * d), 2 * (b * d + a * c),
                2 * (b * c + a * d), a * a - b * b + c * c - d * d, 2 * (c * d - a * b),
                2 * (b * d - a * c), 2 * (c * d + a * b), a * a - b * b - c * c + d * d
            };
            var m = new double[16];
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                    m[4 * i + j] = r[3 * i + j];
                m[4 * i + 3] = qc[i] - (r[3 * i] * pc[0] + r[3 * i + 1] * pc[1] + r[3 * i + 2] * pc[2]);
            }
            m[15] = 1;
            return m;
        }

        /// <summary>
        /// The unit eigenvector of the largest eigenvalue of a symmetric 4x4 matrix, by Jacobi
        /// rotations.
        /// </summary>
        private static double[] LargestEigenvector(double[,] a)
        {
            var v = new double[4, 4];
            for (int i = 0; i < 4; i++)
                v[i, i] = 1;
            for (int sweep = 0; sweep < 50; sweep++)
            {
                for (int p = 0; p < 3; p++)
                {
                    for (int q = p + 1; q < 4; q++)
                    {
                        if (Math.Abs(a[p, q]) < 1e-300)
                            continue;
                        double theta = (a[q, q] - a[p, p]) / (2 * a[p, q]);
                        double t = (theta >= 0 ? 1 : -1) / (Math.Abs(theta) + Math.Sqrt(theta * theta + 1));
                        double c = 1 / Math.Sqrt(t * t + 1), s = t * c;
                        for (int k = 0; k < 4; k++)
                        {
                            Rotate(ref a[k, p], ref a[k, q], c, s);
                            Rotate(ref v[k, p], ref v[k, q], c, s);
                        }
                        for (int k = 0; k < 4; k++)
                            Rotate(ref a[p, k], ref a[q, k], c, s);
                    }
                }
            }
            int best = Enumerable.Range(0, 4).OrderByDescending(i => a[i, i]).First();
            return Enumerable.Range(0, 4).Select(k => v[k, best]).ToArray();
        }

        private static void Rotate(ref double x, ref double y, double c, double s)
        {
            double t = x;
            x = c * t - s * y;
            y = s * t + c * y;
        }

        /// <summary>
        /// The inverse of a rigid transformation.
        /// </summary>
        internal static double[] Inverse(double[] m)
        {
            var r = new double[16];
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                    r[4 * i + j] = m[4 * j + i];
                r[4 * i + 3] = -(m[i] * m[3] + m[4 + i] * m[7] + m[8 + i] * m[11]);
            }
            r[15] = 1;
            return r;
        }

        private static bool Named(Point point)
        {
            return !string.IsNullOrEmpty(point.Source.Name);
        }

        private static bool HasName(Group group, string name)
        {
            return group.Source.Points.Any(p => p.Name == name);
        }

        /// <summary>
        /// Per name that the unnamed point's group lacks, the best score of the named points of that
        /// name in the other groups of the set: the mean absolute difference between the point's
        /// distances to its group's named points and theirs to their group's points of the same names
        /// (at least two).
        /// </summary>
        private Dictionary<string, double> Scores(Point unnamed, List<Group> set)
        {
            Group group = unnamed.Group;
            List<Point> named = group.Points.Where(Named).ToList();
            var scores = new Dictionary<string, double>();
            foreach (Group other in set.Where(g => g != group))
            {
                foreach (Point candidate in other.Points.Where(p => Named(p) && !HasName(group, p.Source.Name)))
                {
                    List<double> differences = named
                        .Select(p => new { p, same = other.Points.FirstOrDefault(o => o.Source.Name == p.Source.Name) })
                        .Where(x => x.same != null)
                        .Select(x => Math.Abs(Distance(unnamed.Source, x.p.Source) - Distance(candidate.Source, x.same.Source)))
                        .ToList();
                    if (differences.Count < 2)
                        continue;
                    double score = differences.Average();
                    double old;
                    if (!scores.TryGetValue(candidate.Source.Name, out old) || score < old)
                        scores[candidate.Source.Name] = score;
                }
            }
            return scores;
        }

        /// <summary>
        /// Names the unnamed points of the set's groups by their best scores (see Scores): when the
        /// best is at most the threshold and the best of another name is worse by at least minDiff.
        /// </summary>
        internal void IdentifyBefore(List<Group> set, double threshold, double minDiff, Dictionary<uint, string> names)
        {
            IdentThreshold = threshold;
            IdentMinDifference = minDiff;
            names.Clear();
            foreach (Point point in set.SelectMany(g => g.Points).Where(p => !Named(p)).ToList())
            {
                List<KeyValuePair<string, double>> best = Scores(point, set).OrderBy(s => s.Value).Take(2).ToList();
                if (best.Count == 0 || best[0].Value > threshold || best.Count > 1 && best[1].Value - best[0].Value < minDiff)
                    continue;
                point.Source.Name = best[0].Key;
                names.Add(point.Source.Id, best[0].Key);
            }
        }

        /// <summary>
        /// The nearest named point of another registered group in world coordinates, null for none.
        /// </summary>
        private Point Nearest(Point point, out double distance)
        {
            double[] p = Position(point);
            Point nearest = Registered.Where(g => g != point.Group).SelectMany(g => g.Points).Where(Named)
                .OrderBy(o => Distance(p, Position(o))).FirstOrDefault();
            distance = nearest != null ? Distance(p, Position(nearest)) : double.NaN;
            return nearest;
        }

        /// <summary>
        /// Names each unnamed point of a registered group after the nearest named point of another
        /// registered group within the radius, unless its group has that name.
        /// </summary>
        internal void IdentifyAfter(double radius, Dictionary<uint, string> names)
        {
            IdentRadius = radius;
            names.Clear();
            foreach (Point point in Registered.SelectMany(g => g.Points).Where(p => !Named(p)).ToList())
            {
                double distance;
                Point nearest = Nearest(point, out distance);
                if (nearest == null || distance > radius || HasName(point.Group, nearest.Source.Name))
                    continue;
                point.Source.Name = nearest.Source.Name;
                names.Add(point.Source.Id, nearest.Source.Name);
            }
        }

        /// <summary>
        /// Half the smallest world distance between two differently named points of registered
        /// groups; zero for none.
        /// </summary>
        internal double AutoRadius()
        {
            List<Point> named = Registered.SelectMany(g => g.Points).Where(Named).ToList();
            double min = double.PositiveInfinity;
            for (int i = 0; i < named.Count; i++)
            {
                for (int j = i + 1; j < named.Count; j++)
                {
                    if (named[i].Source.Name != named[j].Source.Name)
                        min = Math.Min(min, Distance(Position(named[i]), Position(named[j])));
                }
            }
            return double.IsInfinity(min) ? 0 : min / 2;
        }

        /// <summary>
        /// What identification compares with its threshold: once registered, each unnamed point's
        /// distance to the nearest named point of another group; before, each unnamed point's best
        /// score.
        /// </summary>
        internal List<double> IdentValues()
        {
            var values = new List<double>();
            if (IsRegistered)
            {
                foreach (Point point in Registered.SelectMany(g => g.Points).Where(p => !Named(p)))
                {
                    double distance;
                    if (Nearest(point, out distance) != null)
                        values.Add(distance);
                }
            }
            else
            {
                foreach (Point point in Points.Where(p => !Named(p)))
                {
                    Dictionary<string, double> scores = Scores(point, Groups);
                    if (scores.Count > 0)
                        values.Add(scores.Values.Min());
                }
            }
            return values;
        }

        /// <summary>
        /// Each used name of the registered groups with the weighted mean world position of its
        /// points.
        /// </summary>
        internal List<KeyValuePair<string, double[]>> CommonPoints()
        {
            List<Group> registered = Registered.ToList();
            return registered.SelectMany(g => g.Points).Where(IsUsed).Select(p => p.Source.Name).Distinct()
                .Select(n => new KeyValuePair<string, double[]>(n, Mean(UsedNamed(registered, n)))).ToList();
        }

        internal string RegistrationReport()
        {
            var lines = new List<string>();
            foreach (Group group in Groups)
            {
                lines.Add(string.Format("Группа «{0}»", group.Source.Name));
                if (group.Matrix == null)
                    lines.Add("  Не зарегистрирована");
                else if (group.IsBase)
                    lines.Add("  Базовая");
                else
                {
                    lines.Add("  Матрица:");
                    for (int i = 0; i < 4; i++)
                        lines.Add("    " + string.Join(" ", group.Matrix.Skip(4 * i).Take(4).Select(Number)));
                }
                List<Point> points = group.Points.Where(p => !double.IsNaN(p.Error)).ToList();
                if (points.Count == 0)
                    continue;
                lines.Add("  Средняя квадратичная ошибка: " + Number(Math.Sqrt(points.Average(p => p.Error * p.Error))));
                lines.AddRange(points.Select(p => string.Format("  Точка «{0}»: ошибка {1}", p.Source.Name, Number(p.Error))));
            }
            return string.Join(Environment.NewLine, lines);
        }
    }
}
