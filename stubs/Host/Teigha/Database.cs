// Stand-in for the CAD host's drawing database (Teigha.DatabaseServices): objects held by handle and
// ObjectId, transactions (nested; one disposed without Commit undoes what was changed through it; the
// object events of a transaction are raised when it commits), the view table, extension dictionaries
// and xrecords. A drawing file's views become view table records; a view's clip is an xrecord under
// NPC_NPCCLIPPING and its parent an xrecord under NPC_CLIPPARENT in the record's extension dictionary.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using HostMgd.ApplicationServices;

namespace Teigha.DatabaseServices
{
    public enum OpenMode
    {
        ForRead = 0,
        ForWrite = 1
    }

    public enum DxfCode
    {
        Text = 1,
        Handle = 5
    }

    public struct Handle : IEquatable<Handle>
    {
        private readonly long m_value;

        public Handle(long value)
        {
            m_value = value;
        }

        public long Value
        {
            get { return m_value; }
        }

        public bool Equals(Handle other)
        {
            return m_value == other.m_value;
        }

        public override bool Equals(object obj)
        {
            return obj is Handle && Equals((Handle)obj);
        }

        public override int GetHashCode()
        {
            return m_value.GetHashCode();
        }

        public static bool operator ==(Handle a, Handle b)
        {
            return a.m_value == b.m_value;
        }

        public static bool operator !=(Handle a, Handle b)
        {
            return a.m_value != b.m_value;
        }

        public override string ToString()
        {
            return m_value.ToString("X");
        }
    }

    public struct ObjectId : IEquatable<ObjectId>
    {
        public static readonly ObjectId Null = new ObjectId();

        internal ObjectId(DBObject obj)
        {
            Object = obj;
        }

        internal DBObject Object { get; }

        public bool IsNull
        {
            get { return Object == null; }
        }

        public bool Equals(ObjectId other)
        {
            return Object == other.Object;
        }

        public override bool Equals(object obj)
        {
            return obj is ObjectId && Equals((ObjectId)obj);
        }

        public override int GetHashCode()
        {
            return Object == null ? 0 : Object.GetHashCode();
        }

        public static bool operator ==(ObjectId a, ObjectId b)
        {
            return a.Object == b.Object;
        }

        public static bool operator !=(ObjectId a, ObjectId b)
        {
            return a.Object != b.Object;
        }
    }

    public struct TypedValue
    {
        public TypedValue(int typeCode, object value)
        {
            TypeCode = (short)typeCode;
            Value = value;
        }

        public short TypeCode { get; }
        public object Value { get; }
    }

    public class ResultBuffer
    {
        private readonly TypedValue[] m_values;

        public ResultBuffer(params TypedValue[] values)
        {
            m_values = (TypedValue[])values.Clone();
        }

        public TypedValue[] AsArray()
        {
            return (TypedValue[])m_values.Clone();
        }
    }

    public class ObjectEventArgs : EventArgs
    {
        public ObjectEventArgs(DBObject obj)
        {
            DBObject = obj;
        }

        public DBObject DBObject { get; }
    }

    public class ObjectErasedEventArgs : ObjectEventArgs
    {
        public ObjectErasedEventArgs(DBObject obj) : base(obj)
        {
        }
    }

    public delegate void ObjectEventHandler(object sender, ObjectEventArgs e);
    public delegate void ObjectErasedEventHandler(object sender, ObjectErasedEventArgs e);

    public class DBObject : IDisposable
    {
        private bool m_erased;
        private ObjectId m_extensionDictionary;

        public Database Database { get; internal set; }
        public Handle Handle { get; internal set; }

        public ObjectId ObjectId
        {
            get { return Database == null ? ObjectId.Null : new ObjectId(this); }
        }

        public bool IsErased
        {
            get { return m_erased; }
        }

        public ObjectId ExtensionDictionary
        {
            get { return m_extensionDictionary; }
        }

        public void CreateExtensionDictionary()
        {
            if (!m_extensionDictionary.IsNull)
                return;
            Database.Changing(this);
            var dictionary = new DBDictionary();
            Database.Append(dictionary);
            m_extensionDictionary = dictionary.ObjectId;
        }

