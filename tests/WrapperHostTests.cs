using System.Collections.Generic;
using Geometry;
using HostMgd.ApplicationServices;
using Xunit;

namespace Tests
{
    public class WrapperHostTests
    {
        [Fact]
        public void ApplyTransformationSettingsListTheCloudsAndDisposeReleasesTheRegistrator()
        {
            using (var drawings = new Drawings())
            {
                Document document = drawings.Open("clouds.drw");
                var wrapper = new MultiRegistratorWrapper();
                Assert.NotNull(document.Project.Registrator);

                var clouds = new Dictionary<uint, string>();
                wrapper.getApplyTransformationSettings(ref clouds);
                Assert.Equal(new[] { "Scan 1", "Scan 2", "Scan 3" }, clouds.Values);

                wrapper.Dispose();
                Assert.Null(document.Project.Registrator);
            }
        }
    }
}
