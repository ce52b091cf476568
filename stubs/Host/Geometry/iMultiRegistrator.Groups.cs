// Stand-in for the CAD host's native multi-registrator interface: taking groups into the
// registration; enabling, base flags, weights, renaming and deleting of groups and points; their
// visibility, the current view on them, reports and help.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RCSProject;

namespace Geometry.reg
{
    /// <summary>
    /// A reference point of the registration as the registrator hands it out; the name is empty for
    /// an unnamed point.
    /// </summary>
    public class RefPointInfo
    {
        public uint Id;
        public uint GroupId;
        public string Name;
        public double Weight;
    }

    public unsafe partial struct iMultiRegistrator
    {
        private const uint TextInfoFormat = 0;

        /// <summary>
        /// Id and name of each group of the project not yet in the registration.
        /// </summary>
        public void getGroups(Dictionary<uint, string> groups)
        {
            MultiRegistrator r = Registrator;
            groups.Clear();
            foreach (RegistrationGroup group in r.Project.Groups.Where(g => r.Groups.All(x => x.Source != g)))
                groups.Add(group.Id, group.Name);
        }

        /// <summary>
        /// Takes the groups into the registration and gives their points.
        /// </summary>
        public void getRefPoints(List<uint> groupIds, List<RefPointInfo> points, List<uint> unusedGroups, List<uint> unusedPoints)
        {
            MultiRegistrator r = Registrator;
            points.Clear();
            foreach (RegistrationGroup source in r.Project.Groups.Where(g => groupIds.Contains(g.Id) && r.Groups.All(x => x.Source != g)).ToList())
            {
                var group = new MultiRegistrator.Group { Source = source };
                group.Points.AddRange(source.Points.Select(p => new MultiRegistrator.Point { Source = p, Group = group }));
                r.Groups.Add(group);
                points.AddRange(group.Points.Select(p => new RefPointInfo { Id = p.Source.Id, GroupId = source.Id, Name = p.Source.Name, Weight = p.Weight }));
            }
            r.FillUnused(unusedGroups, unusedPoints);
        }

        /// <summary>
        /// Enables or disables the groups and their points; gives all disabled points.
        /// </summary>
        public void enableGroups(List<uint> groupIds, bool enable, List<uint> disabledPoints, List<uint> unusedGroups, List<uint> unusedPoints)
        {
            MultiRegistrator r = Registrator;
            foreach (MultiRegistrator.Group group in r.Groups.Where(g => groupIds.Contains(g.Source.Id)))
            {
                group.Enabled = enable;
                group.Points.ForEach(p => p.Enabled = enable);
            }
            disabledPoints.Clear();
            disabledPoints.AddRange(r.Points.Where(p => !p.Enabled).Select(p => p.Source.Id));
            r.FillUnused(unusedGroups, unusedPoints);
        }

        /// <summary>
        /// Enables or disables the points; a group follows its points: disabled when all are, enabled
        /// with any. Gives all disabled groups.
        /// </summary>
        public void enableRefPoints(List<uint> refPointIds, bool enable, List<uint> disabledGroups, List<uint> unusedGroups, List<uint> unusedPoints)
        {
            MultiRegistrator r = Registrator;
            List<MultiRegistrator.Point> points = r.Points.Where(p => refPointIds.Contains(p.Source.Id)).ToList();
            points.ForEach(p => p.Enabled = enable);
            foreach (MultiRegistrator.Group group in points.Select(p => p.Group).Distinct())
                group.Enabled = group.Points.Any(p => p.Enabled);
            disabledGroups.Clear();
            disabledGroups.AddRange(r.Groups.Where(g => !g.Enabled).Select(g => g.Source.Id));
            r.FillUnused(unusedGroups, unusedPoints);
        }

        /// <summary>
        /// Adds the enabled ones of the groups to the base groups, or takes the groups out; gives all
        /// base groups and their points.
        /// </summary>
        public void setBaseGroups(List<uint> groupIds, bool isBase, List<uint> baseGroups, List<uint> baseRefPoints, List<uint> unusedGroups, List<uint> unusedPoints)
        {
            MultiRegistrator r = Registrator;
            foreach (MultiRegistrator.Group group in r.Groups.Where(g => groupIds.Contains(g.Source.Id) && (g.Enabled || !isBase)))
                group.IsBase = isBase;
            baseGroups.Clear();
            baseGroups.AddRange(r.Groups.Where(g => g.IsBase).Select(g => g.Source.Id));
            baseRefPoints.Clear();
            baseRefPoints.AddRange(r.Points.Where(p => p.Group.IsBase).Select(p => p.Source.Id));
            r.FillUnused(unusedGroups, unusedPoints);
        }

        /// <summary>
        /// Sets the weight of the points; false, and nothing set, unless the weight is above zero.
        /// </summary>
        public bool setWeightRefPoints(List<uint> refPointIds, double weight, List<uint> unusedGroups, List<uint> unusedPoints)
        {
            MultiRegistrator r = Registrator;
            bool valid = weight > 0;
            if (valid)
            {
                foreach (MultiRegistrator.Point point in r.Points.Where(p => refPointIds.Contains(p.Source.Id)))
                    point.Weight = weight;
            }
            r.FillUnused(unusedGroups, unusedPoints);
            return valid;
        }