        /// <summary>
        /// No open mode is checked in this stub, so an object got for read can still be erased
        /// here, whereas the library throws for an object that is not open for write.
        /// </summary>
        public void Erase()
        {
            if (m_erased)
                return;
            Database.Changing(this);
            m_erased = true;
            Database.RaiseErased(this);
        }

        /// <summary>
        /// Dispose does nothing in this stub; in the library it closes an object opened outside a
        /// transaction and frees one that was never added to a database.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// The object's state, to be put back when a transaction is aborted.
        /// </summary>
        internal virtual object[] Save()
        {
            return new object[] { m_erased, m_extensionDictionary };
        }

        internal virtual void Restore(object[] state)
        {
            m_erased = (bool)state[0];
            m_extensionDictionary = (ObjectId)state[1];
        }
    }

    public class DBDictionary : DBObject
    {
        private Dictionary<string, ObjectId> m_entries = new Dictionary<string, ObjectId>(StringComparer.OrdinalIgnoreCase);

        public int Count
        {
            get { return m_entries.Count; }
        }

        public bool Contains(string key)
        {
            return m_entries.ContainsKey(key);
        }

        public ObjectId GetAt(string key)
        {
            ObjectId id;
            // A missing key throws KeyNotFoundException in this stub, whereas the library throws
            // its own runtime exception for a key it does not find.
            if (!m_entries.TryGetValue(key, out id))
                throw new KeyNotFoundException(key);
            return id;
        }

        /// <summary>
        /// Adds the object to the database when it isn't in it yet; an object already under the key is erased.
        /// </summary>
        public ObjectId SetAt(string key, DBObject value)
        {
            Database.Changing(this);
            ObjectId old;
            if (m_entries.TryGetValue(key, out old) && old.Object != value)
                old.Object.Erase();
            if (value.Database == null)
                Database.Append(value);
            m_entries[key] = value.ObjectId;
            return value.ObjectId;
        }

        public ObjectId Remove(string key)
        {
            ObjectId id = GetAt(key);
            Database.Changing(this);
            m_entries.Remove(key);
            return id;
        }

        internal override object[] Save()
        {
            return base.Save().Concat(new object[] { new Dictionary<string, ObjectId>(m_entries, m_entries.Comparer) }).ToArray();
        }

        internal override void Restore(object[] state)
        {
            base.Restore(state);
            m_entries = (Dictionary<string, ObjectId>)state[2];
        }
    }

    public class Xrecord : DBObject
    {
        private TypedValue[] m_data = new TypedValue[0];

        public ResultBuffer Data
        {
            get { return new ResultBuffer(m_data); }
            set
            {
                if (Database != null)
                    Database.Changing(this);
                m_data = value.AsArray();
            }
        }

        internal override object[] Save()
        {
            return base.Save().Concat(new object[] { m_data }).ToArray();
        }

        internal override void Restore(object[] state)
        {
            base.Restore(state);
            m_data = (TypedValue[])state[2];
        }
    }

    public class ViewTableRecord : DBObject
    {
        private string m_name = "";

        public string Name
        {
            get { return m_name; }
            set
            {
                if (Database != null)
                    Database.Changing(this);
                m_name = value;
            }
        }

        /// <summary>
        /// The view: centre, height and width (only the host stand-in reads and writes them).
        /// </summary>
        internal DrawingFile.View View { get; set; } = new DrawingFile.View();

        internal override object[] Save()
        {
            return base.Save().Concat(new object[] { m_name, View }).ToArray();
        }

        internal override void Restore(object[] state)
        {
            base.Restore(state);
            m_name = (string)state[2];
            View = (DrawingFile.View)state[3];
        }
    }

    public class ViewTable : DBObject, IEnumerable
    {
        private readonly List<ViewTableRecord> m_records = new List<ViewTableRecord>();

        /// <summary>
        /// The records not erased, in the order they were added.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return m_records.Where(r => !r.IsErased).Select(r => r.ObjectId).ToList().GetEnumerator();
        }

        internal ObjectId Add(ViewTableRecord record)
        {
            Database.Changing(this);
            m_records.Add(record);
            Database.Append(record);
            return record.ObjectId;
        }

