/*
 * Adds two songs to the library, opens the main window and checks the tree its Load fills: the
 * Menu node is selected, each branch lists the expected entries, and an artist node holds its
 * albums. Texts collects the child texts of one branch for the comparisons.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MyDuneMusic.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowOpensOnTheLibrary()
        {
            Bibliotheque.AddSong("Alpha", "First Light", "Dawn", "Rock");
            Bibliotheque.AddSong("Beta", "Second Wind", "Gale", "Jazz");

            using (FrmMain frm = new FrmMain())
            {
                // Program.Main runs the form: Show raises Load, which fills the tree.
                frm.Show();
                // Pumps pending window messages so the handlers started by Show have run before
                // the tree is read.
                Application.DoEvents();
                TreeView tree = Bibliotheque.Control<TreeView>(frm, "treeViewInfo");
                TreeNode menu = tree.Nodes["Menu"];
                Assert.Same(menu, tree.SelectedNode);
                Assert.Equal(new[] { "Artists Menu", "Albums Menu", "Compilations Menu", "Genres Menu" }, menu.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal(new[] { "Alpha", "Beta" }, Texts(tree, "Artists"));
                Assert.Equal(new[] { "First Light", "Second Wind" }, Texts(tree, "Albums"));
                Assert.Empty(Texts(tree, "Compilations"));
                // Rock was added first, so this order shows the genre branch is sorted by name.
                Assert.Equal(new[] { "Jazz", "Rock" }, Texts(tree, "Genres"));
                Assert.Equal("First Light", tree.Nodes.Find("Artist:mbid-Alpha", true)[0].Nodes[0].Text);
            }
        }
        static string[] Texts(TreeView tree, string branch)
        {
            // Find with true searches every level by node key; [0] throws if the branch is absent.
            return tree.Nodes.Find(branch, true)[0].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
        }
    }
}
