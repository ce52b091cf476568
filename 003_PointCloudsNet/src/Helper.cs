/*
 * Ties Windows Forms tree nodes to view table records of a drawing, and keeps a parent link
 * between views in each record's extension dictionary. SetXInfo reads a record into an NVElem
 * stored in the node's Tag, including whether a clipping entry exists and which view is its
 * parent. GetXInfo and IsParent read that Tag back, so SetXInfo must run on a node before either
 * is used on it. ChangeParentOdHandle writes or removes the parent Xrecord under a document lock
 * and then updates the cached NVElem. Helper holds the shared dictionary keys and wraps two native
 * view save and restore calls, so that a missing library or entry point only prints a message.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace PointCloudsNet
{
    using Teigha.DatabaseServices;
    using HostMgd.ApplicationServices;
    using HostMgd.EditorInput;
    using Acap = HostMgd.ApplicationServices.Application;
    public static class Extentions
    {
        /// <summary>
        /// Cached per-node data: the view's own handle, the parent view handle (zero means no
        /// parent) and whether the view has a clipping entry.
        /// </summary>
        public class NVElem
        {
            public Handle Handle { get; set; }
            public Handle Parent { get; set; }
            public bool hasClip { get; set; }
        }
        /// <summary>
        /// Returns the Tag only when it is an NVElem; a null Tag or a Tag of any other type throws
        /// NullReferenceException instead of returning null.
        /// </summary>
        public static NVElem GetXInfo(this TreeNode node)
        {
            if (node.Tag is NVElem)
                return node.Tag as NVElem;
            throw new NullReferenceException();
        }
        /// <summary>
        /// Sets or clears the stored parent of the node's view. A non-zero parentHandle is written
        /// as an Xrecord under parent_Key, and a zero handle removes that entry. The node must
        /// already carry an NVElem whose handle resolves, otherwise ArgumentException is thrown.
        /// </summary>
        public static void ChangeParentOdHandle(this TreeNode node, Handle parentHandle)
        {
            Document doc = Acap.DocumentManager.MdiActiveDocument;
            if (doc == null)
                return;

            var transactionManager = doc.Database.TransactionManager;
            using (doc.LockDocument())
            using (var tr = transactionManager.StartTransaction())
            {
                ObjectId vptrId = ObjectId.Null;
                if (GetXInfo(node).Handle.Value == 0 ||
                    !doc.Database.TryGetObjectId(GetXInfo(node).Handle, out vptrId))
                    throw new ArgumentException();
                

                if (vptrId.IsNull)
                    return;

                ViewTableRecord vptr = tr.GetObject(vptrId, OpenMode.ForWrite) as ViewTableRecord;
                ObjectId extensionDictionary = vptr.ExtensionDictionary;
                // The dictionary is created only when there is a parent to store, so clearing the
                // parent of a view without a dictionary changes nothing in the database.
                if (extensionDictionary == ObjectId.Null &&
                    parentHandle.Value != 0)
                {
                    vptr.CreateExtensionDictionary();
                    extensionDictionary = vptr.ExtensionDictionary;
                }

                if (extensionDictionary != ObjectId.Null)
                {
                    var dbdic = (DBDictionary)tr.GetObject(extensionDictionary, OpenMode.ForWrite);
                    // Remove only detaches the Xrecord from the dictionary, so it is erased as
                    // well to keep it from lingering in the database.
                    if (dbdic.Contains(Helper.parent_Key) &&
                        parentHandle.Value == 0)
                    {
                        ObjectId recordId = dbdic.Remove(Helper.parent_Key);
                        {
                            var rec = tr.GetObject(recordId, OpenMode.ForWrite) as Xrecord;
                            rec.Erase();
                            tr.Commit();
                        }
                    }
                    // SetAt replaces an existing parent entry, so calling again with another
                    // handle overwrites it rather than adding a second one.
                    if (parentHandle.Value != 0)
                    {
                        Xrecord recdbx = new Xrecord();
                        recdbx.Data = new ResultBuffer(new TypedValue((int)DxfCode.Handle, parentHandle));
                        dbdic.SetAt(Helper.parent_Key, recdbx);
                        transactionManager.AddNewlyCreatedDBObject(recdbx, true);
                        tr.Commit();
                    }
                }
            }
            transactionManager.Dispose();
            // The cached Parent is updated even when nothing was committed, for example when
            // clearing a parent that was never stored.
            node.GetXInfo().Parent = parentHandle;
        }

        /// <summary>
        /// Fills the node's NVElem from a view record and names the node after the record's handle
        /// string, so the node can be looked up by that key. If either argument is null, it returns
        /// without touching the node. The transaction only reads and is never committed.
        /// </summary>
        public static void SetXInfo(this TreeNode node,
            Document doc, ViewTableRecord vpTableRec)
        {
            if (doc == null || vpTableRec == null)
                return;


            if (!(node.Tag is NVElem))
                node.Tag = new NVElem();
            var nvElem = node.Tag as NVElem;
            nvElem.Handle = vpTableRec.Handle;

            nvElem.hasClip = false;
            nvElem.Parent = new Handle(0);

            node.Name = vpTableRec.Handle.ToString();

            // With no extension dictionary, the defaults set above stand: no clip and a zero
            // parent.
            var eDic = vpTableRec.ExtensionDictionary;
            if (eDic == ObjectId.Null)
                return;

            using (Transaction tr = doc.Database.TransactionManager.StartTransaction())
            {
                var ed = (DBDictionary)tr.GetObject(eDic, OpenMode.ForRead);
                nvElem.hasClip = false;
                // A clipping entry counts as a clip, unless it is a dictionary, which counts only
                // if it holds at least one entry.
                if (ed.Contains(Helper.clipping_Key))
                {
                    var clippingId = ed.GetAt(Helper.clipping_Key);
                    var obj = tr.GetObject(clippingId, OpenMode.ForRead);
    #pragma warning disable 612, 618
                    nvElem.hasClip = true;
                    if (obj is DBDictionary)
                    {
                        var dbclippingId = (DBDictionary)tr.GetObject(clippingId, OpenMode.ForRead);
                        nvElem.hasClip = dbclippingId.Count > 0;
                    }
    
                }

            
                // The parent is the first value of the Xrecord's data. It is reset to zero when it
                // resolves to something that is not a view record or is erased. A non-zero handle
                // that doesn't resolve at all is kept as stored.
                if (ed.Contains(Helper.parent_Key))
                {
                    var xinfo = ed.GetAt(Helper.parent_Key);
                    var xrec = (Xrecord)tr.GetObject(xinfo, OpenMode.ForRead);
                    var parentHandle = (Handle)(xrec.Data.AsArray())[0].Value;
                    nvElem.Parent = parentHandle;
                    ObjectId vptrId = ObjectId.Null;
                    if (parentHandle.Value != 0 &&
                        vpTableRec.Database.TryGetObjectId(parentHandle, out vptrId))
                    {
                        var vptr = tr.GetObject(vptrId, OpenMode.ForRead) as ViewTableRecord;
                        if (vptr == null || vptr.IsErased)
                        {
                            nvElem.Parent = new Handle(0);
                        }
                    }
                }
                else
                    nvElem.Parent = new Handle(0);
    #pragma warning restore 612, 618
            }
        }
        /// <summary>
        /// Returns true when node's handle matches that of mayChiled or of any ancestor of
        /// mayChiled, so a node counts as its own parent. For C under B under A, the handles of C,
        /// B and A are compared in turn, and a match with node stops the walk.
        /// </summary>
        public static bool IsParent(this TreeNode node, TreeNode mayChiled)
        {
            
            // Every node on the walk up must carry an NVElem, or GetXInfo throws.
            while (mayChiled != null)
            {
                if (node.GetXInfo().Handle == mayChiled.GetXInfo().Handle)
                    return true;
                mayChiled = mayChiled.Parent;
                
            }
            return false;
        }
    }
    
    public class Helper
    {
        public static char[] invalidChars = @"<>/\"":;?*|,=`".ToCharArray();

        /// <summary>
        /// Entry names in a view record's extension dictionary: the clipping entry is only read
        /// here, while the parent entry is read by SetXInfo and written by ChangeParentOdHandle.
        /// </summary>
        public const string clipping_Key = "NPC_NPCCLIPPING";
        public const string parent_Key = "NPC_CLIPPARENT";


        /// <summary>
        /// Native functions that take a UTF-16 view name and use the cdecl convention, with each
        /// bool marshalled as one byte. Binding happens at the first call, so a missing library or
        /// entry point shows up as an exception only then.
        /// </summary>
        [DllImport("RCS_Segmentation.dll", EntryPoint = "restoreNamedViewEx", ExactSpelling = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern void restoreNamedViewEx(string pViewName, [MarshalAs(UnmanagedType.I1)] bool restoreView, [MarshalAs(UnmanagedType.I1)] bool restoreClip);
        [DllImport("RCS_Segmentation.dll", EntryPoint = "saveNamedViewEx", ExactSpelling = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern void saveNamedViewEx(string pViewName);


        /// <summary>
        /// Calls the native restore only when a document is open. A missing DLL or entry point is
        /// reported on the editor instead of propagating, while any other exception still
        /// propagates.
        /// </summary>
        public static void restoreNamedViewEx_safe(string pViewName, bool restoreView, bool restoreClip)
        {
            Document doc = Acap.DocumentManager.MdiActiveDocument;
            if (doc == null)
                return;
            var ed = doc.Editor;
            try
            {
                restoreNamedViewEx(pViewName, restoreView, restoreClip);
            } catch (System.EntryPointNotFoundException)
            {
                ed.WriteMessage("Ошибка! Вид не может быть восстановлен, так как функция восстановления в модуле RCS_Segmentation.dll не найдена.");
            }
            catch (System.DllNotFoundException)
            {
                ed.WriteMessage("Ошибка! Вид не может быть восстановлен, так как модуль RCS_Segmentation.dll не найден.");
            }
        }
        /// <summary>
        /// Applies the same guard and error reporting as restoreNamedViewEx_safe, here for saving
        /// the current view under pViewName.
        /// </summary>
        public static void saveNamedViewEx_safe(string pViewName)
        {
            Document doc = Acap.DocumentManager.MdiActiveDocument;
            if (doc == null)
                return;
            var ed = doc.Editor;
            try
            {
                saveNamedViewEx(pViewName);
            }
            catch (System.EntryPointNotFoundException)
            {
                ed.WriteMessage("Ошибка! Вид не может быть сохранен, так как функция сохранения в модуле RCS_Segmentation.dll не найдена.");
            }
            catch (System.DllNotFoundException)
            {
                ed.WriteMessage("Ошибка! Вид не может быть сохранен, так как модуль RCS_Segmentation.dll не найден.");
            }
        }

    }


}
