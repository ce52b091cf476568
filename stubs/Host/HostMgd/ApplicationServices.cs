// Stand-in for the CAD host's application services (HostMgd.ApplicationServices): the open
// documents, each read from and saved to a plain-text drawing file, and the events raised when the
// active document changes or a document closes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using HostMgd.EditorInput;
using Teigha.DatabaseServices;

namespace HostMgd.ApplicationServices
{
    public static class Application
    {
        static Application()
        {
            Native.NamedViews.Load();
        }

        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();
    }

    public class DocumentCollectionEventArgs : EventArgs
    {
        public DocumentCollectionEventArgs(Document document)
        {
            Document = document;
        }

        public Document Document { get; private set; }
    }

    public delegate void DocumentCollectionEventHandler(object sender, DocumentCollectionEventArgs e);

    public class DocumentActivationChangedEventArgs : EventArgs
    {
    }

    public class DocumentCollection : IEnumerable<Document>
    {
        private readonly List<Document> m_documents = new List<Document>();
        private Document m_active;

        public event DocumentCollectionEventHandler DocumentActivated;
        public event DocumentCollectionEventHandler DocumentToBeDestroyed;

        public Document MdiActiveDocument
        {
            get { return m_active; }
            set
            {
                if (value == m_active)
                    return;
                m_active = value;
                if (value != null)
                    DocumentActivated?.Invoke(this, new DocumentCollectionEventArgs(value));
            }
        }

        /// <summary>
        /// Opens a drawing file and makes it the active document.
        /// </summary>
        public Document Open(string fileName)
        {
            var document = new Document(Path.GetFullPath(fileName), DrawingFile.Read(fileName));
            m_documents.Add(document);
            MdiActiveDocument = document;
            return document;
        }

        /// <summary>
        /// Closes a document without saving it; another open document becomes active.
        /// </summary>
        public void Close(Document document)
        {
            if (!m_documents.Contains(document))
                return;
            DocumentToBeDestroyed?.Invoke(this, new DocumentCollectionEventArgs(document));
            m_documents.Remove(document);
            if (m_active == document)
            {
                m_active = null;
                MdiActiveDocument = m_documents.Count > 0 ? m_documents[0] : null;
            }
        }

        public IEnumerator<Document> GetEnumerator()
        {
            return m_documents.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public sealed class DocumentLock : IDisposable
    {
        public void Dispose()
        {
        }
    }

    public class Document
    {
        internal Document(string fileName, DrawingFile file)
        {
            Name = fileName;
            Database = new Database(file.Views);
            CurrentView = file.Current;
            Project = new RCSProject.Project(file);
            Editor = new Editor();
        }

        public string Name { get; private set; }
        public Database Database { get; private set; }
        public Editor Editor { get; private set; }

        /// <summary>
        /// The point cloud project of the drawing.
        /// </summary>
        public RCSProject.Project Project { get; private set; }

        /// <summary>
        /// The view and clip shown now in the drawing's window.
        /// </summary>
        public DrawingFile.View CurrentView { get; set; }

        public DocumentLock LockDocument()
        {
            return new DocumentLock();
        }

        public void Save()
        {
            var file = new DrawingFile { Views = Database.WriteViews(), Current = CurrentView };
            Project.Write(file);
            file.Write(Name);
        }
    }
}
