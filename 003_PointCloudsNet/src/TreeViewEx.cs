using System.Windows.Forms;

namespace PointCloudsNet
{
    /// <summary>
    /// The tree of the named views panel.
    /// </summary>
    public class TreeViewEx : TreeView
    {
    }
}
