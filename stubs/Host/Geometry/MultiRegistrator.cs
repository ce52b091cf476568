// Stand-in for the CAD host's registration engine: the state of one registration (the groups taken
// into it, their points, flags, weights and transformations) over a document's point cloud project.
using System.Collections.Generic;
using System.Linq;
using HostMgd.ApplicationServices;
using RCSProject;

namespace Geometry.reg
{
    public partial class MultiRegistrator
    {
        internal class Group
        {
            public RegistrationGroup Source;
            public bool Enabled = true;
            public bool IsBase;
            /// <summary>
            /// Row-major 4x4 matrix from the group's frame to the world; null while not registered.
            /// </summary>
            public double[] Matrix;
            public List<Point> Points = new List<Point>();
        }

        internal class Point
        {
            public ReferencePoint Source;
            public Group Group;
            public bool Enabled = true;
            public double Weight = 1;
            public double Error = double.NaN;
        }

        internal MultiRegistrator(Document document)
        {
            Document = document;
            Project = document.Project;
        }

        internal Document Document { get; private set; }
        internal Project Project { get; private set; }

        /// <summary>
        /// The groups taken into the registration, in the order they were taken.
        /// </summary>
        internal List<Group> Groups { get; } = new List<Group>();

        /// <summary>
        /// The text of the report produced last, which saveInfo writes; null before any.
        /// </summary>
        internal string LastReport { get; set; }

        internal IEnumerable<Point> Points
        {
            get { return Groups.SelectMany(g => g.Points); }
        }

        /// <summary>
        /// Enabled, named, in an enabled group, and some enabled point of another enabled group has
        /// the same name.
        /// </summary>
        internal bool IsUsed(Point point)
        {
            if (!point.Enabled || !point.Group.Enabled || string.IsNullOrEmpty(point.Source.Name))
                return false;
            return Points.Any(p => p.Group != point.Group && p.Enabled && p.Group.Enabled && p.Source.Name == point.Source.Name);
        }

        internal bool IsUsed(Group group)
        {
            return group.Points.Count(IsUsed) >= 3;
        }

        /// <summary>
        /// The point in world coordinates once its group is registered, else in the group's own.
        /// </summary>
        internal static double[] Position(Point point)
        {
            ReferencePoint p = point.Source;
            double[] m = point.Group.Matrix;
            if (m == null)
                return new[] { p.X, p.Y, p.Z };
            return new[]
            {
                m[0] * p.X + m[1] * p.Y + m[2] * p.Z + m[3],
                m[4] * p.X + m[5] * p.Y + m[6] * p.Z + m[7],
                m[8] * p.X + m[9] * p.Y + m[10] * p.Z + m[11]
            };
        }

        internal List<uint> UnusedGroups()
        {
            return Groups.Where(g => !IsUsed(g)).Select(g => g.Source.Id).ToList();
        }

        internal List<uint> UnusedPoints()
        {
            return Points.Where(p => !IsUsed(p)).Select(p => p.Source.Id).ToList();
        }
    }
}
