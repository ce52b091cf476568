// Stand-in for the CAD host's registration engine entry point: hands out the multi-registrator of
// the active document's point cloud project.
using System;
using System.Runtime.InteropServices;
using HostMgd.ApplicationServices;

namespace Geometry
{
    public static class HostHelper
    {
        /// <summary>
        /// A new registrator bound to the active document's project, or null without an active
        /// document. Release it with iMultiRegistrator.release.
        /// </summary>
        public static unsafe reg.iMultiRegistrator* GetMultiRegistrator()
        {
            Document document = Application.DocumentManager.MdiActiveDocument;
            if (document == null)
                return null;
            var registrator = new reg.MultiRegistrator(document);
            var p = (reg.iMultiRegistrator*)Marshal.AllocHGlobal(sizeof(reg.iMultiRegistrator));
            p->Bind(registrator);
            return p;
        }
    }
}