        internal ViewTableRecord Find(string name)
        {
            return m_records.FirstOrDefault(r => !r.IsErased && string.Equals(r.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        internal IEnumerable<ViewTableRecord> Records
        {
            get { return m_records.Where(r => !r.IsErased); }
        }

        internal override object[] Save()
        {
            return base.Save().Concat(new object[] { m_records.ToList() }).ToArray();
        }

        internal override void Restore(object[] state)
        {
            base.Restore(state);
            m_records.Clear();
            m_records.AddRange((List<ViewTableRecord>)state[2]);
        }
    }

    public class Transaction : IDisposable
    {
        private readonly Database m_database;
        private readonly Dictionary<DBObject, object[]> m_saved = new Dictionary<DBObject, object[]>();
        private readonly List<DBObject> m_appended = new List<DBObject>();
        private readonly List<ObjectEventArgs> m_events = new List<ObjectEventArgs>();
        private bool m_ended;

        internal Transaction(Database database)
        {
            m_database = database;
        }

        public DBObject GetObject(ObjectId id, OpenMode mode)
        {
            return GetObject(id, mode, false);
        }

        /// <summary>
        /// In this stub, openErased is ignored and an erased object is returned like any other,
        /// whereas the library throws when an erased object is opened without openErased; a null
        /// ObjectId opened for read also gives null here, whereas the library throws.
        /// </summary>
        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased)
        {
            if (mode == OpenMode.ForWrite)
                Changing(id.Object);
            return id.Object;
        }

        public void AddNewlyCreatedDBObject(DBObject obj, bool add)
        {
            if (add && !m_appended.Contains(obj))
                m_appended.Add(obj);
        }

        internal void Changing(DBObject obj)
        {
            if (!m_saved.ContainsKey(obj) && !m_appended.Contains(obj))
                m_saved.Add(obj, obj.Save());
        }

        internal void Appended(DBObject obj)
        {
            m_appended.Add(obj);
        }

        internal void Raise(ObjectEventArgs e)
        {
            m_events.Add(e);
        }

        /// <summary>
        /// Committing an inner transaction passes none of its saved states to the transaction
        /// around it. So if the outer one is aborted later, what the inner one committed stays
        /// changed, unlike the library, where aborting an outer transaction also undoes the
        /// transactions committed inside it.
        /// </summary>
        public void Commit()
        {
            m_ended = true;
            m_database.End(this);
            foreach (ObjectEventArgs e in m_events)
                m_database.Raise(e);
        }

        public void Abort()
        {
            if (m_ended)
                return;
            m_ended = true;
            m_database.End(this);
            foreach (var saved in m_saved)
                saved.Key.Restore(saved.Value);
            foreach (DBObject obj in m_appended)
                m_database.Remove(obj);
        }

        public void Dispose()
        {
            Abort();
        }
    }

    /// <summary>
    /// A wrapper over the database's transactions; disposing it leaves the database as it is.
    /// </summary>
    public class TransactionManager : IDisposable
    {
        private readonly Database m_database;

        internal TransactionManager(Database database)
        {
            m_database = database;
        }

        public Transaction StartTransaction()
        {
            return m_database.Start();
        }

        public DBObject GetObject(ObjectId id, OpenMode mode)
        {
            return GetObject(id, mode, false);
        }

        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased)
        {
            return m_database.Top.GetObject(id, mode, openErased);
        }

        public void AddNewlyCreatedDBObject(DBObject obj, bool add)
        {
            m_database.Top.AddNewlyCreatedDBObject(obj, add);
        }

        public void Dispose()
        {
        }
    }

    public class Database
    {
        private readonly Dictionary<long, DBObject> m_objects = new Dictionary<long, DBObject>();
        private readonly List<Transaction> m_transactions = new List<Transaction>();
        private readonly ViewTable m_viewTable = new ViewTable();
        private long m_handseed;

        public event ObjectEventHandler ObjectAppended;
        public event ObjectErasedEventHandler ObjectErased;

