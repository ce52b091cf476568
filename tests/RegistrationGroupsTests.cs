/*
 * Checks the multi-group registration wrapper's handling of groups and points on one drawing:
 * which are taken, disabled, made base, renamed or deleted, how the current view is framed, and
 * how reports are made and saved. xUnit builds a new instance for each test, so the constructor
 * opens groups.drw and creates a wrapper every time, and Dispose releases the wrapper before the
 * drawings. The unused-group and unused-point lists are fields passed by ref to the wrapper calls,
 * so each assertion sees them as the last such call left them.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Geometry;
using HostMgd.ApplicationServices;
using NPC;
using Xunit;

namespace Tests
{
    /// <summary>
    /// MultiRegistratorWrapper on groups.drw: Scan 1 (A B C D), Scan 2 (A B C and
    /// an unnamed point), Scan 3 (A B E), Scan 4 (A B C).
    /// </summary>
    public class RegistrationGroupsTests : System.IDisposable
    {
        private readonly Drawings m_drawings = new Drawings();
        private readonly Document m_document;
        private readonly MultiRegistratorWrapper m_wrapper;
        /// <summary>
        /// Start empty and are filled through the wrapper's ref parameters; after a take they hold
        /// Scan 3, and the points D, unnamed and E.
        /// </summary>
        private List<uint> m_unusedGroups = new List<uint>();
        private List<uint> m_unusedPoints = new List<uint>();

        public RegistrationGroupsTests()
        {
            m_document = m_drawings.Open("groups.drw");
            m_wrapper = new MultiRegistratorWrapper();
        }

        public void Dispose()
        {
            // The wrapper is released before the drawings it was built on.
            m_wrapper.Dispose();
            m_drawings.Dispose();
        }

        private List<uint> Groups(params string[] names)
        {
            // Maps group names to ids in the order given; First throws if a name is missing.
            return names.Select(n => m_document.Project.Groups.First(g => g.Name == n).Id).ToList();
        }

        private List<uint> Points(string group, params string[] names)
        {
            var points = m_document.Project.Groups.First(g => g.Name == group).Points;
            // With no names, returns all of the group's point ids in stored order; otherwise
            // returns the named points' ids in the order given, where "" finds the unnamed point.
            return names.Length == 0 ? points.Select(p => p.Id).ToList() : names.Select(n => points.First(p => p.Name == n).Id).ToList();
        }

        private List<RefPoint> Take()
        {
            // Takes Scan 1 to Scan 3, but not Scan 4, into the registration; most tests start from
            // this state.
            return m_wrapper.getRefPoints(Groups("Scan 1", "Scan 2", "Scan 3"), ref m_unusedGroups, ref m_unusedPoints);
        }

        /// <summary>
        /// Compares to nine decimal places and also requires the clip text to still be "clip" after
        /// each framing.
        /// </summary>
        private void AssertView(double x, double y, double height, double width)
        {
            DrawingFile.View view = m_document.CurrentView;
            Assert.Equal(x, view.CenterX, 9);
            Assert.Equal(y, view.CenterY, 9);
            Assert.Equal(height, view.Height, 9);
            Assert.Equal(width, view.Width, 9);
            Assert.Equal("clip", view.Clip);
        }

        [Fact]
        public void SelectedGroupsAreTakenWithTheirPoints()
        {
            var available = new Dictionary<uint, string>();
            m_wrapper.getGroups(ref available);
            // Before a take all four groups are offered; the recheck at the end shows only Scan 4
            // remains, so taken groups leave the available list.
            Assert.Equal(new[] { "Scan 1", "Scan 2", "Scan 3", "Scan 4" }, available.Values);

            List<RefPoint> points = Take();
            // Points come back group by group in the order the groups were passed, each group's
            // points in stored order, every one with weight 1.
            Assert.Equal(Points("Scan 1").Concat(Points("Scan 2")).Concat(Points("Scan 3")), points.Select(p => p.Id));
            Assert.Equal(new[] { "A", "B", "C", "" }, points.Where(p => p.GroupId == Groups("Scan 2")[0]).Select(p => p.Name));
            Assert.All(points, p => Assert.Equal(1, p.Weight));
            Assert.Equal(Groups("Scan 3"), m_unusedGroups);
            Assert.Equal(Points("Scan 1", "D").Concat(Points("Scan 2", "")).Concat(Points("Scan 3", "E")), m_unusedPoints);

            m_wrapper.getGroups(ref available);
            Assert.Equal(new[] { "Scan 4" }, available.Values);
        }

        [Fact]
        public void GroupsAreDisabledAndEnabledBaseGroupsSetAndWeightsStored()
        {
            Take();
            var disabledPoints = new List<uint>();
            // Disabling Scan 1 returns all its points as disabled and marks all three taken groups
            // unused; enabling it restores the earlier lists.
            m_wrapper.disableGroups(Groups("Scan 1"), ref disabledPoints, ref m_unusedGroups, ref m_unusedPoints);
            Assert.Equal(Points("Scan 1"), disabledPoints);
            Assert.Equal(Groups("Scan 1", "Scan 2", "Scan 3"), m_unusedGroups);
            m_wrapper.enableGroups(Groups("Scan 1"), ref disabledPoints, ref m_unusedGroups, ref m_unusedPoints);
            Assert.Empty(disabledPoints);
            Assert.Equal(Groups("Scan 3"), m_unusedGroups);

            var baseGroups = new List<uint>();
            var basePoints = new List<uint>();
            // The base lists end up holding what is left after setting two groups and unsetting
            // one: Scan 2 and its points.
            m_wrapper.setBaseGroups(Groups("Scan 1", "Scan 2"), ref baseGroups, ref basePoints, ref m_unusedGroups, ref m_unusedPoints);
            m_wrapper.unsetBaseGroups(Groups("Scan 1"), ref baseGroups, ref basePoints, ref m_unusedGroups, ref m_unusedPoints);
            Assert.Equal(Groups("Scan 2"), baseGroups);
            Assert.Equal(Points("Scan 2"), basePoints);

            // The weight is stored per point and then shows in that point's report.
            Assert.True(m_wrapper.setWeightRefPoints(Points("Scan 1", "A"), 2.5, ref m_unusedGroups, ref m_unusedPoints));
            Assert.Contains("Вес: 2.5", m_wrapper.getInfoAboutRefPoints(Points("Scan 1", "A")));
        }

        [Fact]
        public void GroupsAndPointsAreRenamedAndDeleted()
        {
            Take();
            uint scan1 = Groups("Scan 1")[0];
            var renamedPoints = new List<uint>();
            // Renaming a group reports all its points as renamed, and the group is found under the
            // new name afterwards.
            Assert.True(m_wrapper.renameGroup(scan1, "Станция 1", ref renamedPoints));
            Assert.Equal(Points("Станция 1"), renamedPoints);

            uint renamed = uint.MaxValue;
            uint unnamed = Points("Scan 2", "")[0];
            // Naming the unnamed point D returns its own id and removes both it and Scan 1's D
            // from the unused points, leaving only E.
            Assert.True(m_wrapper.renameRefPoint(unnamed, "D", ref renamed, ref m_unusedGroups, ref m_unusedPoints));
            Assert.Equal(unnamed, renamed);
            Assert.Equal(Points("Scan 3", "E"), m_unusedPoints);

            // Deleting Scan 3 returns its points and empties both unused lists.
            List<uint> deletedPoints = m_wrapper.deleteGroups(Groups("Scan 3"), ref m_unusedGroups, ref m_unusedPoints);
            Assert.Equal(Points("Scan 3"), deletedPoints);
            Assert.Empty(m_unusedGroups);
            Assert.Empty(m_unusedPoints);
        }

        [Fact]
        public void GroupsAreMadeInvisibleAndShownInTheCurrentView()
        {
            Take();
            m_wrapper.setVisibility(Groups("Scan 2"), false);
            // Only Scan 2's Visible flag changes; the flags are read in group order.
            Assert.Equal(new[] { true, false, true, true }, m_document.Project.Groups.Select(g => g.Visible));

            m_wrapper.showGroup(Groups("Scan 1")[0]);
            // Each call reframes the current view on its target: the expected values are centre x,
            // centre y, height and width.
            AssertView(5, 5, 11, 22);
            m_wrapper.showRefPoint(Points("Scan 1", "D")[0]);
            AssertView(10, 10, 11, 22);
            m_wrapper.showAll();
            AssertView(55, 5.5, 60.5, 121);
        }

        [Fact]
        public void InformationIsReportedAndTheLastReportSaved()
        {
            Take();
            var formats = new Dictionary<uint, string>();
            m_wrapper.getInfoSettings(ref formats);
            // Exactly one report format is offered, and its description ends with a bar.
            uint format = formats.Keys.Single();
            Assert.EndsWith("|", formats[format]);
            string file = Path.Combine(m_drawings.Folder, "info.txt");
            // Saving fails while no report has been made.
            Assert.False(m_wrapper.saveInfo(file, format));

            string groups = m_wrapper.getInfoAboutGroups(Groups("Scan 1"));
            Assert.Contains("Группа «Scan 1»", groups);
            Assert.Contains("Точек: 4, используемых: 3", groups);
            string points = m_wrapper.getInfoAboutRefPoints(Points("Scan 2", ""));
            Assert.Contains("Точка без имени группы «Scan 2»", points);
            Assert.Contains("Координаты: 5 5 0", points);

            // Saving writes only the last report made, the point report, not the group report made
            // before it.
            Assert.True(m_wrapper.saveInfo(file, format));
            Assert.Equal(points, File.ReadAllText(file).TrimEnd());
            // A folder that does not exist makes saving fail.
            Assert.False(m_wrapper.saveInfo(Path.Combine(m_drawings.Folder, "missing", "info.txt"), format));
        }
    }
}
