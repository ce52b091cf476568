// Stand-in for the work of the CAD host's native module RCS_Segmentation on the active drawing:
// saving the current view and clip as a named view, and making a named view's view and/or clip
// current. The module itself is the C library built from stubs/native/RCS_Segmentation.c. At start
// the host loads its native modules (that one and the user32 stand-in) from its own folder, so that a
// plug-in importing them by name finds them loaded, and registers these functions with the module.
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using HostMgd.ApplicationServices;
using Teigha.DatabaseServices;

namespace HostMgd.Native
{
    internal static class NamedViews
    {
        internal const string ClipKey = "NPC_NPCCLIPPING";
        internal const string ParentKey = "NPC_CLIPPARENT";

        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private delegate void SaveHandler(string name);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private delegate void RestoreHandler(string name, [MarshalAs(UnmanagedType.I1)] bool view, [MarshalAs(UnmanagedType.I1)] bool clip);

        private static readonly SaveHandler s_save = Save;
        private static readonly RestoreHandler s_restore = Restore;

        [DllImport("RCS_Segmentation", CallingConvention = CallingConvention.Cdecl)]
        private static extern void setNamedViewHandlers(SaveHandler save, RestoreHandler restore);

        [DllImport("libdl.so.2")]
        private static extern IntPtr dlopen(string fileName, int flags);

        private const int RTLD_NOW = 2;

        internal static void Load()
        {
            // The host's own folder, also where a test runner runs a shadow copy of it.
            string folder = Path.GetDirectoryName(new Uri(typeof(NamedViews).Assembly.CodeBase).LocalPath);
            foreach (string module in new[] { "libRCS_Segmentation.so", "libuser32.so" })
            {
                if (File.Exists(Path.Combine(folder, module)))
                    dlopen(Path.Combine(folder, module), RTLD_NOW);
            }
            try
            {
                Register();
            }
            catch (DllNotFoundException)
            {
            }
        }

        /// <summary>
        /// Apart from Load, so that the module is looked up once Load has loaded it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void Register()
        {
            setNamedViewHandlers(s_save, s_restore);
        }

        /// <summary>
        /// A new view table record from the current view and clip; a view of the same name is replaced.
        /// </summary>
        private static void Save(string name)
        {
            Document document = Application.DocumentManager.MdiActiveDocument;
            if (document == null)
                return;
            Database database = document.Database;
            using (Transaction transaction = database.TransactionManager.StartTransaction())
            {
                var table = (ViewTable)transaction.GetObject(database.ViewTableId, OpenMode.ForWrite);
                ViewTableRecord old = table.Find(name);
                if (old != null)
                    transaction.GetObject(old.ObjectId, OpenMode.ForWrite).Erase();
                var record = new ViewTableRecord { Name = name, View = document.CurrentView.Clone() };
                table.Add(record);
                if (document.CurrentView.Clip.Length > 0)
                    database.SetXrecord(record, ClipKey, new TypedValue((int)DxfCode.Text, document.CurrentView.Clip));
                transaction.Commit();
            }
        }

        private static void Restore(string name, bool view, bool clip)
        {
            Document document = Application.DocumentManager.MdiActiveDocument;
            if (document == null)
                return;
            ViewTableRecord record = document.Database.ViewTable.Find(name);
            if (record == null)
            {
                document.Editor.WriteMessage(string.Format("Вид \"{0}\" не найден.", name));
                return;
            }
            DrawingFile.View current = document.CurrentView.Clone();
            if (view)
            {
                current.CenterX = record.View.CenterX;
                current.CenterY = record.View.CenterY;
                current.Height = record.View.Height;
                current.Width = record.View.Width;
            }
            if (clip)
                current.Clip = Database.GetXrecord(record, ClipKey) as string ?? "";
            document.CurrentView = current;
        }
    }
}
