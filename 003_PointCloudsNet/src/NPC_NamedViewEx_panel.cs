/*
 * Shows the named views of the active drawing as a tree in a docked panel. From the panel the user
 * can add, rename, delete and regroup views by drag and drop, and restore a view. FillTreeContent
 * rebuilds the whole tree from the view table, placing each node under its parent by the stored
 * parent handle. The tree is rebuilt when the panel loads, when another document becomes active,
 * and when a view record is appended to or erased from the current document's database.
 * Document-collection events are subscribed once in the constructor, while database events follow
 * whichever document is current. Expanded nodes are remembered per document by handle, so a
 * rebuild can reopen them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using HostMgd.ApplicationServices;
using HostMgd.EditorInput;
using Teigha.DatabaseServices;
using Exception = System.Exception;
using Application = HostMgd.ApplicationServices.Application;
using TransactionManager = Teigha.DatabaseServices.TransactionManager;

namespace PointCloudsNet
{
    /// <summary>
    /// Every host subscription made here is undone in Dispose, so the panel must be disposed for
    /// the host to stop calling into it.
    /// </summary>
    public class NPC_NamedViewEx_panel : UserControl
    {
        /// <summary>
        /// Win32 returns the same run-time id to every window that registers the same string, so
        /// the id is stored in a field instead of a constant.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32")]
        private static extern uint RegisterWindowMessage(string lpString) ;

        /// <summary>
        /// The document whose database events are subscribed and whose views fill the tree. It is
        /// null before a drawing is open and after the shown one closes.
        /// </summary>
        Document currentDoc;
      
        /// <summary>
        /// Set when a drag starts in tlNamedViews_ItemDrag.
        /// </summary>
        TreeNode dragNode;
        TreeNode seletedNode;
        /// <summary>
        /// Placeholder node created by addName_Click. While it is set, AfterLabelEdit treats the
        /// edit as creating a view instead of renaming one.
        /// </summary>
        TreeNode newNode;

        /// <summary>
        /// Set around the add and delete handlers, so that a second click arriving meanwhile
        /// returns at once.
        /// </summary>
        bool actionDo;
        /// <summary>
        /// For each document, the handles of nodes the user left expanded. AfterExpand adds to it,
        /// AfterCollapse removes from it, ExpandNodes reads it after each rebuild, and
        /// DocumentToBeDestroyed drops the document's entry.
        /// </summary>
        Dictionary<Document, HashSet<Handle>> expantNodes;
        uint CSM_THEMECHANGED;

        const uint WM_USER = 0x0400;
        const uint WM_THEME_DRAW = 4959;


        /// <summary>
        /// Document-collection events are hooked here, before Load, so that activation changes are
        /// seen from the start.
        /// </summary>
        public NPC_NamedViewEx_panel()
        {
            InitializeComponent();
            dragNode = null;
            seletedNode = null;
            newNode = null;
            AddGlobalEvents();
            expantNodes = new Dictionary<Document, HashSet<Handle>>();
            CSM_THEMECHANGED = RegisterWindowMessage("CSM_THEMECHAGED");
          
        }


        /// <summary>
        /// Only the control's own colors are refreshed here. The tree and toolbar colors are set by
        /// ReloadTheme. The message is always passed to the base, so normal processing goes on.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == CSM_THEMECHANGED)
            {
                this.BackColor = HostMgd.Native.VisualManager.ThemeBkColor;
                this.ForeColor = HostMgd.Native.VisualManager.ThemeTextColor();
            }
            if (m.Msg > WM_USER)
            {
                this.BackColor = HostMgd.Native.VisualManager.ThemeBkColor;
                this.ForeColor = HostMgd.Native.VisualManager.ThemeTextColor();
             }
            base.WndProc(ref m);
        
        }

        /// <summary>
        /// Copies the host's current theme colors onto the panel, the tree and the toolbar. It runs
        /// on Load and on every ThemeChangedEvent.
        /// </summary>
        public void ReloadTheme()
        {


            this.BackColor = HostMgd.Native.VisualManager.ThemeBkColor;
            this.ForeColor = HostMgd.Native.VisualManager.ThemeTextColor();

            
            tlNamedViews.BackColor = HostMgd.Native.VisualManager.ThemeBkColor;
            tlNamedViews.ForeColor = HostMgd.Native.VisualManager.ThemeTextColor();
            toolStrip1.BackColor =HostMgd.Native.VisualManager.ThemeBkColor;
            toolStrip1.ToolStripBorder = HostMgd.Native.VisualManager.ThemeBkColor;

            toolStrip1.ToolStripSeparatorLight = HostMgd.Native.VisualManager.getColor((HostMgd.Native.ThemeElem)29, (HostMgd.Native.ThemeElemState)2);
            toolStrip1.ToolStripSeparatorDark = Color.FromArgb(55, 55, 55);
            toolStrip1.ToolStripButtonSelectedBorder = HostMgd.Native.VisualManager.getColor((HostMgd.Native.ThemeElem)37, (HostMgd.Native.ThemeElemState)4);
            toolStrip1.ToolStripButtonSelectedGradientBegin = HostMgd.Native.VisualManager.getColor((HostMgd.Native.ThemeElem)36, (HostMgd.Native.ThemeElemState)4);
            toolStrip1.ToolStripButtonSelectedGradientEnd = HostMgd.Native.VisualManager.getColor((HostMgd.Native.ThemeElem)36, (HostMgd.Native.ThemeElemState)4);
        }

        /// <summary>
        /// If no document is open, FillTreeContent returns at once, so the root node added by the
        /// designer stays visible until a document is activated.
        /// </summary>
        private void NPC_NamedViewNG_Load(object sender, EventArgs e)
        {
            ReloadTheme();
            currentDoc = Application.DocumentManager.MdiActiveDocument;
            if (currentDoc != null)
            {
                AddDocumentEvents(currentDoc);
            }

            // Removed again in Dispose.
            HostMgd.Native.VisualManager.ThemeChangedEvent += visMan_PropChangedEvent;
            FillTreeContent(currentDoc, tlNamedViews);
        }

        void visMan_PropChangedEvent()
        {
            ReloadTheme();
        }
        #region Event Managment


        /// <summary>
        /// Removal in RemoveGlobalEvents creates new delegate instances. This still works, because
        /// delegates with the same target and method compare equal.
        /// </summary>
        private void AddGlobalEvents()
        {
            Application.DocumentManager.DocumentActivated += new DocumentCollectionEventHandler(DocumentActivated);
            Application.DocumentManager.DocumentToBeDestroyed += new DocumentCollectionEventHandler(DocumentToBeDestroyed);

        }

        private void RemoveGlobalEvents()
        {
            Application.DocumentManager.DocumentActivated -= new DocumentCollectionEventHandler(DocumentActivated);
            Application.DocumentManager.DocumentToBeDestroyed -= new DocumentCollectionEventHandler(DocumentToBeDestroyed);
        }

        /// <summary>
        /// Only appends and erases are subscribed, so these are the only database changes that
        /// trigger a rebuild.
        /// </summary>
        private void AddDocumentEvents(Document doc)
        {
            if (doc != null)
            {
                doc.Database.ObjectAppended += new ObjectEventHandler(Database_ObjectAppended);
                doc.Database.ObjectErased += new ObjectErasedEventHandler(Database_ObjectErased);
            }
        }

        private void RemoveDocumentEvents(Document doc)
        {
            if (doc != null)
            {
                doc.Database.ObjectAppended -= new ObjectEventHandler(Database_ObjectAppended);
                doc.Database.ObjectErased -= new ObjectErasedEventHandler(Database_ObjectErased);

            }
        }

        /// <summary>
        /// Every appended view record causes a full rebuild, for the active document, of the tree
        /// and its expansion state.
        /// </summary>
        void Database_ObjectAppended(object sender, ObjectEventArgs e)
        {
            if (e.DBObject is ViewTableRecord)
            {
                Document doc = Application.DocumentManager.MdiActiveDocument;
                if (doc == null)
                {
                    return;
                }
                FillTreeContent(doc, tlNamedViews);
            }
        }

        void Database_ObjectModify(object sender, ObjectEventArgs e)
        {

            if (e.DBObject is ViewTableRecord)
            {
                var doc = Application.DocumentManager.MdiActiveDocument;
                if (doc == null)
                {
                    return;
                }
                FillTreeContent(doc, tlNamedViews);
            }
        }


        void Database_ObjectErased(object sender, ObjectErasedEventArgs e)
        {
            if (e.DBObject is ViewTableRecord)
            {
                var doc = Application.DocumentManager.MdiActiveDocument;
                if (doc == null)
                {
                    return;
                }
                FillTreeContent(doc, tlNamedViews);
                return;

            }


        }

        /// <summary>
        /// Acts only when a different document becomes active. The old document's handlers are
        /// removed before currentDoc is replaced, so a switch cannot leave two databases feeding
        /// the tree. Reactivating the same document leaves the tree untouched.
        /// </summary>
        public void DocumentActivated(object senderObj,
                                    DocumentCollectionEventArgs docColDocActEvtArgs)
        {
            if (docColDocActEvtArgs.Document != currentDoc)
            {
                RemoveDocumentEvents(currentDoc);
                currentDoc = docColDocActEvtArgs.Document;
                AddDocumentEvents(docColDocActEvtArgs.Document);
                FillTreeContent(currentDoc, tlNamedViews);
            }
        }

        public void DocumentActivationChanged(object senderObj,
                                    DocumentActivationChangedEventArgs e)
        {
        }

        /// <summary>
        /// Handlers are removed for any closing document, not only the current one. The document's
        /// expansion entry is also dropped, so the dictionary does not hold a closed document as a
        /// key.
        /// </summary>
        public void DocumentToBeDestroyed(object senderObj, DocumentCollectionEventArgs docColDocActEvtArgs)
        {
            RemoveDocumentEvents(docColDocActEvtArgs.Document);
            // currentDoc is cleared only when it closes, and its views go with it. The next
            // activation sets it again.
            if (docColDocActEvtArgs.Document == currentDoc)
            {
                tlNamedViews.Nodes.Clear();
                currentDoc = null;
            }
            if (expantNodes.ContainsKey(docColDocActEvtArgs.Document))
            {
                expantNodes.Remove(docColDocActEvtArgs.Document);
            }
        }

        #endregion

        #region Tree Managment
        /// <summary>
        /// Builds the tree in one pass over the view table, whose order can list a child before its
        /// parent. A child whose parent has not yet been read waits in tmpNodes under the parent's
        /// handle and is attached when the parent arrives. For example, with table order C (parent
        /// P) then P (top level), C goes into tmpNodes[P]; reading P moves C under it and removes
        /// the key.
        /// </summary>
        void FillTreeContent(Document doc, TreeView tree)
        {
            if (doc == null || tree == null)
            {
                return;
            }
            // Redraw stays off until EndUpdate. The selection is cleared before the nodes are
            // removed.
            tree.BeginUpdate();
            tree.SelectedNode = null;
            tree.Nodes.Clear();
            Dictionary<Handle, TreeNode> all = new Dictionary<Handle, TreeNode>();
            Dictionary<Handle, List<TreeNode>> tmpNodes = new Dictionary<Handle, List<TreeNode>>();
            TransactionManager tm = doc.Database.TransactionManager;
            using (Transaction tr = tm.StartTransaction())
            {
                ViewTable vt = tm.GetObject(doc.Database.ViewTableId, OpenMode.ForRead) as ViewTable;

                foreach (ObjectId viViewId in vt)
                {
                    var view = tm.GetObject(viViewId, OpenMode.ForRead, false) as Teigha.DatabaseServices.ViewTableRecord;
                    TreeNode node = new TreeNode(view.Name);
                    node.SetXInfo(doc, view);
                    // Dictionary.Add throws if two records yield the same handle.
                    all.Add(node.GetXInfo().Handle, node);
                    // Views with a clip get image 1. All others keep the tree's default image 0.
                    if (node.GetXInfo().hasClip)
                    {
                        node.ImageIndex = 1;
                        node.SelectedImageIndex = 1;
                    }

                    if (tmpNodes.ContainsKey(node.GetXInfo().Handle))
                    {
                        foreach (var nodeAdd in tmpNodes[node.GetXInfo().Handle])
                        {
                            node.Nodes.Add(nodeAdd);
                        }
                        tmpNodes.Remove(node.GetXInfo().Handle);
                    }

                    // A parent handle with value 0 marks a top-level view.
                    if (node.GetXInfo().Parent.Value != 0)
                    {
                        if (all.ContainsKey(node.GetXInfo().Parent))
                        {
                            all[node.GetXInfo().Parent].Nodes.Add(node);
                        }
                        else
                        {
                            if (!tmpNodes.ContainsKey(node.GetXInfo().Parent))
                            {
                                tmpNodes.Add(node.GetXInfo().Parent, new List<TreeNode>());
                            }
                            tmpNodes[node.GetXInfo().Parent].Add(node);
                        }
                    }
                    else
                    {
                        tree.Nodes.Add(node);
                    }
                }



                // Keys still left here belong to parents that never appeared in the table. Those
                // children get an empty parent handle, the same call used when a node is dropped
                // on blank space, and are placed at the top level.
                foreach (var h in tmpNodes.Keys)
                {
                    List<TreeNode> nds = tmpNodes[h];
                    nds.ForEach(x => { x.ChangeParentOdHandle(new Handle()); });
                    tree.Nodes.AddRange(nds.ToArray());
                }


                // This runs after every node is in place, so each saved handle can be matched at
                // any depth.
                ExpandNodes(doc, tree.Nodes);
                vt.Dispose();
                vt = null;
            }
            tree.EndUpdate();
        }

        /// <summary>
        /// Walks the tree depth first and expands each node whose handle is recorded for the
        /// document. If the document has no entry, the freshly built tree stays fully collapsed.
        /// </summary>
        private void ExpandNodes(Document doc, TreeNodeCollection nodes)
        {
            if (!expantNodes.ContainsKey(doc))
            {
                return;
            }
            foreach (TreeNode node in nodes)
            {
                if (expantNodes[doc].Contains(node.GetXInfo().Handle))
                {
                    node.Expand();
                }
                if (node.Nodes.Count > 0)
                {
                    ExpandNodes(doc, node.Nodes);
                }
            }
        }

        #endregion

        /// <summary>
        /// A node whose handle has value 0 has no view record, for example the placeholder. It is
        /// only removed from the tree. Other nodes are erased together with their subtree inside
        /// one locked transaction, which is committed only after the whole recursion succeeds.
        /// </summary>
        void DeleteNodeWithNView(TreeNode node)
        {
            if (node == null)
            {
                return;
            }

            Extentions.NVElem xi = node.GetXInfo();
            if (xi.Handle.Value == 0)
            {
                node.Remove();
                return;
            }

            Document doc = Application.DocumentManager.MdiActiveDocument;
            if (doc == null)
            {
                return;
            }
            using (DocumentLock docLock = doc.LockDocument())
            using (Transaction trans = doc.Database.TransactionManager.StartTransaction())
            {
                _deleteNodeWithNView(node, trans, doc.Database);
                trans.Commit();
            }


        }
        /// <summary>
        /// The children are copied into a list first, because removing nodes while enumerating
        /// node.Nodes would change the collection under the loop. Descendants are erased before
        /// their parent. A handle that no longer resolves in the database is skipped instead of
        /// failing.
        /// </summary>
        void _deleteNodeWithNView(TreeNode node, Transaction trans, Database db)
        {
            if (node == null)
            {
                throw new System.ArgumentNullException();
            }

            Handle current = node.GetXInfo().Handle;
            var childs = node.Nodes;
            List<TreeNode> noods = new List<TreeNode>();
            foreach (var tn in childs)
            {
                noods.Add(tn as TreeNode);
            }
            foreach (var n in noods)
            {
                _deleteNodeWithNView(n, trans, db);
            }
            node.Remove();
            ObjectId objId;
            if (db.TryGetObjectId(current, out objId))
            {
                ViewTableRecord dboView = trans.GetObject(objId, OpenMode.ForWrite) as ViewTableRecord;
                dboView.Erase();
            }
        }

        /// <summary>
        /// Screen coordinates are converted to tree coordinates to find the target node, which is
        /// null over blank space. A drop onto the dragged node itself, or where
        /// tn.IsParent(dragToNode) holds, is ignored. Otherwise the node is detached and
        /// re-attached, and ChangeParentOdHandle receives the target's handle, or an empty handle
        /// at the top level.
        /// </summary>
        private void tlNamedViews_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode", false))
            {
                TreeNode tn;
                Point pt = ((TreeView)sender).PointToClient(new Point(e.X, e.Y));
                TreeNode dragToNode = ((TreeView)sender).GetNodeAt(pt);
                tn = (TreeNode)e.Data.GetData("System.Windows.Forms.TreeNode");
                if (tn == null)
                {
                    return;
                }
                if (tn == dragToNode)
                {
                    return;
                }

                if (tn.IsParent(dragToNode))
                {
                    return;
                }

                if (tn.Parent != null)
                {
                    tn.Parent.Nodes.Remove(tn);
                }
                else
                {
                    tn.TreeView.Nodes.Remove(tn);
                }
                if (dragToNode != null)
                {
                    dragToNode.Nodes.Add(tn);
                    tn.ChangeParentOdHandle(dragToNode.GetXInfo().Handle);
                    dragToNode.Expand();
                }
                else
                {
                    this.tlNamedViews.Nodes.Add(tn);
                    tn.ChangeParentOdHandle(new Handle());
                }

                tn.EnsureVisible();


            }
        }

        /// <summary>
        /// Any drag over the tree is offered Move. DragDrop itself checks that the data is a
        /// TreeNode.
        /// </summary>
        private void tlNamedViews_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }
        private void tlNamedViews_ItemDrag(object sender, ItemDragEventArgs e)
        {
            dragNode = e.Item as TreeNode;
            // DoDragDrop does not return until the drop or the cancel has finished.
            DoDragDrop(e.Item, DragDropEffects.Move);
        }
        /// <summary>
        /// e.Label is null when the user leaves the editor without changing the text. A null, blank
        /// or whitespace label, a label containing any of Helper.invalidChars, or no active
        /// document cancels the edit. For example, a label of two spaces is rejected, and if it was
        /// typed into the new placeholder, that node is removed.
        /// </summary>
        private void tlNamedViews_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            if (string.IsNullOrEmpty(e.Label) || string.IsNullOrWhiteSpace(e.Label) || doc == null || e.Label.IndexOfAny(Helper.invalidChars) > -1)
            {
                e.CancelEdit = true;
                if (e.Node == newNode)
                {
                    e.Node.Remove();
                }
                return;
            }
            if (e.Node == newNode)
            {
                newNode.Text = e.Label;
                _addNamedView(doc, e);
            }
            else
            {
                _editLabel(doc, e);
            }
            newNode = null;
        }



        /// <summary>
        /// A zero handle means the node has no view record, so the edit is cancelled. The
        /// transaction is committed only when the name actually differs. If the handle does not
        /// resolve, nothing is written and the edited text stays in the tree.
        /// </summary>
        void _editLabel(Document activeDoc, NodeLabelEditEventArgs e)
        {
            Handle h = e.Node.GetXInfo().Handle;
            if (h.Value == 0)
            {
                e.CancelEdit = true;
                return;
            }
            ObjectId idNV;

            if (activeDoc.Database.TryGetObjectId(h, out idNV))
            {
                TransactionManager tm = activeDoc.Database.TransactionManager;
                using (DocumentLock docLock = activeDoc.LockDocument())
                using (Transaction tr = tm.StartTransaction())
                {
                    ViewTableRecord view = tm.GetObject(idNV, OpenMode.ForWrite) as Teigha.DatabaseServices.ViewTableRecord;


                    if (view.Name != e.Label)
                    {
                        view.Name = e.Label;
                        tr.Commit();
                    }
                }

            }

        }

        /// <summary>
        /// Creation is left to Helper. If a view record is appended as a result, the ObjectAppended
        /// handler rebuilds the tree, replacing the placeholder.
        /// </summary>
        void _addNamedView(Document activeDoc, NodeLabelEditEventArgs e)
        {
            Helper.saveNamedViewEx_safe(e.Label);
        }

        /// <summary>
        /// Wired to both the delete toolbar button and the delete context-menu item.
        /// </summary>
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            if (actionDo || (newNode != null && newNode.IsEditing))
            {
                return;
            }
            actionDo = true;
            DeleteNodeWithNView(this.tlNamedViews.SelectedNode);
            actionDo = false;
        }

        /// <summary>
        /// F2 starts label editing on the selected node, which ends in tlNamedViews_AfterLabelEdit.
        /// base.OnKeyDown then raises the panel's own KeyDown.
        /// </summary>
        private void tlNamedViews_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                DeleteNodeWithNView(tlNamedViews.SelectedNode);
            }
            if (e.KeyCode == Keys.F2 && tlNamedViews.SelectedNode != null)
            {
                tlNamedViews.SelectedNode.BeginEdit();
            }
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Wired to the rename toolbar button and menu item. This handler only opens the editor;
        /// the record is changed in _editLabel.
        /// </summary>
        private void renameNamedView_Click(object sender, EventArgs e)
        {
            if (actionDo || (newNode != null && newNode.IsEditing))
            {
                return;
            }
            TreeNode node = this.tlNamedViews.SelectedNode;
            if (node != null)
            {
                node.BeginEdit();
            }
        }

        /// <summary>
        /// The placeholder becomes a sibling of the selected node. For example, with child C of P
        /// selected, it is added under P and P is expanded. When nothing is selected, or the
        /// selection is top level, it goes to the top level. BeginEdit opens the label editor, and
        /// AfterLabelEdit decides whether a view is created.
        /// </summary>
        private void addName_Click(object sender, EventArgs e)
        {
            if (actionDo || (newNode != null && newNode.IsEditing))
            {
                return;
            }
            actionDo = true;
            TreeNodeCollection roott = this.tlNamedViews.Nodes;
            if (this.tlNamedViews.SelectedNode != null && this.tlNamedViews.SelectedNode.Parent != null)
            {
                roott = this.tlNamedViews.SelectedNode.Parent.Nodes;
            }

            newNode = new TreeNode();
            roott.Add(newNode);
            if (this.tlNamedViews.SelectedNode != null && this.tlNamedViews.SelectedNode.Parent != null)
            {
                this.tlNamedViews.SelectedNode.Parent.Expand();
            }
            newNode.BeginEdit();
            actionDo = false;
        }

        /// <summary>
        /// A click on a node's label or icon toggles expansion, not only a click on the plus sign.
        /// The hit test uses the current cursor position, mapped into the tree.
        /// </summary>
        private void tlNamedViews_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            Point _pt = this.tlNamedViews.PointToClient(Cursor.Position);
            TreeViewHitTestInfo hInfo = tlNamedViews.HitTest(_pt);
            if (hInfo.Location == TreeViewHitTestLocations.Label || hInfo.Location == TreeViewHitTestLocations.Image)
            {
                if (e.Node.IsExpanded)
                {
                    e.Node.Collapse();
                }
                else
                {
                    e.Node.Expand();
                }
            }
        }

        /// <summary>
        /// Restores the selected node's view with both flags true, but only when the arguments are
        /// mouse-click arguments that carry a node.
        /// </summary>
        protected void tlNamedViews_DoubleClickWorkRound(object sender, EventArgs e)
        {
            Point _pt = this.tlNamedViews.PointToClient(Cursor.Position);

            TreeViewHitTestInfo hInfo = tlNamedViews.HitTest(_pt);
            TreeViewHitTestLocations _loc = hInfo.Location;

            TreeNodeMouseClickEventArgs mouseclick = e as TreeNodeMouseClickEventArgs;
            if (mouseclick != null && mouseclick.Node != null)
            {
                Helper.restoreNamedViewEx_safe(tlNamedViews.SelectedNode.Text, true, true);
            }
        }
        #region restore Named View

        private void tlNamedViews_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            if (e.Action == TreeViewAction.ByMouse)
            {
                TreeNode node = e.Node;
            }
        }

        /// <summary>
        /// The three apply handlers differ only in the two flags passed to
        /// Helper.restoreNamedViewEx_safe: (true, true) here, (true, false) and (false, true)
        /// below. Each passes the selected node's text as the view name.
        /// </summary>
        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            if (this.tlNamedViews.SelectedNode != null)
            {
                Helper.restoreNamedViewEx_safe(tlNamedViews.SelectedNode.Text, true, true);
            }
        }

        private void toolStripButton5_Click(object sender, EventArgs e)
        {
            if (this.tlNamedViews.SelectedNode != null)
            {
                Helper.restoreNamedViewEx_safe(tlNamedViews.SelectedNode.Text, true, false);
            }
        }

        /// <summary>
        /// Theme colors are reapplied to the tree before the view is restored.
        /// </summary>
        private void applyOnlyClip_Click(object sender, EventArgs e)
        {
            this.tlNamedViews.BackColor = HostMgd.Native.VisualManager.ThemeBkColor;
            this.tlNamedViews.ForeColor = HostMgd.Native.VisualManager.ThemeTextColor();
            if (this.tlNamedViews.SelectedNode != null)
            {
                Helper.restoreNamedViewEx_safe(tlNamedViews.SelectedNode.Text, false, true);
            }
        }

        #endregion

       

        /// <summary>
        /// Expansions with action Expand or Unknown are recorded for currentDoc, creating its set
        /// on first use. A HashSet ignores repeats, so expanding the same node again does nothing
        /// extra.
        /// </summary>
        private void tlNamedViews_AfterExpand(object sender, TreeViewEventArgs e)
        {
            if (e.Action == TreeViewAction.Expand || e.Action == TreeViewAction.Unknown)
            {
                if (!expantNodes.ContainsKey(currentDoc))
                {
                    expantNodes.Add(currentDoc, new HashSet<Handle>());
                }
                HashSet<Handle> tmpSet;
                if (expantNodes.TryGetValue(currentDoc, out tmpSet))
                {
                    tmpSet.Add(e.Node.GetXInfo().Handle);
                }
            }
        }

        /// <summary>
        /// Mirrors AfterExpand. If currentDoc has no set yet, nothing has been recorded and there
        /// is nothing to remove.
        /// </summary>
        private void tlNamedViews_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            if (e.Action == TreeViewAction.Collapse || e.Action == TreeViewAction.Unknown)
            {
                if (!expantNodes.ContainsKey(currentDoc))
                {
                    return;
                }
                HashSet<Handle> tmpSet;
                if (expantNodes.TryGetValue(currentDoc, out tmpSet))
                {
                    if (tmpSet.Contains(e.Node.GetXInfo().Handle))
                    {
                        tmpSet.Remove(e.Node.GetXInfo().Handle);
                    }
                }
            }
        }

        /// <summary>
        /// The host's event lists would otherwise keep this panel reachable and call it after
        /// disposal. RemoveDocumentEvents accepts a null currentDoc.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                RemoveGlobalEvents();
                RemoveDocumentEvents(currentDoc);
                HostMgd.Native.VisualManager.ThemeChangedEvent -= visMan_PropChangedEvent;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated layout. Image indexes 0 and 1 of imageList1 are the ones
        /// FillTreeContent uses for plain views and views with a clip. The add, rename, delete and
        /// three apply actions are each wired to both a toolbar button and a context-menu item,
        /// using the same handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NPC_NamedViewEx_panel));
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Именованные виды");
            this.TimerDoubleclick = new System.Windows.Forms.Timer(this.components);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.cmRBMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.renameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.применитьВидИКлипToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.применитьNjkmrjDblToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.применитьТолькоКлипToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tlNamedViews = new PointCloudsNet.TreeViewEx();
            this.toolStrip1 = new System.Windows.Forms.NPCToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.AddNamedView = new System.Windows.Forms.ToolStripButton();
            this.RenameNamedView = new System.Windows.Forms.ToolStripButton();
            this.DeleteNamedView = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ApplyNamedView = new System.Windows.Forms.ToolStripButton();
            this.ApplyOnlyView = new System.Windows.Forms.ToolStripButton();
            this.ApplyOnlyClip = new System.Windows.Forms.ToolStripButton();
            this.cmRBMenu.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Обычный именованный вид.ico");
            this.imageList1.Images.SetKeyName(1, "именованный вид с клипом точки.ico");
            this.imageList1.Images.SetKeyName(2, "view.ico");
            this.imageList1.Images.SetKeyName(3, "view_ex.ico");
            // 
            // cmRBMenu
            // 
            this.cmRBMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToolStripMenuItem,
            this.renameToolStripMenuItem,
            this.removeToolStripMenuItem,
            this.toolStripMenuItem1,
            this.применитьВидИКлипToolStripMenuItem,
            this.применитьNjkmrjDblToolStripMenuItem,
            this.применитьТолькоКлипToolStripMenuItem});
            this.cmRBMenu.Name = "cmRBMenu";
            this.cmRBMenu.Size = new System.Drawing.Size(209, 142);
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("addToolStripMenuItem.Image")));
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            this.addToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.addToolStripMenuItem.Text = "&Добавить";
            this.addToolStripMenuItem.Click += new System.EventHandler(this.addName_Click);
            // 
            // renameToolStripMenuItem
            // 
            this.renameToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("renameToolStripMenuItem.Image")));
            this.renameToolStripMenuItem.Name = "renameToolStripMenuItem";
            this.renameToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.renameToolStripMenuItem.Text = "&Переименовать";
            this.renameToolStripMenuItem.Click += new System.EventHandler(this.renameNamedView_Click);
            // 
            // removeToolStripMenuItem
            // 
            this.removeToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("removeToolStripMenuItem.Image")));
            this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
            this.removeToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.removeToolStripMenuItem.Text = "&Удалить";
            this.removeToolStripMenuItem.Click += new System.EventHandler(this.toolStripButton3_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(205, 6);
            // 
            // применитьВидИКлипToolStripMenuItem
            // 
            this.применитьВидИКлипToolStripMenuItem.Image = global::ZenvaLia.Properties.Resources.SetNV2NPC;
            this.применитьВидИКлипToolStripMenuItem.Name = "применитьВидИКлипToolStripMenuItem";
            this.применитьВидИКлипToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.применитьВидИКлипToolStripMenuItem.Text = "Применить &вид и клип";
            this.применитьВидИКлипToolStripMenuItem.Click += new System.EventHandler(this.toolStripButton4_Click);
            // 
            // применитьNjkmrjDblToolStripMenuItem
            // 
            this.применитьNjkmrjDblToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("применитьNjkmrjDblToolStripMenuItem.Image")));
            this.применитьNjkmrjDblToolStripMenuItem.Name = "применитьNjkmrjDblToolStripMenuItem";
            this.применитьNjkmrjDblToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.применитьNjkmrjDblToolStripMenuItem.Text = "Применить &только вид";
            this.применитьNjkmrjDblToolStripMenuItem.Click += new System.EventHandler(this.toolStripButton5_Click);
            // 
            // применитьТолькоКлипToolStripMenuItem
            // 
            this.применитьТолькоКлипToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("применитьТолькоКлипToolStripMenuItem.Image")));
            this.применитьТолькоКлипToolStripMenuItem.Name = "применитьТолькоКлипToolStripMenuItem";
            this.применитьТолькоКлипToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.применитьТолькоКлипToolStripMenuItem.Text = "Применить только &клип";
            this.применитьТолькоКлипToolStripMenuItem.Click += new System.EventHandler(this.applyOnlyClip_Click);
            // 
            // tlNamedViews
            // 
            this.tlNamedViews.AllowDrop = true;
            this.tlNamedViews.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tlNamedViews.ContextMenuStrip = this.cmRBMenu;
            this.tlNamedViews.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlNamedViews.ForeColor = System.Drawing.SystemColors.WindowText;
            this.tlNamedViews.ImageIndex = 0;
            this.tlNamedViews.ImageList = this.imageList1;
            this.tlNamedViews.LabelEdit = true;
            this.tlNamedViews.Location = new System.Drawing.Point(0, 24);
            this.tlNamedViews.Name = "tlNamedViews";
            treeNode1.Name = "RootNode";
            treeNode1.Text = "Именованные виды";
            this.tlNamedViews.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1});
            this.tlNamedViews.SelectedImageIndex = 0;
            this.tlNamedViews.Size = new System.Drawing.Size(264, 369);
            this.tlNamedViews.TabIndex = 2;
            this.tlNamedViews.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.tlNamedViews_AfterLabelEdit);
            this.tlNamedViews.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.tlNamedViews_AfterCollapse);
            this.tlNamedViews.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.tlNamedViews_BeforeExpand);
            this.tlNamedViews.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.tlNamedViews_AfterExpand);
            this.tlNamedViews.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.tlNamedViews_ItemDrag);
            this.tlNamedViews.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tlNamedViews_NodeMouseClick);
            this.tlNamedViews.DragDrop += new System.Windows.Forms.DragEventHandler(this.tlNamedViews_DragDrop);
            this.tlNamedViews.DragEnter += new System.Windows.Forms.DragEventHandler(this.tlNamedViews_DragEnter);
            this.tlNamedViews.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tlNamedViews_KeyDown);
            // 
            // toolStrip1
            // 
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.BackColor = System.Drawing.Color.DimGray;
            this.toolStrip1.ForeColor = System.Drawing.Color.Black;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.AddNamedView,
            this.RenameNamedView,
            this.DeleteNamedView,
            this.toolStripSeparator1,
            this.ApplyNamedView,
            this.ApplyOnlyView,
            this.ApplyOnlyClip});
            this.toolStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Padding = new System.Windows.Forms.Padding(0);
            this.toolStrip1.Size = new System.Drawing.Size(264, 24);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip";
            this.toolStrip1.ToolStripBorder = System.Drawing.Color.Black;
            this.toolStrip1.ToolStripButtonSelectedBorder = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(146)))), ((int)(((byte)(195)))));
            this.toolStrip1.ToolStripButtonSelectedGradientBegin = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(101)))), ((int)(((byte)(122)))));
            this.toolStrip1.ToolStripButtonSelectedGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(101)))), ((int)(((byte)(122)))));
            this.toolStrip1.ToolStripContentPanelGradientBegin = System.Drawing.Color.Silver;
            this.toolStrip1.ToolStripContentPanelGradientEnd = System.Drawing.Color.LightGray;
            this.toolStrip1.ToolStripDropDownBackground = System.Drawing.Color.LightGray;
            this.toolStrip1.ToolStripForeColor = System.Drawing.Color.Black;
            this.toolStrip1.ToolStripGradientBegin = System.Drawing.Color.Silver;
            this.toolStrip1.ToolStripGradientEnd = System.Drawing.Color.White;
            this.toolStrip1.ToolStripGradientMiddle = System.Drawing.Color.LightGray;
            this.toolStrip1.ToolStripGripDark = System.Drawing.Color.LightGray;
            this.toolStrip1.ToolStripGripLight = System.Drawing.Color.WhiteSmoke;
            this.toolStrip1.ToolStripSeparatorDark = System.Drawing.Color.LightGray;
            this.toolStrip1.ToolStripSeparatorLight = System.Drawing.SystemColors.WindowFrame;
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.AutoSize = false;
            this.toolStripLabel1.ForeColor = System.Drawing.Color.Transparent;
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(3, 15);
            // 
            // AddNamedView
            // 
            this.AddNamedView.AutoSize = false;
            this.AddNamedView.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.AddNamedView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.AddNamedView.Image = ((System.Drawing.Image)(resources.GetObject("AddNamedView.Image")));
            this.AddNamedView.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AddNamedView.Name = "AddNamedView";
            this.AddNamedView.Size = new System.Drawing.Size(22, 22);
            this.AddNamedView.Text = "Добавить";
            this.AddNamedView.Click += new System.EventHandler(this.addName_Click);
            // 
            // RenameNamedView
            // 
            this.RenameNamedView.AutoSize = false;
            this.RenameNamedView.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.RenameNamedView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.RenameNamedView.Image = ((System.Drawing.Image)(resources.GetObject("RenameNamedView.Image")));
            this.RenameNamedView.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.RenameNamedView.Name = "RenameNamedView";
            this.RenameNamedView.Size = new System.Drawing.Size(22, 22);
            this.RenameNamedView.Text = "Переименовать";
            this.RenameNamedView.Click += new System.EventHandler(this.renameNamedView_Click);
            // 
            // DeleteNamedView
            // 
            this.DeleteNamedView.AutoSize = false;
            this.DeleteNamedView.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.DeleteNamedView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.DeleteNamedView.Image = ((System.Drawing.Image)(resources.GetObject("DeleteNamedView.Image")));
            this.DeleteNamedView.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DeleteNamedView.Name = "DeleteNamedView";
            this.DeleteNamedView.Size = new System.Drawing.Size(22, 22);
            this.DeleteNamedView.Text = "Удалить";
            this.DeleteNamedView.Click += new System.EventHandler(this.toolStripButton3_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 23);
            // 
            // ApplyNamedView
            // 
            this.ApplyNamedView.AutoSize = false;
            this.ApplyNamedView.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ApplyNamedView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ApplyNamedView.Image = ((System.Drawing.Image)(resources.GetObject("ApplyNamedView.Image")));
            this.ApplyNamedView.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ApplyNamedView.Name = "ApplyNamedView";
            this.ApplyNamedView.Size = new System.Drawing.Size(22, 22);
            this.ApplyNamedView.Text = "Применить вид и клип";
            this.ApplyNamedView.Click += new System.EventHandler(this.toolStripButton4_Click);
            // 
            // ApplyOnlyView
            // 
            this.ApplyOnlyView.AutoSize = false;
            this.ApplyOnlyView.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ApplyOnlyView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ApplyOnlyView.Image = ((System.Drawing.Image)(resources.GetObject("ApplyOnlyView.Image")));
            this.ApplyOnlyView.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ApplyOnlyView.Name = "ApplyOnlyView";
            this.ApplyOnlyView.Size = new System.Drawing.Size(22, 22);
            this.ApplyOnlyView.Text = "Применить только вид";
            this.ApplyOnlyView.Click += new System.EventHandler(this.toolStripButton5_Click);
            // 
            // ApplyOnlyClip
            // 
            this.ApplyOnlyClip.AutoSize = false;
            this.ApplyOnlyClip.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ApplyOnlyClip.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ApplyOnlyClip.Image = ((System.Drawing.Image)(resources.GetObject("ApplyOnlyClip.Image")));
            this.ApplyOnlyClip.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ApplyOnlyClip.Name = "ApplyOnlyClip";
            this.ApplyOnlyClip.Size = new System.Drawing.Size(22, 22);
            this.ApplyOnlyClip.Text = "Применить только клип";
            this.ApplyOnlyClip.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.ApplyOnlyClip.Click += new System.EventHandler(this.applyOnlyClip_Click);
            // 
            // NPC_NamedViewEx_panel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tlNamedViews);
            this.Controls.Add(this.toolStrip1);
            this.Name = "NPC_NamedViewEx_panel";
            this.Size = new System.Drawing.Size(264, 393);
            this.Load += new System.EventHandler(this.NPC_NamedViewNG_Load);
            this.cmRBMenu.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Its border, separator and button-highlight colors are overwritten by ReloadTheme, so the
        /// colors set by the designer show only until Load.
        /// </summary>
        private System.Windows.Forms.NPCToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton AddNamedView;
        private System.Windows.Forms.ToolStripButton RenameNamedView;
        private System.Windows.Forms.ToolStripButton DeleteNamedView;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        /// <summary>
        /// AllowDrop and LabelEdit are enabled in InitializeComponent. The drag-and-drop and rename
        /// handlers depend on both.
        /// </summary>
        private TreeViewEx tlNamedViews;
        private System.Windows.Forms.Timer TimerDoubleclick;
        private System.Windows.Forms.ToolStripButton ApplyNamedView;
        private System.Windows.Forms.ToolStripButton ApplyOnlyView;
        private System.Windows.Forms.ToolStripButton ApplyOnlyClip;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ContextMenuStrip cmRBMenu;
        private System.Windows.Forms.ToolStripMenuItem addToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem renameToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem применитьВидИКлипToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem применитьNjkmrjDblToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem применитьТолькоКлипToolStripMenuItem;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
    }
}
