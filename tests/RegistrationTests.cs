/*
 * Runs registrations on groups that hold the same world points in different frames, and checks
 * errors, clusters, the naming of unnamed points, common points saved and exported, exported
 * matrices and matrices applied to point clouds. Each test opens registration.drw and uses Take to
 * put the listed groups into a fresh wrapper, with the first group as base, then disposes the
 * wrapper before the drawings. The two matrices below give the expected exports, and F's point 7
 * is the only point with a nonzero error.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Geometry;
using HostMgd.ApplicationServices;
using Xunit;

namespace Tests
{
    /// <summary>
    /// registration.drw: groups A-F hold the world points 1-8 in their own frames (B: turned 90°
    /// about z and moved by 5 -3 2; E: turned 90° about x and moved by -2 4 1); F's point 7 is 0.5
    /// off; B has two unnamed points, at the world's point 4 and far from all.
    /// </summary>
    public class RegistrationTests
    {
        /// <summary>
        /// Row-major 4x4 matrix with a 90° turn about z and a shift of 5 -3 2: it maps (x, y, z) to
        /// (-y + 5, x - 3, z + 2), so (1, 0, 0) goes to (5, -2, 2).
        /// </summary>
        private static readonly double[] MatrixB = { 0, -1, 0, 5, 1, 0, 0, -3, 0, 0, 1, 2, 0, 0, 0, 1 };
        /// <summary>
        /// Maps (x, y, z) to (x + 2, z - 1, -y + 4), which undoes the matrix written to the second
        /// cloud, (x - 2, -z + 4, y + 1): (0, 0, 0) goes to (-2, 4, 1) and back.
        /// </summary>
        private static readonly double[] WorldToE = { 1, 0, 0, 2, 0, 0, 1, -1, 0, -1, 0, 4, 0, 0, 0, 1 };

        private static uint Id(Document document, string group)
        {
            return document.Project.Groups.First(g => g.Name == group).Id;
        }

        private static uint PointId(Document document, string group, int index)
        {
            // The index is the point's place in the group's stored list; First throws if no group
            // has the name.
            return document.Project.Groups.First(g => g.Name == group).Points[index].Id;
        }

        /// <summary>
        /// A wrapper with the groups taken into the registration, the first of them the base one
        /// unless noBase.
        /// </summary>
        private static MultiRegistratorWrapper Take(Document document, bool noBase, params string[] groups)
        {
            // Each call builds a new wrapper; the unused lists it fills are dropped, and the
            // caller owns and disposes the wrapper.
            var wrapper = new MultiRegistratorWrapper();
            var unusedGroups = new List<uint>();
            var unusedPoints = new List<uint>();
            List<uint> ids = groups.Select(g => Id(document, g)).ToList();
            wrapper.getRefPoints(ids, ref unusedGroups, ref unusedPoints);
            if (!noBase)
            {
                var baseGroups = new List<uint>();
                var basePoints = new List<uint>();
                // Only the first listed group becomes base.
                wrapper.setBaseGroups(ids.Take(1).ToList(), ref baseGroups, ref basePoints, ref unusedGroups, ref unusedPoints);
            }
            return wrapper;
        }

        private static double[] Numbers(IEnumerable<string> lines)
        {
            // Splits each line on single spaces and parses with the invariant culture, so "0.5"
            // reads the same under any locale; all lines go into one array, so four lines of four
            // numbers give the 16 matrix entries.
            return lines.SelectMany(l => l.Split(' ')).Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
        }

        private static void Near(double[] expected, double[] actual)
        {
            // Checks the lengths match, then checks every entry within 1e-9; a failure message
            // lists the actual values.
            Assert.Equal(expected.Length, actual.Length);
            for (int i = 0; i < expected.Length; i++)
                Assert.True(Math.Abs(expected[i] - actual[i]) < 1e-9, string.Join(" ", actual));
        }

        [Fact]
        public void PairwiseRegistrationChainsTheGroupsAndGivesTheErrors()
        {
            using (var drawings = new Drawings())
            {
                Document document = drawings.Open("registration.drw");
                using (MultiRegistratorWrapper wrapper = Take(document, false, "A", "B", "E", "F"))
                {
                    var errors = new Dictionary<uint, double>();
                    // Pairwise registration succeeds and gives one error per point used, 17 in
                    // all; only point 7 in E and its counterpart in F are off, by 0.5, and every
                    // other error is below 1e-9.
                    Assert.True(wrapper.startPairwiseRegistration(ref errors));

                    // Index 3 is point 7 in both E and F.
                    uint seven = PointId(document, "E", 3), movedSeven = PointId(document, "F", 3);
                    Assert.Equal(0.5, errors[seven], 9);
                    Assert.Equal(0.5, errors[movedSeven], 9);
                    Assert.Equal(17, errors.Count);
                    Assert.All(errors.Where(e => e.Key != seven && e.Key != movedSeven), e => Assert.True(e.Value < 1e-9));

                    string info = wrapper.getRegistrationInfo();
                    // The report marks A as the base group and gives point 7's error.
                    Assert.Contains("Группа «A»" + Environment.NewLine + "  Базовая", info);
                    Assert.Contains("  Точка «7»: ошибка 0.5", info);
                    string file = Path.Combine(drawings.Folder, "info.txt");
                    // Format 0 saves the registration report unchanged.
                    Assert.True(wrapper.saveInfo(file, 0));
                    Assert.Equal(info, File.ReadAllText(file).TrimEnd());

                    wrapper.resetRegistration();
                    // After a reset, exporting fails.
                    Assert.False(wrapper.exportTransformations(1, drawings.Folder));
                }
            }
        }

        [Fact]
        public void PairwiseFailureOffersTheClusterOfTheBaseGroupAndIterativeReachesTheRest()
        {
            using (var drawings = new Drawings())
            {
                Document document = drawings.Open("registration.drw");
                using (MultiRegistratorWrapper wrapper = Take(document, false, "A", "B", "C"))
                {
                    // C shares one name with A and two with B: only the union of both reaches it.
                    var errors = new Dictionary<uint, double>();
                    // Iterative registration, called with 10 and 1e-12, reaches C's three shared
                    // points, all with errors below 1e-9.
                    Assert.True(wrapper.startIterativeRegistration(10, 1e-12, ref errors));
                    Assert.Equal(3, errors.Keys.Count(id => document.Project.Groups.First(g => g.Name == "C").Points.Any(p => p.Id == id)));
                    Assert.All(errors.Values, e => Assert.True(e < 1e-9));

                    // Pairwise registration fails on the same groups and empties the errors
                    // dictionary it was given.
                    Assert.False(wrapper.startPairwiseRegistration(ref errors));
                    Assert.Empty(errors);
                    var clusters = new Dictionary<uint, List<uint>>();
                    wrapper.getPairwiseRegistrationClusters(ref clusters);
                    // The only cluster, numbered 1, holds A and B.
                    Assert.Equal(new uint[] { 1 }, clusters.Keys);
                    Assert.Equal(new[] { Id(document, "A"), Id(document, "B") }, clusters[1]);

                    var disabledPoints = new List<uint>();
                    var unusedGroups = new List<uint>();
                    var unusedPoints = new List<uint>();
                    // Disabling everything outside cluster 1 disables C's points and marks C
                    // unused, after which pairwise registration succeeds.
                    wrapper.disableAllButThisCluster(1, ref disabledPoints, ref unusedGroups, ref unusedPoints);
                    Assert.Equal(document.Project.Groups.First(g => g.Name == "C").Points.Select(p => p.Id), disabledPoints);
                    Assert.Equal(new[] { Id(document, "C") }, unusedGroups);
                    Assert.True(wrapper.startPairwiseRegistration(ref errors));
                }
            }
        }

        [Fact]
        public void IdentificationBeforeRegistrationMatchesDistancesToNamedPoints()
        {
            using (var drawings = new Drawings())
            {
                Document document = drawings.Open("registration.drw");
                // Index 6 is the unnamed point of B that lies at the world's point 4.
                uint unnamed = PointId(document, "B", 6);
                using (MultiRegistratorWrapper wrapper = Take(document, false, "A", "B", "C", "E", "F"))
                {
                    Assert.True(wrapper.isThereUnnamedRefsBeforeReg());
                    var intervals = new List<uint>();
                    var limits = new List<double>();
                    // The distances fall into 10 intervals bounded by 11 limits; one unnamed point
                    // lands in the first interval and the other in the last.
                    wrapper.IdentGetDistancesDistribution(ref intervals, ref limits);
                    Assert.Equal(11, limits.Count);
                    Assert.Equal(new uint[] { 1, 0, 0, 0, 0, 0, 0, 0, 0, 1 }, intervals);

                    // 4 matches best, but 7 (of E and F) is not worse by the minimal difference.
                    var names = new Dictionary<uint, string>();
                    var unusedGroups = new List<uint>();
                    var unusedPoints = new List<uint>();
                    // Over all taken groups, with 0.2 and 1000, no point is named.
                    wrapper.identBeforeReg(0.2, 1000, ref names, ref unusedGroups, ref unusedPoints);
                    Assert.Empty(names);
                    // Limited to A and B, with threshold 0.2 and minimal difference 0.3, the
                    // unnamed point is named 4; the name is written into the project and the point
                    // leaves the unused points.
                    wrapper.identBeforeReg(new List<uint> { Id(document, "A"), Id(document, "B") }, 0.2, 0.3, ref names, ref unusedGroups, ref unusedPoints);
                    Assert.Equal(new Dictionary<uint, string> { { unnamed, "4" } }, names);
                    Assert.Equal("4", document.Project.Groups.First(g => g.Name == "B").Points[6].Name);
                    Assert.DoesNotContain(unnamed, unusedPoints);
                    double threshold, minDiff;
                    // The threshold and minimal difference from the last call are kept.
                    wrapper.getIdentBeforeRegParams(out threshold, out minDiff);
                    Assert.Equal(new[] { 0.2, 0.3 }, new[] { threshold, minDiff });
                }
            }
        }

        [Fact]
        public void IdentificationAfterRegistrationTakesTheNearestNameWithinTheRadius()
        {
            using (var drawings = new Drawings())
            {
                Document document = drawings.Open("registration.drw");
                uint unnamed = PointId(document, "B", 6);
                using (MultiRegistratorWrapper wrapper = Take(document, false, "A", "B", "E", "F"))
                {
                    var errors = new Dictionary<uint, double>();
                    // After a successful registration, the unnamed points are still reported as
                    // unnamed.
                    Assert.True(wrapper.startPairwiseRegistration(ref errors));
                    Assert.True(wrapper.isThereUnnamedRefsAfterReg());
                    var intervals = new List<uint>();
                    var limits = new List<double>();
                    wrapper.IdentGetDistancesDistribution(ref intervals, ref limits);
                    Assert.Equal(new uint[] { 1, 0, 0, 0, 0, 0, 0, 0, 0, 1 }, intervals);
                    // The far point's nearest named point is F's point 7.
                    Assert.Equal(Math.Sqrt(30 * 30 + 40 * 40 + 46.5 * 46.5), limits[10], 9);

                    var names = new Dictionary<uint, string>();
                    var unusedGroups = new List<uint>();
                    var unusedPoints = new List<uint>();
                    // Within radius 1, only the point at the world's point 4 is named; the far
                    // point has no named point that close.
                    wrapper.identAfterReg(1, ref names, ref unusedGroups, ref unusedPoints);
                    Assert.Equal(new Dictionary<uint, string> { { unnamed, "4" } }, names);
                    double radius;
                    wrapper.getIdentAfterRegParams(out radius);
                    Assert.Equal(1, radius);
                    // Points 5 and 8 are the nearest two of different names.
                    Assert.Equal(Math.Sqrt(59) / 2, wrapper.identGetAutoRadiusSearch(), 9);
                }
            }
        }

        [Fact]
        public void CommonPointsAreSavedAsAGroupAndExported()
        {
            using (var drawings = new Drawings())
            {
                Document document = drawings.Open("registration.drw");
                using (MultiRegistratorWrapper wrapper = Take(document, false, "A", "B"))
                {
                    // Common points cannot be saved before a registration.
                    Assert.False(wrapper.saveCommonRefPoints("Common"));
                    var errors = new Dictionary<uint, double>();
                    Assert.True(wrapper.startPairwiseRegistration(ref errors));

                    // A name already held by a group is refused.
                    Assert.False(wrapper.saveCommonRefPoints("A"));
                    Assert.True(wrapper.saveCommonRefPoints("Common"));
                    document.Save();
                    // The saved group is last in the file and holds points 1, 2 and 3 at their
                    // world coordinates.
                    DrawingFile.Group saved = DrawingFile.Read(document.Name).Groups.Last();
                    Assert.Equal("Common", saved.Name);
                    Assert.Equal(new[] { "1", "2", "3" }, saved.Points.Select(p => p.Name));
                    Near(new double[] { 0, 0, 0, 10, 0, 0, 0, 10, 0 }, saved.Points.SelectMany(p => new[] { p.X, p.Y, p.Z }).ToArray());

                    // A missing folder makes the export fail; in an existing folder it writes
                    // <name>.txt, one line per point with its name followed by x y z.
                    Assert.False(wrapper.exportCommonRefPoints("Common", Path.Combine(drawings.Folder, "missing")));
                    Assert.True(wrapper.exportCommonRefPoints("Common", drawings.Folder));
                    string[] lines = File.ReadAllLines(Path.Combine(drawings.Folder, "Common.txt"));
                    Assert.Equal(new[] { "1", "2", "3" }, lines.Select(l => l.Split(' ')[0]));
                    // Substring(2) drops the one-character name and its space before the
                    // coordinates are parsed.
                    Near(new double[] { 0, 0, 0, 10, 0, 0, 0, 10, 0 }, Numbers(lines.Select(l => l.Substring(2))));
                }
            }
        }

        [Fact]
        public void TransformationsAreExportedAndAppliedToPointClouds()
        {
            using (var drawings = new Drawings())
            {
                Document document = drawings.Open("registration.drw");
                using (MultiRegistratorWrapper wrapper = Take(document, false, "A", "B", "E"))
                {
                    var errors = new Dictionary<uint, double>();
                    Assert.True(wrapper.startPairwiseRegistration(ref errors));
                    var types = new Dictionary<uint, string>();
                    wrapper.getExportTransformationSettings(ref types);
                    // Two export types are offered: the first writes one matrix file for each
                    // taken group, and the second, given a group list, writes E's world-to-frame
                    // matrix.
                    Assert.Equal(2, types.Count);

                    string all = Directory.CreateDirectory(Path.Combine(drawings.Folder, "all")).FullName;
                    Assert.True(wrapper.exportTransformations(types.Keys.First(), all));
                    Assert.Equal(new[] { "A.txt", "B.txt", "E.txt" }, Directory.GetFiles(all).Select(Path.GetFileName).OrderBy(n => n));
                    Near(MatrixB, Numbers(File.ReadAllLines(Path.Combine(all, "B.txt"))));
                    string inverse = Directory.CreateDirectory(Path.Combine(drawings.Folder, "inverse")).FullName;
                    Assert.True(wrapper.exportTransformations(new List<uint> { Id(document, "E") }, types.Keys.Last(), inverse));
                    Assert.Equal(new[] { "E.txt" }, Directory.GetFiles(inverse).Select(Path.GetFileName));
                    Near(WorldToE, Numbers(File.ReadAllLines(Path.Combine(inverse, "E.txt"))));
                    // A type id that is not offered, or a missing folder, makes the export fail.
                    Assert.False(wrapper.exportTransformations(99, all));
                    Assert.False(wrapper.exportTransformations(types.Keys.First(), Path.Combine(drawings.Folder, "missing")));

                    uint other = document.Project.PointClouds.First(c => c.Name == "Other").Id;
                    // After these calls the file's first cloud holds B's matrix, the second holds
                    // (x - 2, -z + 4, y + 1), and the third also holds B's matrix.
                    Assert.True(wrapper.ApplyTransformations());
                    Assert.True(wrapper.ApplyTransformation(Id(document, "B"), other));
                    // An unknown cloud id, or a group such as C that was not taken, is refused.
                    Assert.False(wrapper.ApplyTransformation(Id(document, "B"), 99));
                    Assert.False(wrapper.ApplyTransformation(Id(document, "C"), other));
                    document.Save();
                    List<DrawingFile.Cloud> clouds = DrawingFile.Read(document.Name).Clouds;
                    Near(MatrixB, clouds[0].Transformation);
                    Near(new double[] { 1, 0, 0, -2, 0, 0, -1, 4, 0, 1, 0, 1, 0, 0, 0, 1 }, clouds[1].Transformation);
                    Near(MatrixB, clouds[2].Transformation);
                }
            }
        }
    }
}
