// Stand-in for the CAD host's native multi-registrator interface: pairwise and iterative
// registration, its clusters, errors and report; identification of unnamed points; saving and
// exporting the common points; exporting and applying the transformations.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using RCSProject;

namespace Geometry.reg
{
    public unsafe partial struct iMultiRegistrator
    {
        private const uint GroupToWorld = 1;
        private const uint WorldToGroup = 2;

        public bool startPairwiseRegistration(Dictionary<uint, double> errors)
        {
            MultiRegistrator r = Registrator;
            bool registered = r.RegisterPairwise();
            FillErrors(r, errors);
            return registered;
        }

        public bool startIterativeRegistration(int maxIterations, double criterion, Dictionary<uint, double> errors)
        {
            MultiRegistrator r = Registrator;
            bool registered = r.RegisterIterative(maxIterations, criterion);
            FillErrors(r, errors);
            return registered;
        }

        private static void FillErrors(MultiRegistrator r, Dictionary<uint, double> errors)
        {
            errors.Clear();
            foreach (MultiRegistrator.Point point in r.Points.Where(p => !double.IsNaN(p.Error)))
                errors.Add(point.Source.Id, point.Error);
        }

        /// <summary>
        /// The clusters, numbered from 1, each with the ids of its groups.
        /// </summary>
        public void getPairwiseRegistrationClusters(Dictionary<uint, List<uint>> clusters)
        {
            clusters.Clear();
            uint id = 0;
            foreach (List<MultiRegistrator.Group> cluster in Registrator.Clusters())
                clusters.Add(++id, cluster.Select(g => g.Source.Id).ToList());
        }

        /// <summary>
        /// Disables every enabled group outside the cluster; gives all disabled points.
        /// </summary>
        public void disableAllButThisCluster(uint clusterId, List<uint> disabledPoints, List<uint> unusedGroups, List<uint> unusedPoints)
        {
            MultiRegistrator r = Registrator;
            List<MultiRegistrator.Group> cluster = r.Clusters().ElementAtOrDefault((int)clusterId - 1) ?? new List<MultiRegistrator.Group>();
            List<uint> others = r.Groups.Where(g => g.Enabled && !cluster.Contains(g)).Select(g => g.Source.Id).ToList();
            enableGroups(others, false, disabledPoints, unusedGroups, unusedPoints);
        }

        public void resetRegistration()
        {
            Registrator.ResetRegistration();
        }

        /// <summary>
        /// The report on the registration, kept as the last one.
        /// </summary>
        public string getRegistrationInfo()
        {
            MultiRegistrator r = Registrator;
            r.LastReport = r.RegistrationReport();
            return r.LastReport;
        }

        public bool isThereUnnamedRefsBeforeReg()
        {
            return Registrator.Points.Any(p => p.Enabled && p.Group.Enabled && string.IsNullOrEmpty(p.Source.Name));
        }

        public bool isThereUnnamedRefsAfterReg()
        {
            return Registrator.Registered.SelectMany(g => g.Points).Any(p => string.IsNullOrEmpty(p.Source.Name));
        }

        /// <summary>
        /// Names unnamed points of the groups (all groups when groupIds is null); gives each point
        /// named with its new name.
        /// </summary>
        public void identBeforeReg(List<uint> groupIds, double threshold, double minDiff, Dictionary<uint, string> names, List<uint> unusedGroups, List<uint> unusedPoints)
        {
            MultiRegistrator r = Registrator;
            r.IdentifyBefore(r.Groups.Where(g => groupIds == null || groupIds.Contains(g.Source.Id)).ToList(), threshold, minDiff, names);
            r.FillUnused(unusedGroups, unusedPoints);
        }

        public void getIdentBeforeRegParams(out double threshold, out double minDiff)
        {
            threshold = Registrator.IdentThreshold;
            minDiff = Registrator.IdentMinDifference;
        }

        public void identAfterReg(double radius, Dictionary<uint, string> names, List<uint> unusedGroups, List<uint> unusedPoints)
        {
            MultiRegistrator r = Registrator;
            r.IdentifyAfter(radius, names);
            r.FillUnused(unusedGroups, unusedPoints);
        }

        public void getIdentAfterRegParams(out double radius)
        {
            radius = Registrator.IdentRadius;
        }

        public double identGetAutoRadiusSearch()
        {
            return Registrator.AutoRadius();
        }