        internal Database(List<DrawingFile.View> views)
        {
            m_handseed = views.Select(v => Math.Max(v.Handle, v.Parent)).DefaultIfEmpty(0).Max();
            Append(m_viewTable);
            foreach (DrawingFile.View v in views)
            {
                var record = new ViewTableRecord { Name = v.Name, View = v.Clone(), Handle = new Handle(v.Handle) };
                m_viewTable.Add(record);
                if (v.Clip.Length > 0)
                    SetXrecord(record, HostMgd.Native.NamedViews.ClipKey, new TypedValue((int)DxfCode.Text, v.Clip));
                if (v.Parent != 0)
                    SetXrecord(record, HostMgd.Native.NamedViews.ParentKey, new TypedValue((int)DxfCode.Handle, new Handle(v.Parent)));
            }
        }

        public TransactionManager TransactionManager
        {
            get { return new TransactionManager(this); }
        }

        public ObjectId ViewTableId
        {
            get { return m_viewTable.ObjectId; }
        }

        /// <summary>
        /// Finds an object by handle, erased ones included.
        /// </summary>
        public bool TryGetObjectId(Handle handle, out ObjectId id)
        {
            DBObject obj;
            id = m_objects.TryGetValue(handle.Value, out obj) ? obj.ObjectId : ObjectId.Null;
            return obj != null;
        }

        internal Transaction Top
        {
            get { return m_transactions.LastOrDefault(); }
        }

        internal Transaction Start()
        {
            var transaction = new Transaction(this);
            m_transactions.Add(transaction);
            return transaction;
        }

        internal void End(Transaction transaction)
        {
            m_transactions.Remove(transaction);
        }

        internal void Changing(DBObject obj)
        {
            Top?.Changing(obj);
        }

        internal void Append(DBObject obj)
        {
            if (obj.Handle.Value == 0)
                obj.Handle = new Handle(++m_handseed);
            m_handseed = Math.Max(m_handseed, obj.Handle.Value);
            obj.Database = this;
            m_objects.Add(obj.Handle.Value, obj);
            Top?.Appended(obj);
            Raise(new ObjectEventArgs(obj));
        }

        internal void Remove(DBObject obj)
        {
            m_objects.Remove(obj.Handle.Value);
        }

        internal void RaiseErased(DBObject obj)
        {
            Raise(new ObjectErasedEventArgs(obj));
        }

        /// <summary>
        /// Raised now outside a transaction, else when the transaction commits.
        /// </summary>
        internal void Raise(ObjectEventArgs e)
        {
            if (Top != null)
                Top.Raise(e);
            else if (e is ObjectErasedEventArgs)
                ObjectErased?.Invoke(this, (ObjectErasedEventArgs)e);
            else
                ObjectAppended?.Invoke(this, e);
        }

        internal ViewTable ViewTable
        {
            get { return m_viewTable; }
        }

        internal void SetXrecord(DBObject obj, string key, TypedValue value)
        {
            obj.CreateExtensionDictionary();
            var dictionary = (DBDictionary)obj.ExtensionDictionary.Object;
            dictionary.SetAt(key, new Xrecord { Data = new ResultBuffer(value) });
        }

        internal static object GetXrecord(DBObject obj, string key)
        {
            var dictionary = obj.ExtensionDictionary.Object as DBDictionary;
            if (dictionary == null || !dictionary.Contains(key))
                return null;
            var record = dictionary.GetAt(key).Object as Xrecord;
            return record == null ? null : record.Data.AsArray().Select(v => v.Value).FirstOrDefault();
        }

        internal List<DrawingFile.View> WriteViews()
        {
            var views = new List<DrawingFile.View>();
            foreach (ViewTableRecord record in m_viewTable.Records)
            {
                DrawingFile.View v = record.View.Clone();
                v.Handle = record.Handle.Value;
                v.Name = record.Name;
                v.Clip = GetXrecord(record, HostMgd.Native.NamedViews.ClipKey) as string ?? "";
                object parent = GetXrecord(record, HostMgd.Native.NamedViews.ParentKey);
                v.Parent = parent is Handle ? ((Handle)parent).Value : 0;
                views.Add(v);
            }
            return views;
        }
    }
}
