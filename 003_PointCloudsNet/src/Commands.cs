using HostMgd.Windows;
using Teigha.Runtime;

namespace PointCloudsNet
{
    /// <summary>
    /// The plug-in's command: shows the named views panel in a palette set, created once.
    /// </summary>
    public class Commands
    {
        static PaletteSet paletteSet;

        [CommandMethod("NPC_NAMEDVIEWEX")]
        public void ShowNamedViews()
        {
            if (paletteSet == null)
            {
                paletteSet = new PaletteSet("Именованные виды");
                paletteSet.Add("Именованные виды", new NPC_NamedViewEx_panel());
            }
            paletteSet.Visible = true;
        }
    }
}
