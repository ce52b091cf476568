/*
 * Drives the named views panel through its own controls and checks both the tree it shows and what
 * the drawing keeps. Each test opens a drawing inside a Drawings scope, runs the command that
 * shows the panel, then acts on it in one of three ways: toolbar or context-menu items found by
 * name, key and drag events raised by reflection, or label edits finished through the tree's edit
 * box. Results are read back two ways. Shape flattens the tree into nested text, and Saved saves
 * the document and rereads its views from the file, so every assertion on Saved also checks that
 * changes reach the disk.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using HostMgd.ApplicationServices;
using HostMgd.Native;
using PointCloudsNet;
using Teigha.DatabaseServices;
using Xunit;
using Application = HostMgd.ApplicationServices.Application;

namespace Tests
{
    /// <summary>
    /// The named views panel as the plug-in's command shows it, driven through its controls.
    /// views.drw: Общий план (1A) > Корпус А (1B, clip) > Фасад А (1D, clip); Общий план > Корпус Б (1C)
    /// > Крыша Б (1F, clip, listed before its parent); Узел крепления (1E) names the missing parent 99.
    /// </summary>
    public class PanelTests
    {
        /// <summary>
        /// Runs the command, then looks for the panel among every open form's direct child
        /// controls; Single makes the test fail if no panel, or more than one, is found there.
        /// </summary>
        private static NPC_NamedViewEx_panel ShowPanel()
        {
            new Commands().ShowNamedViews();
            return System.Windows.Forms.Application.OpenForms.Cast<Form>()
                .SelectMany(f => f.Controls.OfType<NPC_NamedViewEx_panel>()).Single();
        }

        /// <summary>
        /// The panel must hold exactly one TreeView as a direct child; a tree nested deeper would
        /// not be found and Single would throw.
        /// </summary>
        private static TreeView Tree(Control panel)
        {
            return panel.Controls.OfType<TreeView>().Single();
        }

        private static void Click(Control panel, string name)
        {
            // The name is looked up on the toolbar first and, only when absent there, in the
            // tree's context menu, so one helper clicks either kind of item; a name found in
            // neither leaves item null and the click throws.
            ToolStripItem item = panel.Controls.OfType<ToolStrip>().Single().Items[name] ?? Tree(panel).ContextMenuStrip.Items[name];
            item.PerformClick();
        }

        /// <summary>
        /// Flattens the tree depth-first with each node before its children, collapsed or not, so
        /// the tree A(B(C)),D yields A, B, C, D.
        /// </summary>
        private static IEnumerable<TreeNode> All(TreeNodeCollection nodes)
        {
            return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(All(n.Nodes)));
        }

        private static TreeNode Node(TreeView tree, string text)
        {
            // Returns null when no node has the text and throws when two do, so the tests rely on
            // view names being unique across the whole tree.
            return All(tree.Nodes).SingleOrDefault(n => n.Text == text);
        }

        private static TreeNode Select(TreeView tree, string text)
        {
            // Returns the node it selected so calls can be chained, as in Select(...).Expand(); a
            // name with no node sets the selection to null.
            return tree.SelectedNode = Node(tree, text);
        }

        private static void Raise(Control control, string method, EventArgs e)
        {
            // Reaches the tree's non-public instance handler by name so that key and drag events
            // arrive as if the user raised them; the overload is looked up by the runtime type of
            // the event arguments, and a name that matches nothing makes Invoke fail on a null
            // method.
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null)
                .Invoke(control, new object[] { e });
        }

        /// <summary>
        /// Types the label into the edit box of the node being edited and presses Enter.
        /// </summary>
        private static void Type(TreeView tree, string label)
        {
            // Exactly one node must already be in edit mode, started by a preceding click or F2;
            // otherwise Single throws.
            TreeNode node = All(tree.Nodes).Single(n => n.IsEditing);
            tree.Controls.OfType<TextBox>().Single().Text = label;
            // EndEdit with false ends the edit without cancelling it, so the text placed in the
            // box goes through the tree's label-edit handling, where the panel can accept or
            // refuse it.
            node.EndEdit(false);
        }

        private static void Drop(TreeView tree, TreeNode node, TreeNode target)
        {
            // With no target the point lies 5 pixels in from the left and 10 up from the tree's
            // bottom, where a node is hit only if the nodes fill the tree down to there; with a
            // target its bounds are used.
            Rectangle b = target == null ? new Rectangle(5, tree.Height - 10, 0, 0) : target.Bounds;
            // Aims at the rectangle's centre: bounds at X 20, Y 36, width 60, height 18 give the
            // client point (50, 45), which is then turned into screen coordinates, the kind
            // DragEventArgs carries.
            Point p = tree.PointToScreen(new Point(b.X + b.Width / 2, b.Y + b.Height / 2));
            // The dragged node travels in the data object, with Move as both the allowed and the
            // chosen effect and no key state.
            Raise(tree, "OnDragDrop", new DragEventArgs(new DataObject(node), 0, p.X, p.Y, DragDropEffects.Move, DragDropEffects.Move));
        }

        /// <summary>
        /// The saved drawing's views by name: parent name (or "" at the root, the parent handle if no
        /// view has it) and clip.
        /// </summary>
        private static Dictionary<string, string> Saved(Document document)
        {
            // Saving first makes the file match the document, so the read below sees every change
            // the panel made.
            document.Save();
            List<DrawingFile.View> views = DrawingFile.Read(document.Name).Views;
            // Each value is parent text and clip joined by a bar: a root view with no clip gives
            // "|", a child gives its parent's name, and a parent handle that no view has is
            // written in upper-case hex, so 255 becomes "FF". Duplicate view names would make
            // ToDictionary throw.
            return views.ToDictionary(v => v.Name, v => (v.Parent == 0 ? "" : views.FirstOrDefault(p => p.Handle == v.Parent)?.Name ?? v.Parent.ToString("X")) + "|" + v.Clip);
        }

        private static string Shape(TreeNodeCollection nodes)
        {
            // Writes children in parentheses after their parent and separates siblings with
            // commas, so a root A holding B and C, followed by a root D, gives "A(B,C),D"; an
            // empty collection gives an empty string.
            return string.Join(",", nodes.Cast<TreeNode>().Select(n => n.Text + (n.Nodes.Count > 0 ? "(" + Shape(n.Nodes) + ")" : "")));
        }

        [Fact]
        public void OpenShowsTheViewsAsATreeWithClipIcons()
        {
            using (var drawings = new Drawings())
            {
                Document document = drawings.Open("views.drw");
                TreeView tree = Tree(ShowPanel());

                // The file lists Крыша Б before its parent and gives Узел крепления a parent
                // handle no view has, yet the tree places Крыша Б under Корпус Б and shows Узел
                // крепления at the root.
                Assert.Equal("Общий план(Корпус А(Фасад А),Корпус Б(Крыша Б)),Узел крепления", Shape(tree.Nodes));
                // Image index 1 marks views that have a clip; sorting the names keeps the check
                // independent of tree order.
                Assert.Equal(new[] { "Корпус А", "Крыша Б", "Фасад А" }, All(tree.Nodes).Where(n => n.ImageIndex == 1).Select(n => n.Text).OrderBy(t => t));
                // After the panel is shown and the document saved, the file holds Узел крепления
                // with parent 0 and no clip, so the dangling parent handle is not written back.
                Assert.Equal("|", Saved(document)["Узел крепления"]);
            }
        }

        [Fact]
        public void AddSavesTheCurrentViewAndClipUnderTheTypedName()
        {
            using (var drawings = new Drawings())
            {
                Document document = drawings.Open("views.drw");
                var panel = ShowPanel();
                TreeView tree = Tree(panel);
                // The current view is set before the add, so the new view must take this centre,
                // size and clip.
                document.CurrentView = new DrawingFile.View { CenterX = 7, CenterY = 8, Height = 9, Width = 10, Clip = "box 1 2 3 4 5 6" };

                Click(panel, "AddNamedView");
                Type(tree, "Новый вид");

                // The new view carries a clip, so its node gets the clip icon; the file keeps the
                // view at the root with the clip unchanged.
                Assert.Equal(1, Node(tree, "Новый вид").ImageIndex);
                Assert.Equal("|box 1 2 3 4 5 6", Saved(document)["Новый вид"]);
                DrawingFile.View saved = DrawingFile.Read(document.Name).Views.Single(v => v.Name == "Новый вид");
                Assert.Equal(new[] { 7.0, 8, 9, 10 }, new[] { saved.CenterX, saved.CenterY, saved.Height, saved.Width });
            }
        }

        [Fact]
        public void RenameByLabelEdit()
        {
            using (var drawings = new Drawings())
            {
                Document document = drawings.Open("views.drw");
                var panel = ShowPanel();
                TreeView tree = Tree(panel);

                // Renaming keeps the same node object along with its parent and clip, and the file
                // must lose the old name rather than gain a second view.
                TreeNode node = Select(tree, "Корпус А");
                Click(panel, "RenameNamedView");
                Type(tree, "Корпус В");

                Assert.Equal("Корпус В", node.Text);
                Assert.Equal("Общий план|box 0 0 0 40 20 15", Saved(document)["Корпус В"]);
                Assert.False(Saved(document).ContainsKey("Корпус А"));
            }
        }

        [Fact]
        public void EmptyOrInvalidLabelsAreRefusedAndARefusedNewViewIsDropped()
        {
            using (var drawings = new Drawings())
            {
                Document document = drawings.Open("views.drw");
                var panel = ShowPanel();
                TreeView tree = Tree(panel);

                // Both an empty label and one containing a slash are refused, and each leaves the
                // node's text as it was.
                foreach (string label in new[] { "", "Корпус/1" })
                {
                    TreeNode node = Select(tree, "Корпус А");
                    // F2 opens label editing in the same way the rename button does.
                    Raise(tree, "OnKeyDown", new KeyEventArgs(Keys.F2));
                    Type(tree, label);
                    Assert.Equal("Корпус А", node.Text);
                }
                Click(panel, "addToolStripMenuItem");
                TreeNode added = All(tree.Nodes).Single(n => n.IsEditing);
                Type(tree, "Вид?");

                // A new view whose name is refused is not kept: its node leaves the tree, so its
                // TreeView is null, and the file still holds only the six views it had.
                Assert.Null(added.TreeView);
                Assert.Equal(new[] { "Корпус А", "Корпус Б", "Крыша Б", "Общий план", "Узел крепления", "Фасад А" }, Saved(document).Keys.OrderBy(k => k));
            }
        }

        [Fact]
        public void DeleteRemovesTheViewAndAllUnderItByButtonMenuAndKey()
        {
            using (var drawings = new Drawings())
            {
                Document document = drawings.Open("views.drw");
                var panel = ShowPanel();
                TreeView tree = Tree(panel);

                // Deletes by the Delete key, the toolbar button and the context-menu item in turn;
                // deleting Корпус А also takes Фасад А, which lies under it.
                Select(tree, "Корпус А");
                Raise(tree, "OnKeyDown", new KeyEventArgs(Keys.Delete));
                Select(tree, "Крыша Б");
                Click(panel, "DeleteNamedView");
                Select(tree, "Узел крепления");
                Click(panel, "removeToolStripMenuItem");

                Assert.Equal("Общий план(Корпус Б)", Shape(tree.Nodes));
                Assert.Equal(new[] { "Корпус Б", "Общий план" }, Saved(document).Keys.OrderBy(k => k));
            }
        }

        [Fact]
        public void ARebuildDropsTheSelectionAndKeepsExpandedNodes()
        {
            using (var drawings = new Drawings())
            {
                Document document = drawings.Open("views.drw");
                var panel = ShowPanel();
                TreeView tree = Tree(panel);

                // Adding rebuilds the tree and clears the earlier selection, so the Delete key
                // that follows deletes nothing and Корпус А stays in the file.
                Select(tree, "Корпус А");
                Click(panel, "AddNamedView");
                Type(tree, "Вид 1");
                Raise(tree, "OnKeyDown", new KeyEventArgs(Keys.Delete));
                Assert.True(Saved(document).ContainsKey("Корпус А"));

                // An expanded node must still be expanded after the rebuild that the next add
                // causes.
                Select(tree, "Общий план").Expand();
                Click(panel, "addToolStripMenuItem");
                Type(tree, "Вид 2");
                Assert.True(Node(tree, "Общий план").IsExpanded);
            }
        }

        [Fact]
        public void DragAndDropMovesAViewUnderAnotherOrToTheRoot()
        {
            using (var drawings = new Drawings())
            {
                Document document = drawings.Open("views.drw");
                TreeView tree = Tree(ShowPanel());
                // Nodes under collapsed parents have no usable bounds, so everything is expanded
                // before Drop aims at targets.
                tree.ExpandAll();

                // Dropping on a node makes the dragged view its child; dropping with no target
                // moves Корпус А to the root, and its child Фасад А and its clip go with it.
                Drop(tree, Node(tree, "Узел крепления"), Node(tree, "Корпус Б"));
                Drop(tree, Node(tree, "Корпус А"), null);

                Assert.Equal("Общий план(Корпус Б(Крыша Б,Узел крепления)),Корпус А(Фасад А)", Shape(tree.Nodes));
                Dictionary<string, string> saved = Saved(document);
                // The parent handles in the file follow the moves: Корпус Б for Узел крепления,
                // and none for Корпус А.
                Assert.Equal("Корпус Б|", saved["Узел крепления"]);
                Assert.Equal("|box 0 0 0 40 20 15", saved["Корпус А"]);
            }
        }

        [Fact]
        public void DropOnItselfOrADescendantIsIgnored()
        {
            using (var drawings = new Drawings())
            {
                Document document = drawings.Open("views.drw");
                TreeView tree = Tree(ShowPanel());
                tree.ExpandAll();

                // Moving Общий план under its own descendant Фасад А would make a cycle, and
                // dropping Корпус А on itself changes nothing; both must leave tree and file as
                // they were.
                Drop(tree, Node(tree, "Общий план"), Node(tree, "Фасад А"));
                Drop(tree, Node(tree, "Корпус А"), Node(tree, "Корпус А"));

                Assert.Equal("Общий план(Корпус А(Фасад А),Корпус Б(Крыша Б)),Узел крепления", Shape(tree.Nodes));
                Assert.Equal("|", Saved(document)["Общий план"]);
            }
        }

        [Fact]
        public void ApplyViewAndClipViewOnlyClipOnly()
        {
            using (var drawings = new Drawings())
            {
                Document document = drawings.Open("views.drw");
                var panel = ShowPanel();
                TreeView tree = Tree(panel);
                // Reads the current view back as "centerX centerY height width|clip" so that all
                // five values are compared at once.
                Func<string> current = () => string.Join(" ", document.CurrentView.CenterX, document.CurrentView.CenterY,
                    document.CurrentView.Height, document.CurrentView.Width) + "|" + document.CurrentView.Clip;

                Select(tree, "Корпус А");
                Click(panel, "ApplyNamedView");
                // Applying Корпус А sets both its position and its clip.
                Assert.Equal("20 10 40 60|box 0 0 0 40 20 15", current());
                Select(tree, "Корпус Б");
                Click(panel, "применитьNjkmrjDblToolStripMenuItem");
                // Корпус Б has no clip, yet the clip from Корпус А remains while the centre and
                // size change, so this menu item applies the view alone.
                Assert.Equal("-30 5 30 45|box 0 0 0 40 20 15", current());
                Select(tree, "Крыша Б");
                Click(panel, "ApplyOnlyClip");
                // ApplyOnlyClip takes Крыша Б's clip and leaves the position set in the previous
                // step.
                Assert.Equal("-30 5 30 45|box -36 16 10 -24 24 14", current());
                Select(tree, "Узел крепления");
                Click(panel, "применитьВидИКлипToolStripMenuItem");
                // Applying view and clip from a view that has no clip clears the current clip,
                // leaving nothing after the bar.
                Assert.Equal("3 -4 5 8|", current());
            }
        }

        [Fact]
        public void TheTreeFollowsTheDrawingAndKeepsExpandedNodesPerDrawing()
        {
            using (var drawings = new Drawings())
            {
                Document views = drawings.Open("views.drw");
                TreeView tree = Tree(ShowPanel());
                // Two nodes are expanded here so that each drawing's expansion state can be
                // checked after switching between drawings.
                Node(tree, "Общий план").Expand();
                Node(tree, "Корпус Б").Expand();

                Database database = views.Database;
                // The view is erased straight in the database rather than through the panel, and
                // the tree must still drop it.
                using (Transaction tr = database.TransactionManager.StartTransaction())
                {
                    var table = (ViewTable)tr.GetObject(database.ViewTableId, OpenMode.ForRead);
                    ObjectId fasade = table.Cast<ObjectId>().Single(id => ((ViewTableRecord)tr.GetObject(id, OpenMode.ForRead)).Name == "Фасад А");
                    tr.GetObject(fasade, OpenMode.ForWrite).Erase();
                    tr.Commit();
                }
                Assert.Equal("Общий план(Корпус А,Корпус Б(Крыша Б)),Узел крепления", Shape(tree.Nodes));
                // A view saved through the helper appears in the tree, and the rebuild keeps
                // Корпус Б expanded.
                Helper.saveNamedViewEx("Снаружи");
                Assert.NotNull(Node(tree, "Снаружи"));
                Assert.True(Node(tree, "Корпус Б").IsExpanded);

                // Opening a second drawing switches the tree to that drawing's views, shown
                // collapsed.
                Document site = drawings.Open("site.drw");
                Assert.Equal("Площадка(Склад)", Shape(tree.Nodes));
                Assert.False(Node(tree, "Площадка").IsExpanded);
                // Toggling Площадка in site.drw must leave the expansion state of views.drw,
                // checked next, unchanged.
                Node(tree, "Площадка").Expand();
                Node(tree, "Площадка").Collapse();

                // Making views.drw active again restores its tree with exactly the nodes it had
                // expanded before the switch.
                Application.DocumentManager.MdiActiveDocument = views;
                Assert.True(Node(tree, "Общий план").IsExpanded);
                Assert.True(Node(tree, "Корпус Б").IsExpanded);
                Assert.False(Node(tree, "Корпус А").IsExpanded);

                // After site.drw is closed and Общий план collapsed, the rebuild caused by saving
                // a view must keep it collapsed, so a collapse is remembered as well as an expand.
                Application.DocumentManager.Close(site);
                Node(tree, "Общий план").Collapse();
                Helper.saveNamedViewEx("Сверху");
                Assert.False(Node(tree, "Общий план").IsExpanded);
            }
        }

        [Fact]
        public void ColoursComeFromTheHostThemeAndFollowItsChanges()
        {
            using (var drawings = new Drawings())
            {
                drawings.Open("views.drw");
                var panel = ShowPanel();
                var strip = panel.Controls.OfType<NPCToolStrip>().Single();
                try
                {
                    // Both themes are checked so that a switch in either direction is seen to
                    // recolour; colours are compared by ToArgb because Color equality also
                    // compares names.
                    foreach (bool dark in new[] { true, false })
                    {
                        VisualManager.DarkTheme = dark;
                        Assert.Equal(VisualManager.ThemeBkColor.ToArgb(), Tree(panel).BackColor.ToArgb());
                        Assert.Equal(VisualManager.ThemeTextColor().ToArgb(), Tree(panel).ForeColor.ToArgb());
                        Assert.Equal(VisualManager.ThemeBkColor.ToArgb(), panel.BackColor.ToArgb());
                        Assert.Equal(VisualManager.ThemeBkColor.ToArgb(), strip.ToolStripBorder.ToArgb());
                        // The selected-button border must equal the colour the host's lookup
                        // returns for these element and state values.
                        Assert.Equal(VisualManager.getColor((ThemeElem)37, (ThemeElemState)4).ToArgb(), strip.ToolStripButtonSelectedBorder.ToArgb());
                    }
                }
                finally
                {
                    // Runs even when an assertion fails, so the dark theme is never left on for
                    // whatever runs next.
                    VisualManager.DarkTheme = false;
                }
            }
        }
    }
}