        /// <summary>
        /// Ten equal bins from 0 to the largest value that identification compares with its
        /// threshold: the counts, and the eleven limits; both empty without a value.
        /// </summary>
        public void IdentGetDistancesDistribution(List<uint> intervals, List<double> limits)
        {
            List<double> values = Registrator.IdentValues();
            intervals.Clear();
            limits.Clear();
            if (values.Count == 0)
                return;
            double max = values.Max();
            for (int i = 0; i <= 10; i++)
                limits.Add(max * i / 10);
            intervals.AddRange(new uint[10]);
            foreach (double value in values)
                intervals[max > 0 ? System.Math.Min(9, (int)(value / max * 10)) : 0]++;
        }

        /// <summary>
        /// Adds a group of the common points to the drawing's project; false when not registered, or
        /// the name is empty or a group's already.
        /// </summary>
        public bool saveCommonRefPoints(string name)
        {
            MultiRegistrator r = Registrator;
            if (!r.IsRegistered || string.IsNullOrEmpty(name) || r.Project.Groups.Any(g => g.Name == name))
                return false;
            RegistrationGroup group = r.Project.AddGroup(name);
            foreach (KeyValuePair<string, double[]> point in r.CommonPoints())
                r.Project.AddPoint(group, point.Key, point.Value[0], point.Value[1], point.Value[2]);
            return true;
        }

        /// <summary>
        /// Writes the common points to dir/name.txt, one "name x y z" line each; false when not
        /// registered, the name is empty or the folder does not exist.
        /// </summary>
        public bool exportCommonRefPoints(string name, string dir)
        {
            MultiRegistrator r = Registrator;
            if (!r.IsRegistered || string.IsNullOrEmpty(name) || !Directory.Exists(dir))
                return false;
            File.WriteAllLines(Path.Combine(dir, name + ".txt"),
                r.CommonPoints().Select(p => p.Key + " " + string.Join(" ", p.Value.Select(Text))));
            return true;
        }

        public void getExportTransformationSettings(Dictionary<uint, string> types)
        {
            types.Clear();
            types.Add(GroupToWorld, "Из системы группы в мировую");
            types.Add(WorldToGroup, "Из мировой системы в систему группы");
        }

        /// <summary>
        /// Writes dir/(group name).txt with the 4x4 matrix of the type in four rows for each registered
        /// group (of groupIds, or all when null); false when none is registered, the type is unknown or
        /// the folder does not exist.
        /// </summary>
        public bool exportTransformations(List<uint> groupIds, uint typeId, string dir)
        {
            List<MultiRegistrator.Group> groups = Registrator.Registered.Where(g => groupIds == null || groupIds.Contains(g.Source.Id)).ToList();
            if (groups.Count == 0 || typeId != GroupToWorld && typeId != WorldToGroup || !Directory.Exists(dir))
                return false;
            foreach (MultiRegistrator.Group group in groups)
            {
                double[] m = typeId == GroupToWorld ? group.Matrix : MultiRegistrator.Inverse(group.Matrix);
                File.WriteAllLines(Path.Combine(dir, group.Source.Name + ".txt"),
                    Enumerable.Range(0, 4).Select(i => string.Join(" ", m.Skip(4 * i).Take(4).Select(Text))));
            }
            return true;
        }

        /// <summary>
        /// Sets the point cloud's transformation in the drawing to the group's matrix; false when the
        /// group is not registered or the cloud unknown.
        /// </summary>
        public bool ApplyTransformation(uint groupId, uint cloudId)
        {
            MultiRegistrator r = Registrator;
            MultiRegistrator.Group group = r.Registered.FirstOrDefault(g => g.Source.Id == groupId);
            PointCloud cloud = r.Project.PointClouds.FirstOrDefault(c => c.Id == cloudId);
            if (group == null || cloud == null)
                return false;
            cloud.Transformation = (double[])group.Matrix.Clone();
            return true;
        }

        /// <summary>
        /// Applies each registered group's matrix to the cloud of the same name; false when no cloud
        /// matched.
        /// </summary>
        public bool ApplyTransformations()
        {
            MultiRegistrator r = Registrator;
            bool applied = false;
            foreach (MultiRegistrator.Group group in r.Registered)
            {
                foreach (PointCloud cloud in r.Project.PointClouds.Where(c => c.Name == group.Source.Name))
                {
                    cloud.Transformation = (double[])group.Matrix.Clone();
                    applied = true;
                }
            }
            return applied;
        }

        private static string Text(double value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }
    }
}
