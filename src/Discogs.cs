/*
 * Searches the Discogs database API for artist or release images. Both public methods build an
 * escaped query and pass it to Search. Search downloads the JSON, reads it as XML, and collects
 * the cover_image URLs. No state is kept between calls.
 */
using System;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Xml;

namespace MyDuneMusic
{
    // Images d'artistes et de pochettes trouvées sur Discogs
    static class Discogs
    {
        public static string[] GetImageArtist(string NameArtist)
        {
            // Escaping keeps spaces or ampersands in the name from breaking the query; "A & B"
            // becomes "A%20%26%20B".
            return Search("type=artist&q=" + Uri.EscapeDataString(NameArtist));
        }

        public static string[] GetImageAlbum(string NameArtist, string TitleAlbum)
        {
            return Search("type=release&artist=" + Uri.EscapeDataString(NameArtist) + "&release_title=" + Uri.EscapeDataString(TitleAlbum));
        }

        /// <summary>
        /// The cover_image URL of each result, or null when the search finds none or fails.
        /// </summary>
        private static string[] Search(string Query)
        {
            try
            {
                byte[] json;
                using (WebClient wc = new WebClient())
                {
                    wc.Proxy = WebRequest.DefaultWebProxy;
                    wc.Headers.Add("User-Agent", "MyDuneMusic");
                    json = wc.DownloadData("http://api.discogs.com/database/search?" + Query);
                }
                // Le JSON est lu comme un document XML (root/results/item/cover_image)
                XmlDocument xDoc = new XmlDocument();
                xDoc.Load(JsonReaderWriterFactory.CreateJsonReader(json, XmlDictionaryReaderQuotas.Max));
                string[] images = null;
                foreach (XmlNode nd in xDoc.SelectNodes("/root/results/item/cover_image"))
                {
                    if (nd.InnerText.IndexOf("http://") == 0)
                    {
                        Array.Resize(ref images, images == null ? 1 : images.Length + 1);
                        images[images.Length - 1] = nd.InnerText;
                    }
                }
                return images;
            }
            catch
            {
                // Network, HTTP and parse failures all end here and look the same as finding
                // nothing.
                return null;
            }
        }
    }
}
