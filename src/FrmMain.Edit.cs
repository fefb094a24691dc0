/*
 * Handles the edit menu command for the information tree. The selected node's Name prefix
 * (Artist:, Album:, Compilation: or Track:) decides which edit dialog opens, and the rest of the
 * name is the record's mbid. Once the dialog closes, the changes are written through BaseDeDonnees
 * and copied onto every tree node with the same Name, found with Nodes.Find over the whole tree,
 * because one record can appear in several places. After an accepted artist or album edit the
 * database is saved, and after an album edit the tree is re-sorted by SortTreeview, which keeps
 * the selection. Assigning SelectedNode here runs treeViewInfo_AfterSelect, which reloads the view
 * through TreeViewSelect.
 */
using System;
using System.Windows.Forms;

namespace MyDuneMusic
{
    public partial class FrmMain : Form
    {
        /// <summary>
        /// Permet d'editer une musique, un album ou un artiste mais pas les genres ( resource Genre )
        /// </summary>
        private void editToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The Artist, Album and Track checks below are separate if statements that each read
            // SelectedNode.Name again. A branch that moves or changes the selection therefore
            // affects which later branch, if any, runs in the same click.
            if (treeViewInfo.SelectedNode != null && treeViewInfo.SelectedNode.Name != null)
            {
                // Filled by whichever branch matches, as the Name with its type prefix removed.
                // The Album and Compilation branches keep it as the album's old id, to compare
                // with the edited album's id.
                string mbid = "";
                // IndexOf returning 0 means the Name starts with the prefix; a name that only
                // contains "Artist:" further in does not match.
                if (treeViewInfo.SelectedNode.Name.IndexOf("Artist:") == 0)
                {
                    // Replace removes every occurrence of the prefix, not only the leading one: a
                    // Name of "Artist:abc" gives the id "abc".
                    mbid = treeViewInfo.SelectedNode.Name.Replace("Artist:", "");
                    // Single quotes in the id are doubled so that the value stays inside the
                    // quoted literal of the filter text given to FindArtist. For example, O'x
                    // becomes O''x.
                    Info.Artist oldArtist = BaseDeDonnees.FindArtist("mbid ='" + mbid.Replace("'", "''") + "'");
                    FrmEditArtist frmArtisteS = new FrmEditArtist(oldArtist);
                    // ShowDialog blocks until the edit form closes, and only then is its TheArtist
                    // read, so the checks below see the finished edit.
                    frmArtisteS.ShowDialog();
                    Info.Artist theArtistchanged = frmArtisteS.TheArtist;
                    // Si il y a un nouveau genre qui a été créé
                    if( frmArtisteS.NewGenreDone )
                    {
                        // The genre tree is reloaded as soon as the dialog reports a new genre,
                        // even when the mbid test below then skips every other update.
                        RechargeTreeGenres();
                    }
                    // A null mbid on the returned artist skips all database and tree updates for
                    // the artist. Only the dialog disposal and the icon reset below still run.
                    if (theArtistchanged.mbid != null)
                    {
                        // Si le nom the l'Artiste a changé
                        if (oldArtist.Name != theArtistchanged.Name)
                        {
                            // Est ce que le nouveau nom a deja un id
                            Info.Artist newArtist = BaseDeDonnees.FindArtist("Name = '" + theArtistchanged.Name.Replace("'", "''") + "' AND mbid <> '" + theArtistchanged.mbid.Replace("'", "''") + "'");
                            // The name query excludes the edited artist's own mbid, so a match
                            // means a different artist already has the new name, and the two are
                            // merged into that one.
                            if (newArtist.mbid != null) // OUI
                            {
                                // The two-argument call is given both the edited artist and the
                                // existing one, before any tree node is touched.
                                BaseDeDonnees.updateNomArtistInTracks(theArtistchanged, newArtist);
                                // Gestion des Tracks
                                TreeNode[] tabTreeNodes = new TreeNode[treeViewInfo.SelectedNode.Nodes.Count];
                                // The child nodes are copied into an array before the old artist
                                // node is removed, so the track nodes are still held after their
                                // parent leaves the tree.
                                treeViewInfo.SelectedNode.Nodes.CopyTo(tabTreeNodes , 0);
                                // Enleve le node de l'ancien Artiste
                                treeViewInfo.SelectedNode.Remove();

                                // Find searches the whole tree, so every node of the surviving
                                // artist is returned, but only the first one found receives the
                                // moved children.
                                TreeNode[] current = treeViewInfo.Nodes.Find("Artist:" + newArtist.mbid, true);


                                // Ajoutes les tracks a la fin du Node du nouvelle Artiste
                                if (current.Length > 0)
                                {
                                    // If no node exists for the surviving artist, the copied
                                    // children are not added anywhere and disappear from the tree
                                    // with the removed node.
                                    current[0].Nodes.AddRange(tabTreeNodes);
                                    // Force la selection du Node Artist trouvé
                                    treeViewInfo.SelectedNode = current[0];
                                }

                                // From here on, the edited artist carries the surviving artist's
                                // id and name. The bio update, regenre update, cached wallpaper
                                // path and save below therefore act on the merged artist, not on
                                // the removed one.
                                theArtistchanged.mbid = newArtist.mbid;
                                theArtistchanged.Name = newArtist.Name;
                            }
                            else // NON
                            {
                                // Gestion des Tracks
                                BaseDeDonnees.updateNomArtistInTracks(theArtistchanged);

                                // Selection de tous les Nodes Artiste
                                TreeNode[] current = treeViewInfo.Nodes.Find(treeViewInfo.SelectedNode.Name, true);
                                // Every node with the selected artist's Name is renamed, because
                                // the same artist can be listed under the Artists root and
                                // elsewhere in the tree.
                                for (int i = 0; i < current.Length; i++)
                                {
                                    // Changement du nom
                                    current[i].Text = theArtistchanged.Name;
                                    // Index 1 is used when the artist has an image and 6 when it
                                    // has none, as in ChargeTreeviewInfo.
                                    if (theArtistchanged.image != null)
                                    {
                                        current[i].ImageIndex = 1;
                                        current[i].SelectedImageIndex = 1;
                                    }
                                    else
                                    {
                                        current[i].ImageIndex = 6;
                                        current[i].SelectedImageIndex = 6;
                                    }
                                }
                                // This write and the two conditional UpdateArtist calls below can
                                // all run for the same edit: once for the rename, once for a
                                // changed bio and once when regenre is 1.
                                BaseDeDonnees.UpdateArtist(frmArtisteS.TheArtist);
                            }
                        }

                        // The bio is compared with the artist loaded before the dialog opened, so
                        // an edit that leaves it unchanged causes no write here.
                        if( oldArtist.bio != theArtistchanged.bio )
                        {
                            BaseDeDonnees.UpdateArtist(theArtistchanged);
                        }

                        // A regenre value of 1 saves the artist, then discards and reloads its
                        // wallpaper. Any other value leaves the cached wallpaper alone.
                        if( theArtistchanged.regenre == 1 )
                        {
                            BaseDeDonnees.UpdateArtist(theArtistchanged);

                            // Suppression du CacheWallpaper
                            if (Fichiers.Exists2(Init.FolderCacheWallPapperArtists + "\\" + theArtistchanged.mbid + ".jpg"))
                            {
                                // BackgroundTempo is disposed before the cached .jpg is deleted
                                // and before TreeViewSelect reloads the wallpaper, so the old
                                // background object is released first. For the id abc, the deleted
                                // file is the artists cache folder plus \abc.jpg.
                                BackgroundTempo.Dispose();
                                // The path is built the same way as in the Exists2 check just
                                // above, so the delete only runs after that check finds the file.
                                System.IO.File.Delete(Init.FolderCacheWallPapperArtists + "\\" + theArtistchanged.mbid + ".jpg");
                            }

                            // Rechargement du WallPaper
                            TreeViewSelect();
                        }

                        // The database is saved once, after all artist changes, and only when the
                        // dialog returned an artist with an mbid.
                        BaseDeDonnees.Sauve_DB_Music();
                    }
                    // The dialog is disposed only after its TheArtist value has been read.
                    frmArtisteS.Dispose();

                    // The icon is set from the returned artist's image whether or not an edit was
                    // made. After a merge it applies to the surviving artist's node that was
                    // selected above.
                    if (theArtistchanged.image != null)
                    {
                        treeViewInfo.SelectedNode.ImageIndex = 1;
                        treeViewInfo.SelectedNode.SelectedImageIndex = 1;
                    }
                    else
                    {
                        treeViewInfo.SelectedNode.ImageIndex = 6;
                        treeViewInfo.SelectedNode.SelectedImageIndex = 6;
                    }
                }

                if (treeViewInfo.SelectedNode.Name.IndexOf("Album:") == 0)
                {
                    // The album branch and the compilation branch below share one if/else, so at
                    // most one of them runs per click.
                    mbid = treeViewInfo.SelectedNode.Name.Replace("Album:", "");
                    // The quote doubling matches the artist lookup, so an id containing a quote
                    // stays within the filter's literal.
                    Info.Album oldAlbum = BaseDeDonnees.FindAlbum("mbid = '" + mbid.Replace("'", "''") + "'");
                    FrmEditAlbum frmAlbumS = new FrmEditAlbum(oldAlbum);
                    frmAlbumS.ShowDialog();
                    Info.Album theAlbumchanged = frmAlbumS.TheAlbum;
                    if (frmAlbumS.NewGenreDone)
                    {
                        RechargeTreeGenres();
                    }
                    // Changement done
                    if (theAlbumchanged.mbid != null)
                    {

                        // regenre is forced to 1 before the update and nothing changes it before
                        // the later regenre check. So every accepted album edit also deletes the
                        // cached album wallpaper and reloads it.
                        theAlbumchanged.regenre = 1;
                        BaseDeDonnees.UpdateAlbum(theAlbumchanged);

                        // Selection de tous les Nodes Album
                        TreeNode[] current = treeViewInfo.Nodes.Find(treeViewInfo.SelectedNode.Name, true);
                        for (int i = 0; i < current.Length; i++)
                        {
                            // Changement du nom
                            current[i].Text = theAlbumchanged.Title;
                            // Album nodes carry a Tag of "1:" plus the title; compilation nodes
                            // use "2:" and track nodes "3:".
                            current[i].Tag = "1:" + theAlbumchanged.Title;
                            if (theAlbumchanged.image != null)
                            {
                                // Album nodes use icon 2 with an image and 7 without. Compilation
                                // nodes use 3 and 8 in the same way.
                                current[i].ImageIndex = 2;
                                current[i].SelectedImageIndex = 2;
                            }
                            else
                            {
                                current[i].ImageIndex = 7;
                                current[i].SelectedImageIndex = 7;
                            }
                        }

                        // Si le MBID de l'album a changé
                        if (mbid != theAlbumchanged.mbid)
                        {
                            // Selection du Noeud de l'album
                            TreeNode[] currentOldNode = treeViewInfo.Nodes.Find("Album:" + mbid, true);

                            // Selection du nouveau Noeud de l'album
                            TreeNode[] currentNewNode;
                            // The target nodes are searched with the prefix that matches the
                            // edited album's Compilation flag, so an album switched to a
                            // compilation looks under "Compilation:".
                            if (theAlbumchanged.Compilation)
                                currentNewNode = treeViewInfo.Nodes.Find("Compilation:" + theAlbumchanged.mbid, true);
                            else
                                currentNewNode = treeViewInfo.Nodes.Find("Album:" + theAlbumchanged.mbid, true);

                            // Si pas de nouveau noeud Album
                            if (currentNewNode.Length == 0)
                            {
                                // Création d'un noeud Album ou Compilation
                                TreeNode newNode = new TreeNode(theAlbumchanged.Title);
                                newNode.Name = "Album:" + theAlbumchanged.mbid;
                                newNode.Tag = "1:" + theAlbumchanged.Title;
                                if (theAlbumchanged.image != null)
                                {
                                    newNode.ImageIndex = 2;
                                    newNode.SelectedImageIndex = 2;
                                }
                                else
                                {
                                    newNode.ImageIndex = 7;
                                    newNode.SelectedImageIndex = 7;
                                }
                                // Selection du noeud Album
                                TreeNode[] rootAlbums = treeViewInfo.Nodes.Find("Albums", true);

                                if (theAlbumchanged.Compilation)
                                {
                                    rootAlbums = treeViewInfo.Nodes.Find("Compilations", true);
                                    newNode.Name = "Compilation:" + theAlbumchanged.mbid;
                                    newNode.Tag = "2:" + theAlbumchanged.Title;
                                    if (theAlbumchanged.image != null)
                                    {
                                        newNode.ImageIndex = 3;
                                        newNode.SelectedImageIndex = 3;
                                    }
                                    else
                                    {
                                        newNode.ImageIndex = 8;
                                        newNode.SelectedImageIndex = 8;
                                    }
                                }
                                // Ajout du nouveau noeud Album ou Compilation
                                rootAlbums[0].Nodes.Add(newNode);
                                // DoEvents lets the tree process the added node before it is
                                // searched for again.
                                Application.DoEvents();
                                // Selection du nouveau Noeud de l'album
                                if (theAlbumchanged.Compilation)
                                    currentNewNode = treeViewInfo.Nodes.Find("Compilation:" + theAlbumchanged.mbid, true);
                                else
                                    currentNewNode = treeViewInfo.Nodes.Find("Album:" + theAlbumchanged.mbid, true);
                                // The search is repeated so that currentNewNode includes the node
                                // just created for the moves below.
                                Application.DoEvents();
                            }


                            // Deplacement des Tracks dans l'Album
                            for (int i = 0; i < currentOldNode.Length; i++)
                            {
                                // Si rien dans le Node
                                if (currentOldNode[i].Nodes.Count == 0)
                                {
                                    // Changement des info de reservé à la fin
                                    currentOldNode[i].Text = theAlbumchanged.Title;
                                    // The renamed empty node takes the name, tag and icons of the
                                    // target type, so a later Find for the new id also returns it.
                                    if (theAlbumchanged.Compilation)
                                    {
                                        currentOldNode[i].Name = "Compilation:" + theAlbumchanged.mbid;
                                        currentOldNode[i].Tag = "2:" + theAlbumchanged.Title;
                                        if (theAlbumchanged.image != null)
                                        {
                                            currentOldNode[i].ImageIndex = 3;
                                            currentOldNode[i].SelectedImageIndex = 3;
                                        }
                                        else
                                        {
                                            currentOldNode[i].ImageIndex = 8;
                                            currentOldNode[i].SelectedImageIndex = 8;
                                        }
                                    }
                                    else
                                    {
                                        currentOldNode[i].Name = "Album:" + theAlbumchanged.mbid;
                                        currentOldNode[i].Tag = "1:" + theAlbumchanged.Title;
                                        if (theAlbumchanged.image != null)
                                        {
                                            currentOldNode[i].ImageIndex = 2;
                                            currentOldNode[i].SelectedImageIndex = 2;
                                        }
                                        else
                                        {
                                            currentOldNode[i].ImageIndex = 7;
                                            currentOldNode[i].SelectedImageIndex = 7;
                                        }
                                    }
                                }
                                else // Si il y a quelque chose dans le Node
                                {
                                    // The old node is cloned so that its children are read from a
                                    // copy that is not in the tree.
                                    TreeNode NodeTracks = (TreeNode)currentOldNode[i].Clone();

                                    // Selection des Nodes Artist
                                    for (int j = 0; j < currentNewNode.Length; j++)
                                    {
                                        // on n'affecte pas le dossier des Artistes
                                        if (currentNewNode[j].FullPath.IndexOf("Menu\\Artists Menu\\") == -1)
                                        {
                                            // Ou il y a un NODE nouvelle info
                                            for (int k = 0; k < NodeTracks.Nodes.Count; k++)
                                            {
                                                TreeNode newNode = NodeTracks.Nodes[k];
                                                currentNewNode[j].Nodes.Add(newNode);

                                                // The tooltip is rebuilt after each added track with
                                                // the current child count. For example, 12 children
                                                // give "12 Songs", followed by " Of " and the first
                                                // artist of the album's first track when the album
                                                // is not a compilation.
                                                currentNewNode[j].ToolTipText = currentNewNode[j].Nodes.Count.ToString() + " Songs";
                                                // Any exception from reading the first track's first
                                                // artist is swallowed, so the tooltip then keeps
                                                // only the song count.
                                                try
                                                {
                                                    if (!theAlbumchanged.Compilation)
                                                        currentNewNode[j].ToolTipText += " Of " + theAlbumchanged.Track[0].artist[0].Name;
                                                }
                                                catch { }
                                                // DoEvents runs after each moved track so that the
                                                // window keeps handling messages during a long move.
                                                Application.DoEvents();
                                            }
                                        }
                                    }

                                    // Removes Empty Album or Compilation
                                    currentOldNode[i].Remove();

                                }
                                Application.DoEvents();
                            }
                            // After the moves, every node of the target id is collected again,
                            // including old empty nodes that were renamed to it above.
                            if (theAlbumchanged.Compilation)
                                currentOldNode = treeViewInfo.Nodes.Find("Compilation:" + theAlbumchanged.mbid, true);
                            else
                                currentOldNode = treeViewInfo.Nodes.Find("Album:" + theAlbumchanged.mbid, true);
                            
                            // Among the target nodes with no children, the first one found is kept
                            // and every later empty one is removed. For example, empty, filled,
                            // empty keeps the first and removes the third.
                            bool first = false;
                            for (int i = 0; i < currentOldNode.Length; i++)
                            {
                                if (currentOldNode[i].Nodes.Count == 0)
                                {
                                    if (!first)
                                    {
                                        first = true;
                                    }
                                    else
                                        currentOldNode[i].Remove();
                                }
                            }
                            // Only the albums timestamp is reset here. The compilation branch
                            // resets the compilation timestamp in the same case.
                            GestionDate.ResetToNow("LastModifAlbums");
                        }
                        else // Le MBID n'a pas changé mais l'oldAlbum peut avoir changé d'album par compilation
                        {
                            // With the same id, only a change of the Compilation flag needs tree
                            // changes. An album turned into a compilation has its "Album:" nodes
                            // renamed, or moved under the Compilations root.
                            if (oldAlbum.Compilation != theAlbumchanged.Compilation)
                            {
                                // Both timestamps are reset, because the record leaves the albums
                                // list and joins the compilations list.
                                GestionDate.ResetToNow("LastModifAlbums");
                                GestionDate.ResetToNow("LastModifCompil");
                                TreeNode[] OldNode = treeViewInfo.Nodes.Find("Album:" + mbid, true);
                                // newRootAlbums[0] is used without a length check, so a node named
                                // "Compilations" must exist when a non-empty node is moved.
                                TreeNode[] newRootAlbums = treeViewInfo.Nodes.Find("Compilations", true);
                                for (int i = 0; i < OldNode.Length; i++)
                                {
                                    // A compilation copy is made for every matching node, but it
                                    // is added to the tree only when the original has children.
                                    TreeNode CompilNode = (TreeNode)OldNode[i].Clone();
                                    if (theAlbumchanged.image != null)
                                    {
                                        CompilNode.ImageIndex = 3;
                                        CompilNode.SelectedImageIndex = 3;
                                    }
                                    else
                                    {
                                        CompilNode.ImageIndex = 8;
                                        CompilNode.SelectedImageIndex = 8;
                                    }
                                    CompilNode.Name = "Compilation:" + mbid;
                                    // Si rien dans le Node
                                    if (OldNode[i].Nodes.Count == 0)
                                    {
                                        if (theAlbumchanged.image != null)
                                        {
                                            OldNode[i].ImageIndex = 3;
                                            OldNode[i].SelectedImageIndex = 3;
                                        }
                                        else
                                        {
                                            OldNode[i].ImageIndex = 8;
                                            OldNode[i].SelectedImageIndex = 8;
                                        }
                                        OldNode[i].Name = "Compilation:" + mbid;
                                    }
                                    else
                                    {
                                        // A node with tracks is removed and replaced by its clone
                                        // under the Compilations root, which carries the same
                                        // children.
                                        OldNode[i].Remove();
                                        newRootAlbums[0].Nodes.Add(CompilNode);
                                    }
                                }

                            }
                        }

                        // Because regenre was set to 1 above, this block runs for every accepted
                        // album edit. It resets both timestamps, then deletes the cached wallpaper
                        // and reloads it.
                        if (theAlbumchanged.regenre == 1)
                        {
                            GestionDate.ResetToNow("LastModifAlbums");
                            GestionDate.ResetToNow("LastModifCompil");
                            // Suppression du CacheWallpaper
                            if (Fichiers.Exists2(Init.FolderCacheWallPapperAlbums + "\\" + theAlbumchanged.mbid + ".jpg"))
                            {
                                // BackgroundTempo is disposed before the cached album .jpg is
                                // deleted and before TreeViewSelect reloads the wallpaper,
                                // matching the artist branch.
                                BackgroundTempo.Dispose();
                                System.IO.File.Delete(Init.FolderCacheWallPapperAlbums + "\\" + theAlbumchanged.mbid + ".jpg");
                            }

                            // Rechargement du WallPaper
                            TreeViewSelect();
                        }

                        // The database is saved after all tree changes for the album, and
                        // SortTreeview then reorders the nodes while keeping the selection.
                        BaseDeDonnees.Sauve_DB_Music();
                        BaseDeDonnees.Sauve_DB_Music();
                        SortTreeview();
                    }
                    // The dialog is disposed whether or not an edit was returned.
                    frmAlbumS.Dispose();
                }
                // An album just made a compilation is not edited again
                else if (treeViewInfo.SelectedNode.Name.IndexOf("Compilation:") == 0)
                {
                    // The selected Name starts with "Compilation:", and the rest is the
                    // compilation's album id, looked up with the same FindAlbum filter as plain
                    // albums.
                    mbid = treeViewInfo.SelectedNode.Name.Replace("Compilation:", "");
                    Info.Album oldAlbum = BaseDeDonnees.FindAlbum("mbid = '" + mbid.Replace("'", "''") + "'");
                    FrmEditAlbum frmAlbumS = new FrmEditAlbum(oldAlbum);
                    frmAlbumS.ShowDialog();
                    Info.Album theAlbumchanged = frmAlbumS.TheAlbum;
                    // As in the album branch, the genre tree reloads whenever the dialog created a
                    // genre, even if nothing else is applied.
                    if (frmAlbumS.NewGenreDone)
                    {
                        RechargeTreeGenres();
                    }

                    // Changement done
                    if (theAlbumchanged.mbid != null)
                    {

                        // regenre is forced to 1 here too, so the wallpaper deletion and reload at
                        // the end of this branch run for every accepted edit.
                        theAlbumchanged.regenre = 1;
                        BaseDeDonnees.UpdateAlbum(theAlbumchanged);

                        // Selection de tous les Nodes Album
                        TreeNode[] current = treeViewInfo.Nodes.Find(treeViewInfo.SelectedNode.Name, true);
                        for (int i = 0; i < current.Length; i++)
                        {
                            // Changement du nom
                            current[i].Text = theAlbumchanged.Title;
                            current[i].Tag = "2:" + theAlbumchanged.Title;
                            if (theAlbumchanged.image != null)
                            {
                                current[i].ImageIndex = 3; // carpeta compilation
                                current[i].SelectedImageIndex = 3;
                            }
                            else
                            {
                                current[i].ImageIndex = 8;
                                current[i].SelectedImageIndex = 8;
                            }
                        }
                        // pour le cas de la recherche en arriere dans les sons, sinon selectedNode est null pas d'AfterSelect
                        treeViewInfo.SelectedNode.Text = theAlbumchanged.Title;
                        treeViewInfo.SelectedNode.Tag = "2:" + theAlbumchanged.Title;

                        // Si le MBID de l'album a changé
                        if (mbid != theAlbumchanged.mbid)
                        {
                            // Selection du Noeud de l'album
                            TreeNode[] currentOldNode = treeViewInfo.Nodes.Find("Compilation:" + mbid, true);

                            // Selection du nouveau Noeud de l'album
                            TreeNode[] currentNewNode;
                            if (theAlbumchanged.Compilation)
                                currentNewNode = treeViewInfo.Nodes.Find("Compilation:" + theAlbumchanged.mbid, true);
                            else
                                currentNewNode = treeViewInfo.Nodes.Find("Album:" + theAlbumchanged.mbid, true);


                            // Si pas de nouveau noeud Album
                            if (currentNewNode.Length == 0)
                            {
                                // Création d'un noeud Album ou Compilation
                                TreeNode newNode = new TreeNode(theAlbumchanged.Title);
                                newNode.Name = "Compilation:" + theAlbumchanged.mbid;
                                newNode.Tag = "2:" + theAlbumchanged.Title;
                                if (theAlbumchanged.image != null)
                                {
                                    newNode.ImageIndex = 3;
                                    newNode.SelectedImageIndex = 3;
                                }
                                else
                                {
                                    newNode.ImageIndex = 8;
                                    newNode.SelectedImageIndex = 8;
                                }
                                // Selection du noeud Album
                                TreeNode[] rootAlbums = treeViewInfo.Nodes.Find("Compilations", true);

                                if (!theAlbumchanged.Compilation)
                                {
                                    rootAlbums = treeViewInfo.Nodes.Find("Albums", true);
                                    newNode.Name = "Album:" + theAlbumchanged.mbid;
                                    newNode.Tag = "1:" + theAlbumchanged.Title;
                                    if (theAlbumchanged.image != null)
                                    {
                                        newNode.ImageIndex = 2;
                                        newNode.SelectedImageIndex = 2;
                                    }
                                    else
                                    {
                                        newNode.ImageIndex = 7;
                                        newNode.SelectedImageIndex = 7;
                                    }
                                }
                                // Ajout du nouveau noeud Album ou Compilation
                                rootAlbums[0].Nodes.Add(newNode);
                                Application.DoEvents();
                                // Selection du nouveau Noeud de l'album
                                if (theAlbumchanged.Compilation)
                                    currentNewNode = treeViewInfo.Nodes.Find("Compilation:" + theAlbumchanged.mbid, true);
                                else
                                    currentNewNode = treeViewInfo.Nodes.Find("Album:" + theAlbumchanged.mbid, true);
                                // The second search makes currentNewNode include the node just
                                // added, before tracks are moved into it.
                                Application.DoEvents();
                            }


                            // Deplacement des Tracks dans l'Album
                            for (int i = 0; i < currentOldNode.Length; i++)
                            {
                                // Si rien dans le Node
                                if (currentOldNode[i].Nodes.Count == 0)
                                {
                                    // Changement des info de reservé à la fin
                                    currentOldNode[i].Text = theAlbumchanged.Title;
                                    if (theAlbumchanged.Compilation)
                                    {
                                        currentOldNode[i].Name = "Compilation:" + theAlbumchanged.mbid;
                                        currentOldNode[i].Tag = "2:" + theAlbumchanged.Title;
                                        if (theAlbumchanged.image != null)
                                        {
                                            currentOldNode[i].ImageIndex = 3;
                                            currentOldNode[i].SelectedImageIndex = 3;
                                        }
                                        else
                                        {
                                            currentOldNode[i].ImageIndex = 8;
                                            currentOldNode[i].SelectedImageIndex = 8;
                                        }
                                    }
                                    else
                                    {
                                        currentOldNode[i].Name = "Album:" + theAlbumchanged.mbid;
                                        currentOldNode[i].Tag = "1:" + theAlbumchanged.Title;
                                        if (theAlbumchanged.image != null)
                                        {
                                            currentOldNode[i].ImageIndex = 2;
                                            currentOldNode[i].SelectedImageIndex = 2;
                                        }
                                        else
                                        {
                                            currentOldNode[i].ImageIndex = 7;
                                            currentOldNode[i].SelectedImageIndex = 7;
                                        }
                                    }
                                }
                                else // Si il y a quelque chose dans le Node
                                {
                                    // The clone supplies the children that are added to each
                                    // target node outside Menu\Artists Menu\.
                                    TreeNode NodeTracks = (TreeNode)currentOldNode[i].Clone();

                                    // Selection des Nodes Artist
                                    for (int j = 0; j < currentNewNode.Length; j++)
                                    {
                                        // on n'affecte pas le dossier des Artistes
                                        if (currentNewNode[j].FullPath.IndexOf("Menu\\Artists Menu\\") == -1)
                                        {
                                            // Ou il y a un NODE nouvelle info
                                            for (int k = 0; k < NodeTracks.Nodes.Count; k++)
                                            {
                                                TreeNode newNode = NodeTracks.Nodes[k];
                                                currentNewNode[j].Nodes.Add(newNode);

                                                // The tooltip is rewritten after each added track,
                                                // so it ends with the final child count, plus the
                                                // first track's first artist for a non-compilation.
                                                currentNewNode[j].ToolTipText = currentNewNode[j].Nodes.Count.ToString() + " Songs";
                                                try
                                                {
                                                    if (!theAlbumchanged.Compilation)
                                                        currentNewNode[j].ToolTipText += " Of " + theAlbumchanged.Track[0].artist[0].Name;
                                                }
                                                catch { }
                                                Application.DoEvents();
                                            }
                                        }
                                    }

                                    // Removes Empty Album or Compilation
                                    currentOldNode[i].Remove();

                                }
                                Application.DoEvents();
                            }
                            if (theAlbumchanged.Compilation)
                                currentOldNode = treeViewInfo.Nodes.Find("Compilation:" + theAlbumchanged.mbid, true);
                            else
                                currentOldNode = treeViewInfo.Nodes.Find("Album:" + theAlbumchanged.mbid, true);

                            // Duplicate empty nodes for the new id are trimmed: the first empty
                            // one found is kept and later empty ones are removed.
                            bool first = false;
                            for (int i = 0; i < currentOldNode.Length; i++)
                            {
                                if (currentOldNode[i].Nodes.Count == 0)
                                {
                                    if (!first)
                                    {
                                        first = true;
                                    }
                                    else
                                        currentOldNode[i].Remove();
                                }
                            }
                            // Only the compilation timestamp is reset after an id change here,
                            // where the album branch resets the albums one.
                            GestionDate.ResetToNow("LastModifCompil");
                        }
                        else // Le MBID n'a pas changé mais l'oldAlbum peut avoir changé d'album par compilation
                        {
                            // A compilation that is no longer one has its "Compilation:" nodes
                            // converted to album nodes: renamed in place when empty, or moved
                            // under the Albums root when they hold tracks.
                            if (oldAlbum.Compilation != theAlbumchanged.Compilation)
                            {
                                GestionDate.ResetToNow("LastModifAlbums");
                                GestionDate.ResetToNow("LastModifCompil");
                                TreeNode[] CompilNode = treeViewInfo.Nodes.Find("Compilation:" + mbid, true);
                                // newRootAlbums[0] is used without a length check, so a node named
                                // "Albums" must exist when a non-empty node is moved.
                                TreeNode[] newRootAlbums = treeViewInfo.Nodes.Find("Albums", true);
                                for (int i = 0; i < CompilNode.Length; i++)
                                {
                                    // An album copy with album icons and name is built for each
                                    // node, but only the non-empty case adds it to the tree.
                                    TreeNode AlbumNode = (TreeNode)CompilNode[i].Clone();
                                    if (theAlbumchanged.image != null)
                                    {
                                        AlbumNode.ImageIndex = 2;
                                        AlbumNode.SelectedImageIndex = 2;
                                    }
                                    else
                                    {
                                        AlbumNode.ImageIndex = 7;
                                        AlbumNode.SelectedImageIndex = 7;
                                    }
                                    AlbumNode.Name = "Album:" + mbid;
                                    // Si rien dans le Node
                                    if (CompilNode[i].Nodes.Count == 0)
                                    {
                                        if (theAlbumchanged.image != null)
                                        {
                                            CompilNode[i].ImageIndex = 2;
                                            CompilNode[i].SelectedImageIndex = 2;
                                        }
                                        else
                                        {
                                            CompilNode[i].ImageIndex = 7;
                                            CompilNode[i].SelectedImageIndex = 7;
                                        }
                                        CompilNode[i].Name = "Album:" + mbid;
                                    }
                                    else
                                    {
                                        CompilNode[i].Remove();
                                        newRootAlbums[0].Nodes.Add(AlbumNode);
                                    }
                                }

                            }
                        }

                        // Unlike the album branch, this block resets no timestamp. It only deletes
                        // the cached album wallpaper and reloads it.
                        if (theAlbumchanged.regenre == 1)
                        {
                            // Suppression du CacheWallpaper
                            if (Fichiers.Exists2(Init.FolderCacheWallPapperAlbums + "\\" + theAlbumchanged.mbid + ".jpg"))
                            {
                                BackgroundTempo.Dispose();
                                System.IO.File.Delete(Init.FolderCacheWallPapperAlbums + "\\" + theAlbumchanged.mbid + ".jpg");
                            }

                            // Rechargement du WallPaper
                            TreeViewSelect();
                        }

                        // A single save follows the compilation changes, and SortTreeview then
                        // reorders the tree while keeping the selection.
                        BaseDeDonnees.Sauve_DB_Music();
                        SortTreeview();
                    }
                    frmAlbumS.Dispose();
                }

                // This check runs after the album checks and reads the selected Name again, so it
                // only acts when the selection is still a track node.
                if (treeViewInfo.SelectedNode.Name.IndexOf("Track:") == 0)
                {
                    // Takes the part of the node's full path before the first backslash found from
                    // character 6 on. A track node whose path has no backslash there makes
                    // Substring throw.
                    string root = treeViewInfo.SelectedNode.FullPath.Substring(0, treeViewInfo.SelectedNode.FullPath.IndexOf("\\", 6));
                    mbid = treeViewInfo.SelectedNode.Name.Replace("Track:", "");
                    // The track is loaded by its mbid, with quotes doubled as in the other
                    // lookups.
                    Info.Track track = BaseDeDonnees.FindAlbum_OneTrack("mbid = '" + mbid.Replace("'", "''") + "'", true);
                    FrmEditSong frmTrackS = new FrmEditSong(track);
                    frmTrackS.ShowDialog();
                    Info.Track trackDone = frmTrackS.TheTrack;
                    // As in the other branches, a null mbid from the dialog means nothing is
                    // changed in the tree.
                    if (trackDone.mbid != null)
                    {
                        treeViewInfo.SelectedNode.Text = trackDone.Title;
                        // Track nodes carry the "3:" tag prefix and icon 5, which every track node
                        // created below also uses.
                        treeViewInfo.SelectedNode.Tag = "3:" + trackDone.Title;

                        // Suppress Oldnode of Tracks
                        TreeNode[] oldNodes = treeViewInfo.Nodes.Find("Track:" + trackDone.mbid, true);
                        // On recherche l'ancien Album
                        Info.Album OldAlbum = BaseDeDonnees.FindAlbum("num = " + trackDone.Num_Albums);
                        for (int j = 0; j < oldNodes.Length; j++)
                        {
                            // When the track is the only child, every node that shares the
                            // parent's Name is removed wherever it appears in the tree, not only
                            // this parent. This keeps empty album or artist copies from being left
                            // behind. The album the track stays in is kept: the track returns there.
                            if (oldNodes[j].Parent.Nodes.Count == 1 && !oldNodes[j].Parent.Name.EndsWith(":" + OldAlbum.mbid))
                            {
                                foreach (TreeNode delNode in treeViewInfo.Nodes.Find(oldNodes[j].Parent.Name, true))
                                {
                                    delNode.Remove();
                                }
                            }
                            else
                            {
                                // A track that has siblings is removed alone, and so is one whose
                                // parent is the album it returns to.
                                oldNodes[j].Remove();
                            }
                        }
                        // Holds the last node created below, which is selected once the track has
                        // been placed everywhere.
                        TreeNode newNodeTrack = null;
                        // Add new node
                        for (int i = 0; i < trackDone.artist.Length; i++)
                        {
                            TreeNode[] NodeArtist = treeViewInfo.Nodes.Find("Artist:" + trackDone.artist[i].mbid, true);
                            if (NodeArtist.Length > 0)
                            {
                                for (int j = 0; j < NodeArtist.Length; j++)
                                {
                                    newNodeTrack = new TreeNode(trackDone.Title);
                                    newNodeTrack.Tag = "3:" + trackDone.Title;
                                    newNodeTrack.Name = "Track:" + trackDone.mbid;
                                    newNodeTrack.ImageIndex = 5;
                                    newNodeTrack.SelectedImageIndex = 5;
                                    // A separate TreeNode is created for each artist node, since
                                    // one node instance can sit in only one place in the tree.
                                    NodeArtist[j].Nodes.Add(newNodeTrack);
                                }
                            }
                            else
                            {
                                TreeNode newNodeArtist = new TreeNode(trackDone.artist[i].Name);
                                
                                
                                newNodeArtist.Name = "Artist:" + trackDone.artist[i].mbid;
                                if (trackDone.artist[i].image != null)
                                {
                                    newNodeArtist.ImageIndex = 1;
                                    newNodeArtist.SelectedImageIndex = 1;
                                }
                                else
                                {
                                    newNodeArtist.ImageIndex = 6;
                                    newNodeArtist.SelectedImageIndex = 6;
                                }
                                // rootArtist[0] is used without a length check, so a node named
                                // "Artists" must exist before a new artist can be added.
                                TreeNode[] rootArtist = treeViewInfo.Nodes.Find("Artists", true);
                                rootArtist[0].Nodes.Add(newNodeArtist);

                                // The new artist node gets an album or compilation child for the
                                // track's album, with that album's name, tag and icons.
                                newNodeTrack = new TreeNode(OldAlbum.Title);


                                if (OldAlbum.Compilation)
                                {
                                    newNodeTrack.Name = "Compilation:" + OldAlbum.mbid;
                                    newNodeTrack.Tag = "2:" + OldAlbum.Title;
                                    if (OldAlbum.image != null)
                                    {
                                        newNodeTrack.ImageIndex = 3;
                                        newNodeTrack.SelectedImageIndex = 3;
                                    }
                                    else
                                    {
                                        newNodeTrack.ImageIndex = 8;
                                        newNodeTrack.SelectedImageIndex = 8;
                                    }
                                }
                                else
                                {
                                    newNodeTrack.Name = "Album:" + OldAlbum.mbid;
                                    newNodeTrack.Tag = "1:" + OldAlbum.Title;
                                    if (OldAlbum.image != null)
                                    {
                                        newNodeTrack.ImageIndex = 2;
                                        newNodeTrack.SelectedImageIndex = 2;
                                    }
                                    else
                                    {
                                        newNodeTrack.ImageIndex = 7;
                                        newNodeTrack.SelectedImageIndex = 7;
                                    }
                                }
                                newNodeArtist.Nodes.Add(newNodeTrack);

                                newNodeTrack = new TreeNode(trackDone.Title);
                                newNodeTrack.Tag = "3:" + trackDone.Title;
                                newNodeTrack.Name = "Track:" + trackDone.mbid;
                                newNodeTrack.ImageIndex = 5;
                                newNodeTrack.SelectedImageIndex = 5;
                                // The track node is added to the new artist node itself, next to
                                // the album node, not inside it.
                                newNodeArtist.Nodes.Add(newNodeTrack);
                            }
                        }
                        // Every node of the track's album outside an artist gets a new track node.
                        // Album nodes whose parent Name contains "Artist:" are skipped, because
                        // the artist loop above already placed the track there.
                        TreeNode[] all = treeViewInfo.Nodes.Find("Album:" + OldAlbum.mbid, true);
                        for( int i = 0; i < all.Length; i++)
                        {
                            if (all[i].Parent.Name.IndexOf("Artist:", 0) == -1)
                            {
                                newNodeTrack = new TreeNode(trackDone.Title);
                                newNodeTrack.Tag = "3:" + trackDone.Title;
                                newNodeTrack.Name = "Track:" + trackDone.mbid;
                                newNodeTrack.ImageIndex = 5;
                                newNodeTrack.SelectedImageIndex = 5;
                                all[i].Nodes.Add(newNodeTrack);
                            }
                        }

                        // The same placement is repeated for the album's compilation nodes, so a
                        // compilation record also gets the track back under its non-artist nodes.
                        all = treeViewInfo.Nodes.Find("Compilation:" + OldAlbum.mbid, true);
                        for (int i = 0; i < all.Length; i++)
                        {
                            if (all[i].Parent.Name.IndexOf("Artist:", 0) == -1)
                            {
                                newNodeTrack = new TreeNode(trackDone.Title);
                                newNodeTrack.Tag = "3:" + trackDone.Title;
                                newNodeTrack.Name = "Track:" + trackDone.mbid;
                                newNodeTrack.ImageIndex = 5;
                                newNodeTrack.SelectedImageIndex = 5;
                                all[i].Nodes.Add(newNodeTrack);
                            }
                        }



                        // Selection de tous les Nodes du fichier
                        oldNodes = treeViewInfo.Nodes.Find("Track:" + trackDone.mbid, true);
                        // Selecting the last created track node runs treeViewInfo_AfterSelect,
                        // which calls TreeViewSelect for the new selection.
                        treeViewInfo.SelectedNode = newNodeTrack;
                        // Selection des arstistes des morceaux
                        for (int k = 0; k < track.artist.Length; k++)
                        {
                            TreeNode[] NodeArtist = treeViewInfo.Nodes.Find("Artist:" + track.artist[k].mbid, true);
                            if (NodeArtist.Length > 0)
                            {
                                // Recherche des Tracks de l'artiste
                                Info.Track[] tracks = BaseDeDonnees.GetTracksUnArtist(track.artist[k].Name, track.artist[k].mbid, null);
                                // Any exception while removing the artist's nodes is swallowed,
                                // and the loop goes on to the next artist.
                                try
                                {
                                    // Si il n,y a plus de Tracks
                                    if (tracks == null)
                                    {
                                        // Suppression de tous les Nodes de l'Artiste
                                        for (int j = 0; j < NodeArtist.Length; j++)
                                        {
                                            NodeArtist[j].Remove();
                                        }
                                    }
                                }
                                catch { }
                            }
                        }

                        // The genre tree is reloaded when the returned track's regenere field is
                        // 1.
                        if( trackDone.regenere == 1 )
                        {
                            RechargeTreeGenres();
                        }
                    }
                    // The song dialog is disposed after its TheTrack value has been used, whether
                    // or not anything changed.
                    frmTrackS.Dispose();
                }
            }
        }

