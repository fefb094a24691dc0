/*
 * Fetches artist and album images from local files or over HTTP and keeps them as JPEG files in
 * cache folders. The object-based DownloadImage picks image URLs or a fallback file from an artist
 * or album, then calls the array-based DownloadImage, which tries each path in turn. HTTP
 * transfers write to one shared temporary file in Init.FolderCache and are awaited by polling the
 * static DownLoadEnCours flag, which the completion handler clears, so transfers must run one at a
 * time.
 */
using System;
using System.Net;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace MyDuneMusic
{
    public class Download
    {
        /// <summary>
        /// Set true before each transfer and cleared by client_DownloadFileCompleted or by a
        /// timeout; the wait loops spin until it is false. Being static, it is shared by both
        /// download methods.
        /// </summary>
        private static bool DownLoadEnCours;
        /// <summary>
        /// Tries the paths in order and returns the first image that loads; a failed path moves on
        /// to the next, and a null array or all paths failing yields null.
        /// </summary>
        public static Image DownloadImage(string[] paths, string Name)
        {
            bool IsOk = true;
            Image imgDownload = null;

            if (paths != null)
            {
                foreach (string path in paths)
                {
                    if (path.IndexOf("http://") == 0)
                    {
                        // HTTP protocol
                        try
                        {
                            WebClient client = new WebClient();
                            IWebProxy prox = client.Proxy;
                            if (prox != null)
                            {
                                prox.Credentials = CredentialCache.DefaultCredentials;
                            }
                            // Credentials go on the client's original proxy, then the client is
                            // switched to the system default proxy.
                            client.Proxy = WebRequest.DefaultWebProxy;
                            client.DownloadFileCompleted += new AsyncCompletedEventHandler(client_DownloadFileCompleted);

                            Application.DoEvents();
                            try
                            {
                                DownLoadEnCours = true;
                                // Every transfer writes to the same dummy.jpg, which is why it is
                                // deleted after each one.
                                client.DownloadFileAsync(new Uri(path), Init.FolderCache + "\\dummy.jpg");
                                DateTime date = DateTime.Now;

                                // Processes window messages while waiting so the completion event
                                // can arrive and the form keeps repainting; after 60000 ms (60
                                // seconds) the wait ends and the partial file is removed.
                                do
                                {
                                    TimeSpan span = DateTime.Now - date;
                                    if (span.TotalMilliseconds > 60000)
                                    {
                                        DownLoadEnCours = false;
                                        IsOk = false;
                                        try
                                        {
                                            // When this deletion succeeds, the Bitmap load below
                                            // fails, sending a timed-out transfer to the outer
                                            // catch and on to the next path.
                                            if (File.Exists(Init.FolderCache + "\\dummy.jpg"))
                                            {
                                                File.Delete(Init.FolderCache + "\\dummy.jpg");
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }
                                    Application.DoEvents();
                                } while (DownLoadEnCours);
                            }
                            catch
                            {
                            }
                            // Stops a transfer still running after a timeout; its completion
                            // must not end the next transfer's wait.
                            client.DownloadFileCompleted -= client_DownloadFileCompleted;
                            client.CancelAsync();
                            client.Dispose();
                            // A Bitmap built from a file keeps it locked, so it is copied into a
                            // second Bitmap and the first disposed before dummy.jpg can be
                            // deleted.
                            Image imgDownload2 = new Bitmap(Fichiers.CheminLocal(Init.FolderCache + "\\dummy.jpg"));
                            imgDownload = new Bitmap(imgDownload2);
                            imgDownload2.Dispose();
                            File.Delete(Init.FolderCache + "\\dummy.jpg");
                            // Reached only if loading and deleting succeeded; any exception above
                            // sets IsOk to false in the catch instead.
                            IsOk = true;
                        }
                        catch
                        {
                            IsOk = false;
                        }
                        if (!IsOk)
                        {
                            continue;
                        }
                        break;
                    }
                    else // Local file
                    {
                        try
                        {
                            imgDownload = Bitmap.FromFile(Fichiers.CheminLocal(path));
                        }
                        catch
                        {
                            continue;
                        }

                        // A local file is loaded directly, so the returned Image keeps that file
                        // open until disposed.
                        return imgDownload;
                    }
                }
            }

            // If the loop ends with every local path failed, IsOk can still be true while
            // imgDownload is null, which gives the same null result.
            if (!IsOk)
            {
                return null;
            }

            return imgDownload;

        }

        public static Image[] DownloadImagesFromWeb(string[] WebPaths)
        {
            Image[] imgDownload = new Image[0];
            Image imgDownload2 = null;
            bool IsOk = true;

            if (WebPaths != null)
            {
                foreach (string path in WebPaths)
                {
                    if (path.IndexOf("http://") == 0)
                    {
                    
                        // HTTP protocol
                        try
                        {
                            IsOk = true;
                            
                            WebClient client = new WebClient();
                            IWebProxy prox = client.Proxy;
                            if (prox != null)
                            {
                                prox.Credentials = CredentialCache.DefaultCredentials;
                            }
                            client.Proxy = WebRequest.DefaultWebProxy;
                            client.DownloadFileCompleted += new AsyncCompletedEventHandler(client_DownloadFileCompleted);

                            Application.DoEvents();
                            try
                            {
                                DownLoadEnCours = true;
                                client.DownloadFileAsync(new Uri(path), Init.FolderCache + "\\dummy.jpg");
                                DateTime date = DateTime.Now;

                                do
                                {
                                    TimeSpan span = DateTime.Now - date;
                                    if (span.TotalMilliseconds > 20000)
                                    {
                                        DownLoadEnCours = false;
                                        IsOk = false;
                                        try
                                        {
                                            if (Fichiers.Exists2(Init.FolderCache + "\\dummy.jpg"))
                                            {
                                                File.Delete(Init.FolderCache + "\\dummy.jpg");
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }
                                    Application.DoEvents();
                                } while (DownLoadEnCours);
                            }
                            catch
                            {
                                IsOk = false;
                            }
                            client.DownloadFileCompleted -= client_DownloadFileCompleted;
                            client.CancelAsync();
                            client.Dispose();
                            Image imgDownload3 = new Bitmap(Fichiers.CheminLocal(Init.FolderCache + "\\dummy.jpg"));
                            imgDownload2 = new Bitmap(imgDownload3);
                            imgDownload3.Dispose();
                            File.Delete(Init.FolderCache + "\\dummy.jpg");
                            IsOk = true;                        
                        }
                        catch
                        {
                            IsOk = false;
                        }
                        if (IsOk)
                        {
                            // Grows by one per success: after three loaded images the length is 3,
                            // and failed URLs leave no gap.
                            Array.Resize(ref imgDownload, imgDownload.Length + 1);
                            imgDownload[imgDownload.Length - 1] = imgDownload2;
                        }
                    }


                }
            }

            if (imgDownload.Length == 0)
            {
                imgDownload = null;
            }
            return imgDownload;
        }

        /// <summary>
        /// Raised when a transfer ends for any reason, including errors or cancellation; it only
        /// releases the wait loop, so a failed transfer shows up later when the file cannot be
        /// loaded.
        /// </summary>
        private static void client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            DownLoadEnCours = false;
        }

        /// <summary>
        /// Returns an image file path for an Info.Artist or Info.Album. With image URLs, the cached
        /// file named after the mbid is returned if present, otherwise the image is downloaded and
        /// saved there, or null on failure. Without URLs, the cached file or a template icon is
        /// returned. Any other type gives null.
        /// </summary>
        public static string DownloadImage(Object Info, string Name)
        {
            string[] paths = null;
            string cachePath = null;
            string Nom = null;
            string localFile = null;
            if (Info.GetType() == typeof(Info.Artist))
            {
                Info.Artist ArtistInfo = new Info.Artist();
                ArtistInfo = (Info.Artist)Info;
                if (ArtistInfo.image != null)
                {
                    cachePath = Init.FolderCacheArtist;
                    paths = ArtistInfo.image;
                    Nom = ArtistInfo.mbid;
                }
                else
                {
                    // With no URLs, a previously cached image still wins over the template icon.
                    if (Fichiers.Exists2(Init.FolderCacheArtist + "\\" + ArtistInfo.mbid + ".jpg"))
                    {
                        localFile = Init.FolderCacheArtist + "\\" + ArtistInfo.mbid + ".jpg";
                    }
                    else
                    {
                        localFile = Templates.TemplateEnCours.Path + "\\" + Templates.Menu_Artist.Icon;
                    }
                }
            }
            if (Info.GetType() == typeof(Info.Album))
            {
                Info.Album AlbumInfo = new Info.Album();
                AlbumInfo = (Info.Album)Info;
                if (AlbumInfo.image != null)
                {
                    cachePath = Init.FolderCacheAlbum;
                    paths = AlbumInfo.image;
                    Nom = AlbumInfo.mbid;
                }
                else
                {
                    if (Fichiers.Exists2(Init.FolderCacheAlbum + "\\" + AlbumInfo.mbid + ".jpg"))
                    {
                        localFile = Init.FolderCacheAlbum + "\\" + AlbumInfo.mbid + ".jpg";
                    }
                    else if (AlbumInfo.Compilation)
                    {
                        // Compilations get their own template icon instead of the album one.
                        localFile = Templates.TemplateEnCours.Path + "\\" + Templates.Menu_Compilation.Icon;
                    }
                    else
                    {
                        localFile = Templates.TemplateEnCours.Path + "\\" + Templates.Menu_Album.Icon;
                    }
                }

            }
            // For an artist with mbid M and URLs, the path is FolderCacheArtist\M.jpg: returned at
            // once if it exists, otherwise filled by the download below.
            if (paths != null) // alors on cherche dans le cache !
            {
                if (Fichiers.Exists2(cachePath + "\\" + Nom + ".jpg"))
                {
                    return (cachePath + "\\" + Nom + ".jpg");
                }

                else // sinon on continue...
                {
                    Image imgDownload = DownloadImage(paths, Name);

                    if (imgDownload != null)
                    {
                        try
                        {
                            // Re-encodes the downloaded image as JPEG under the mbid name, so the
                            // next call finds it and skips the network.
                            imgDownload.Save(Fichiers.CheminLocal(cachePath + "\\" + Nom + ".jpg"), ImageFormat.Jpeg);
                            return (cachePath + "\\" + Nom + ".jpg");
                        }
                        catch
                        {
                            // Removes a partly written file so a later call does not treat it as a
                            // cache hit.
                            File.Delete(cachePath + "\\" + Nom + ".jpg");
                            return null;
                        }
                        finally
                        {
                            // The in-memory image is released in every case; callers get only the
                            // path.
                            imgDownload.Dispose();
                        }
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            else
            {
                return localFile;
            }
        }
    }
}
