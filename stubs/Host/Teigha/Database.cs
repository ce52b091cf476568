// Stand-in for the CAD host's drawing database (Teigha.DatabaseServices).
using System.Collections.Generic;
using System.Linq;
using HostMgd.ApplicationServices;

namespace Teigha.DatabaseServices
{
    public class Database
    {
        private readonly List<DrawingFile.View> m_views;

        internal Database(List<DrawingFile.View> views)
        {
            m_views = views;
        }

        internal List<DrawingFile.View> WriteViews()
        {
            return m_views.Select(v => v.Clone()).ToList();
        }
    }
}
