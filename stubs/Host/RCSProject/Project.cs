// Stand-in for the CAD host's point cloud project of a drawing (namespace RCSProject): its point
// clouds with their transformations and its registration groups of reference points.
using System.Collections.Generic;
using System.Linq;
using HostMgd.ApplicationServices;

namespace RCSProject
{
    public class PointCloud
    {
        public uint Id { get; internal set; }
        public string Name { get; set; }
        /// <summary>
        /// Row-major 4x4 matrix from the cloud's own frame to the world.
        /// </summary>
        public double[] Transformation { get; set; }
    }

    public class ReferencePoint
    {
        public uint Id { get; internal set; }
        /// <summary>
        /// Empty for an unnamed point.
        /// </summary>
        public string Name { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
    }

    public class RegistrationGroup
    {
        public uint Id { get; internal set; }
        public string Name { get; set; }
        public bool Visible { get; set; }
        public List<ReferencePoint> Points { get; } = new List<ReferencePoint>();
    }

    public class Project
    {
        private uint m_lastCloudId;
        private uint m_lastGroupId;
        private uint m_lastPointId;

        public List<PointCloud> PointClouds { get; } = new List<PointCloud>();
        public List<RegistrationGroup> Groups { get; } = new List<RegistrationGroup>();

        internal Project(DrawingFile file)
        {
            foreach (DrawingFile.Cloud c in file.Clouds)
                PointClouds.Add(new PointCloud { Id = ++m_lastCloudId, Name = c.Name, Transformation = c.Transformation });
            foreach (DrawingFile.Group g in file.Groups)
            {
                RegistrationGroup group = AddGroup(g.Name);
                group.Visible = g.Visible;
                foreach (DrawingFile.Point p in g.Points)
                    AddPoint(group, p.Name, p.X, p.Y, p.Z);
            }
        }

        public RegistrationGroup AddGroup(string name)
        {
            var group = new RegistrationGroup { Id = ++m_lastGroupId, Name = name, Visible = true };
            Groups.Add(group);
            return group;
        }

        public ReferencePoint AddPoint(RegistrationGroup group, string name, double x, double y, double z)
        {
            var point = new ReferencePoint { Id = ++m_lastPointId, Name = name, X = x, Y = y, Z = z };
            group.Points.Add(point);
            return point;
        }

        internal void Write(DrawingFile file)
        {
            file.Clouds = PointClouds.Select(c => new DrawingFile.Cloud { Name = c.Name, Transformation = c.Transformation }).ToList();
            file.Groups = Groups.Select(g => new DrawingFile.Group
            {
                Name = g.Name,
                Visible = g.Visible,
                Points = g.Points.Select(p => new DrawingFile.Point { Name = p.Name, X = p.X, Y = p.Y, Z = p.Z }).ToList()
            }).ToList();
        }
    }
}
