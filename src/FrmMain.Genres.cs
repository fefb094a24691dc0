/*
 * Handles two buttons that retag every file of the genre selected in the tree: one adds the genre
 * typed in the text box, the other also removes the selected genre. Both show a wait cursor,
 * update the database, clear the text box, rebuild the genre tree and reselect its "Genres" node.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace MyDuneMusic
{
    public partial class FrmMain : Form
    {
        #region Méthodes applicatives

        void buttonAddNewGenreToFile_Click(object sender, System.EventArgs e)
        {
            UseWaitCursor = true;
            Cursor = Cursors.WaitCursor; Refresh();
            Application.DoEvents();

            // The selected node's text is used as the genre name, so a node must be selected.
            Info.File[] files = BaseDeDonnees.FindFilesOfGenre(treeViewInfo.SelectedNode.Text);
            BaseDeDonneesExploitation.GenresAddGenreToFiles(files, textBoxNewGenre.Text);
            textBoxNewGenre.Text = "";
            Application.DoEvents();

            RechargeTreeGenres();
            TreeNode[] nodes = treeViewInfo.Nodes.Find("Genres", true);
            // Find searches every level of the tree, and indexing requires at least one node keyed
            // "Genres".
            treeViewInfo.SelectedNode = nodes[0];
            TreeViewSelect();

            UseWaitCursor = false;
            Cursor = Cursors.Default; Refresh();
            Application.DoEvents();
        }

        void buttonMoveFilesToGenre_Click(object sender, System.EventArgs e)
        {
            UseWaitCursor = true;
            Cursor = Cursors.WaitCursor; Refresh();
            Application.DoEvents();

            Info.File[] files = BaseDeDonnees.FindFilesOfGenre(treeViewInfo.SelectedNode.Text);
            BaseDeDonneesExploitation.GenresAddGenreToFiles(files, textBoxNewGenre.Text);
            // Removal runs after the add, on the same file array fetched before either change.
            BaseDeDonneesExploitation.GenresDeleteGenreToFile(files, treeViewInfo.SelectedNode.Text);
            textBoxNewGenre.Text = "";
            Application.DoEvents();

            RechargeTreeGenres();
            TreeNode[] nodes = treeViewInfo.Nodes.Find("Genres", true);
            treeViewInfo.SelectedNode = nodes[0];
            TreeViewSelect();

            UseWaitCursor = false;
            Cursor = Cursors.Default; Refresh();
            Application.DoEvents();
        }

        #endregion

        #region dispose de la form
        /// <summary>
        /// Releases the designer components container before the base form disposes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
