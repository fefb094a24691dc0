using System;
using System.IO;
using System.Net;
using System.Xml;

namespace MyDuneMusic
{
    // Fonds d'écran (backdrops) d'artistes trouvés sur htbackdrops
    static class htbackdrops
    {
        private const string UrlApi = "http://htbackdrops.org/api/YOUR_HTBACKDROPS_API_KEY/";

        /// <summary>
        /// References "htbackdrops:<id>.jpg" of the artist's backdrops, or null when none is found
        /// or the service does not answer.
        /// </summary>
        public static string[] getWallpaper(string NameArtist)
        {
            try
            {
                XmlDocument xDoc = new XmlDocument();
                using (WebClient wc = new WebClient())
                {
                    wc.Proxy = WebRequest.DefaultWebProxy;
                    wc.Encoding = System.Text.Encoding.UTF8;
                    xDoc.LoadXml(wc.DownloadString(UrlApi + "searchXML?keywords=" + Uri.EscapeDataString(NameArtist) + "&default_operator=and&fields=title&aid=1"));
                }
                string[] wallpapers = null;
                foreach (XmlNode nd in xDoc.SelectNodes("//images/image/id"))
                {
                    Array.Resize(ref wallpapers, wallpapers == null ? 1 : wallpapers.Length + 1);
                    wallpapers[wallpapers.Length - 1] = "htbackdrops:" + nd.InnerText + ".jpg";
                }
                return wallpapers;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Local path of a wallpaper: an "htbackdrops:" reference is downloaded once into
        /// Init.FolderCacheWallPapper, a local path is given back when the file exists. Null
        /// otherwise.
        /// </summary>
        public static string LoadWallPaper(string Wallpaper, string Name)
        {
            if (Wallpaper == null) return null;
            if (Wallpaper.IndexOf("htbackdrops:") != 0)
            {
                return Fichiers.Exists2(Wallpaper) ? Wallpaper : null;
            }
            string key = Wallpaper.Substring("htbackdrops:".Length);
            string path = Init.FolderCacheWallPapper + "\\" + Tools.ValideFileName(key);
            if (Fichiers.Exists2(path)) return path;
            try
            {
                using (WebClient wc = new WebClient())
                {
                    wc.Proxy = WebRequest.DefaultWebProxy;
                    wc.DownloadFile(UrlApi + "download/" + Path.GetFileNameWithoutExtension(key) + "/fullsize", path);
                }
                return path;
            }
            catch
            {
                File.Delete(path);
                return null;
            }
        }
    }
}
