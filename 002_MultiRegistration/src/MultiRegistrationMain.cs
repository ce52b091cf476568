using System.Windows.Forms.Integration;
using Geometry;
using HostMgd.Windows;
using MultiRegistration.Helpers;
using MultiRegistration.Properties;
using MultiRegistration.Views;
using Teigha.Runtime;

namespace MultiRegistration
{
    /// <summary>
    /// The palette's start: its command creates the wrapper and shows MainWindow in a palette set;
    /// hiding or closing the palette destroys the wrapper.
    /// </summary>
    public static class MultiRegistrationMain
    {
        private static PaletteSet _paletteSet;
        private static readonly WindowStack _stack = new WindowStack();

        /// <summary>
        /// The wrapper of the registration shown in the palette; null while the palette is closed.
        /// </summary>
        public static MultiRegistratorWrapper Wrapper { get; private set; }

        /// <summary>
        /// The palette's dialogs that are open, the last opened on top.
        /// </summary>
        public static WindowStack Stack
        {
            get { return _stack; }
        }

        [CommandMethod("NPC_MULTIREGISTRATION")]
        public static void Start()
        {
            // One registration at a time: while the palette is open, the command only shows it.
            if (_paletteSet != null)
            {
                _paletteSet.Visible = true;
                return;
            }

            Wrapper = new MultiRegistratorWrapper();
            _paletteSet = new PaletteSet(Resources.Palette_Title);
            _paletteSet.Add(Resources.Palette_Title, new ElementHost { Child = new MainWindow() });
            _paletteSet.StateChanged += OnStateChanged;
            _paletteSet.Visible = true;
        }

        private static void OnStateChanged(object sender, PaletteSetStateEventArgs e)
        {
            if (e.NewState == StateEventIndex.Hide)
                ClosePaletteAndDestroyWrapper();
        }

        /// <summary>
        /// Closes the palette set and destroys the wrapper; the next command starts a new
        /// registration.
        /// </summary>
        public static void ClosePaletteAndDestroyWrapper()
        {
            if (_paletteSet == null)
                return;
            PaletteSet paletteSet = _paletteSet;
            _paletteSet = null;
            paletteSet.StateChanged -= OnStateChanged;
            paletteSet.Close();
            Wrapper.Dispose();
            Wrapper = null;
        }
    }
}
