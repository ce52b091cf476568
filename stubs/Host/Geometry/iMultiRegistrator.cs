// Stand-in for the CAD host's native multi-registrator interface (Geometry.reg.iMultiRegistrator):
// an unmanaged struct reached through a pointer, whose state lives in a managed MultiRegistrator
// held through a GCHandle.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Geometry.reg
{
    public unsafe partial struct iMultiRegistrator
    {
        private IntPtr m_registrator;

        internal MultiRegistrator Registrator
        {
            get { return (MultiRegistrator)GCHandle.FromIntPtr(m_registrator).Target; }
        }

        internal void Bind(MultiRegistrator registrator)
        {
            m_registrator = GCHandle.ToIntPtr(GCHandle.Alloc(registrator));
        }

        /// <summary>
        /// Frees this struct; the pointer is invalid afterwards.
        /// </summary>
        public void release()
        {
            GCHandle.FromIntPtr(m_registrator).Free();
            fixed (iMultiRegistrator* self = &this)
                Marshal.FreeHGlobal((IntPtr)self);
        }

        /// <summary>
        /// Id and name of each point cloud of the project.
        /// </summary>
        public void getPointClouds(Dictionary<uint, string> pointClouds)
        {
            pointClouds.Clear();
            foreach (RCSProject.PointCloud cloud in Registrator.Project.PointClouds)
                pointClouds.Add(cloud.Id, cloud.Name);
        }
    }
}
