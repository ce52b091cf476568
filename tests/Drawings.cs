using System;
using System.IO;
using HostMgd.ApplicationServices;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Opens copies of the test drawings in the host stand-in and closes them after the test.
    /// </summary>
    public class Drawings : IDisposable
    {
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "pcn-tests-" + Guid.NewGuid().ToString("N"));

        public Drawings()
        {
            Directory.CreateDirectory(m_folder);
        }

        public string Folder
        {
            get { return m_folder; }
        }

        /// <summary>
        /// Opens a copy of data/name and makes it the active document.
        /// </summary>
        public Document Open(string name)
        {
            string copy = Path.Combine(m_folder, name);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", name), copy, true);
            return Application.DocumentManager.Open(copy);
        }

        public void Dispose()
        {
            foreach (Document document in new System.Collections.Generic.List<Document>(Application.DocumentManager))
                Application.DocumentManager.Close(document);
            Directory.Delete(m_folder, true);
        }
    }
}