        /// <summary>
        /// Renames the group in the drawing and gives its points; false for an empty name or one
        /// another group of the project has.
        /// </summary>
        public bool renameGroup(uint groupId, string name, List<uint> renamedRefPoints)
        {
            MultiRegistrator r = Registrator;
            MultiRegistrator.Group group = r.Groups.FirstOrDefault(g => g.Source.Id == groupId);
            if (group == null || string.IsNullOrEmpty(name) || r.Project.Groups.Any(g => g != group.Source && g.Name == name))
                return false;
            group.Source.Name = name;
            renamedRefPoints.Clear();
            renamedRefPoints.AddRange(group.Points.Select(p => p.Source.Id));
            return true;
        }

        /// <summary>
        /// Renames the point in the drawing and gives its id; false for an empty name or one another
        /// point of its group has.
        /// </summary>
        public bool renameRefPoint(uint refPointId, string name, ref uint renamedRefPoint, List<uint> unusedGroups, List<uint> unusedPoints)
        {
            MultiRegistrator r = Registrator;
            MultiRegistrator.Point point = r.Points.FirstOrDefault(p => p.Source.Id == refPointId);
            bool valid = point != null && !string.IsNullOrEmpty(name) && point.Group.Source.Points.All(p => p == point.Source || p.Name != name);
            if (valid)
            {
                point.Source.Name = name;
                renamedRefPoint = refPointId;
            }
            r.FillUnused(unusedGroups, unusedPoints);
            return valid;
        }

        /// <summary>
        /// Takes the groups out of the registration; gives their points.
        /// </summary>
        public void deleteGroups(List<uint> groupIds, List<uint> deletedRefPoints, List<uint> unusedGroups, List<uint> unusedPoints)
        {
            MultiRegistrator r = Registrator;
            deletedRefPoints.Clear();
            deletedRefPoints.AddRange(r.Points.Where(p => groupIds.Contains(p.Group.Source.Id)).Select(p => p.Source.Id));
            r.Groups.RemoveAll(g => groupIds.Contains(g.Source.Id));
            r.FillUnused(unusedGroups, unusedPoints);
        }

        /// <summary>
        /// Takes the points out of the registration, and the groups left with no point; gives those
        /// groups.
        /// </summary>
        public void deleteRefPoints(List<uint> refPointIds, List<uint> deletedGroups, List<uint> unusedGroups, List<uint> unusedPoints)
        {
            MultiRegistrator r = Registrator;
            deletedGroups.Clear();
            foreach (MultiRegistrator.Group group in r.Groups)
            {
                if (group.Points.RemoveAll(p => refPointIds.Contains(p.Source.Id)) > 0 && group.Points.Count == 0)
                    deletedGroups.Add(group.Source.Id);
            }
            r.Groups.RemoveAll(g => deletedGroups.Contains(g.Source.Id));
            r.FillUnused(unusedGroups, unusedPoints);
        }

        /// <summary>
        /// Makes the groups visible or invisible in the drawing.
        /// </summary>
        public void setVisibility(List<uint> groupIds, bool visible)
        {
            foreach (RegistrationGroup group in Registrator.Project.Groups.Where(g => groupIds.Contains(g.Id)))
                group.Visible = visible;
        }

        /// <summary>
        /// Sets the current view to frame the group's points.
        /// </summary>
        public void showGroup(uint groupId)
        {
            MultiRegistrator r = Registrator;
            r.FrameView(r.Points.Where(p => p.Group.Source.Id == groupId));
        }

        /// <summary>
        /// Centres the current view on the point.
        /// </summary>
        public void showRefPoint(uint refPointId)
        {
            MultiRegistrator r = Registrator;
            r.CenterView(r.Points.First(p => p.Source.Id == refPointId));
        }

        /// <summary>
        /// Sets the current view to frame all groups of the registration.
        /// </summary>
        public void showAll()
        {
            MultiRegistrator r = Registrator;
            r.FrameView(r.Points);
        }

        /// <summary>
        /// The report on the groups, kept as the last one.
        /// </summary>
        public string getInfoAboutGroups(List<uint> groupIds)
        {
            MultiRegistrator r = Registrator;
            r.LastReport = string.Join(Environment.NewLine,
                r.Groups.Where(g => groupIds.Contains(g.Source.Id)).SelectMany(g => r.Report(g)));
            return r.LastReport;
        }

        /// <summary>
        /// The report on the points, kept as the last one.
        /// </summary>
        public string getInfoAboutRefPoints(List<uint> refPointIds)
        {
            MultiRegistrator r = Registrator;
            r.LastReport = string.Join(Environment.NewLine,
                r.Points.Where(p => refPointIds.Contains(p.Source.Id)).SelectMany(p => r.Report(p)));
            return r.LastReport;
        }

        /// <summary>
        /// The formats saveInfo writes: id and file filter, each ending with its own "|".
        /// </summary>
        public void getInfoSettings(Dictionary<uint, string> formats)
        {
            formats.Clear();
            formats.Add(TextInfoFormat, "Текстовый файл (*.txt)|*.txt|");
        }

        /// <summary>
        /// Writes the last report in the format; false without a report, for another format or when
        /// the file cannot be written.
        /// </summary>
        public bool saveInfo(string fileName, uint formatId)
        {
            string report = Registrator.LastReport;
            if (report == null || formatId != TextInfoFormat)
                return false;
            try
            {
                File.WriteAllText(fileName, report + Environment.NewLine);
                return true;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
            {
                return false;
            }
        }

        /// <summary>
        /// Shows the registration help topic: the topic's name on the command line.
        /// </summary>
        public void help()
        {
            Registrator.Document.Editor.WriteMessage("Справка: Регистрация групп по опорным точкам");
        }
    }
}