        /// <summary>
        /// Sorts the whole information tree under a wait cursor and keeps the user's selection. The
        /// album and compilation edits call it after saving.
        /// </summary>
        private void SortTreeview()
        {
            this.UseWaitCursor = true;
            // Both the form's UseWaitCursor and its own Cursor are set, so the wait cursor shows
            // over the form while the UI thread is busy sorting.
            this.Cursor = Cursors.WaitCursor;
            this.Refresh();
            // Refresh and DoEvents let the wait cursor be painted before Sort blocks the UI
            // thread.
            Application.DoEvents();

            // The selected node is saved first and assigned again after Sort, so the user keeps
            // the same node after the tree is reordered.
            TreeNode saveSelectedNode = treeViewInfo.SelectedNode;
            treeViewInfo.Sort();
            treeViewInfo.SelectedNode = saveSelectedNode;

            this.UseWaitCursor = false;
            this.Cursor = Cursors.Default;
            // The normal cursor is painted again once sorting is finished.
            this.Refresh();
            Application.DoEvents();
        }

        /// <summary>
        /// Also runs when code assigns SelectedNode.
        /// </summary>
        private void treeViewInfo_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Every selection change reloads through TreeViewSelect, including changes made by
            // code. The edit handler also calls TreeViewSelect directly after deleting a cached
            // wallpaper.
            TreeViewSelect();
            AnimationDonation(4);
        }


    }
}
