/*
 * Opens clouds.drw in a Drawings host, then checks that the wrapper's apply-transformation
 * settings, read into a dictionary, list exactly Scan 1, Scan 2 and Scan 3.
 */
using System.Collections.Generic;
using Geometry;
using HostMgd.ApplicationServices;
using Xunit;

namespace Tests
{
    public class WrapperHostTests
    {
        [Fact]
        public void ApplyTransformationSettingsListTheClouds()
        {
            using (var drawings = new Drawings())
            {
                drawings.Open("clouds.drw");
                var wrapper = new MultiRegistratorWrapper();

                var clouds = new Dictionary<uint, string>();
                wrapper.getApplyTransformationSettings(ref clouds);
                // Assert.Equal compares the values as a sequence, so both their order and their
                // count must match.
                Assert.Equal(new[] { "Scan 1", "Scan 2", "Scan 3" }, clouds.Values);
                wrapper.Dispose();
            }
        }
    }
}
