/*
 * Fetches artist, track and album data from the Last.fm web service as XML and copies it into
 * Info.Artist, Info.Track and Info.Album structures. Each public lookup builds a request URL from
 * names or from an mbid, and the download-and-parse code checks that the lfm root reports status
 * "ok" before reading fields with XPath; FiltreCommentaire turns biography and summary text into
 * plain text. Album parsing gives tracks with an empty mbid a generated "MyDuneMusic-" id, which
 * the mbid lookups recognise and do not send. A timeout reaches the caller as
 * ArgumentNullException, while any other failure yields a partly or wholly unfilled structure.
 */
using System;
using System.Linq;
using System.Text;
using System.Net;
using System.Xml;
using System.Threading;

namespace MyDuneMusic
{
    class LastFm
    {
        /// <summary>
        /// Decodes five XML entities, removes link markup but keeps the link text, drops everything
        /// from the last blank line onward, and trims. Commentaire must not be null, because Length
        /// is read outside the try; an empty string comes back unchanged.
        /// </summary>
        public static String FiltreCommentaire(String Commentaire)
        {
            if (Commentaire.Length > 0)
            {
                try
                {
                    // &amp; is decoded first, so "&amp;lt;" ends up as "<" after the later &lt;
                    // replacement.
                    Commentaire = Commentaire.Replace("&amp;", "&").Replace("&lt;", "<").Replace("&gt;", ">").Replace("&quot;", "\"").Replace("&apos;", "'");
                    String[] morceau = Commentaire.Split(new String[] { "<a href", "</a>" }, StringSplitOptions.None);
                    if (morceau.Length > 0)
                    {
                        Commentaire = "";
                        for (int i = 0; i < morceau.Length; i++)
                        {
                            if (morceau[i].IndexOf("=\"http://", 0) > -1)
                            {
                                Commentaire += morceau[i].Substring(morceau[i].IndexOf(">", 0) + 1);
                            }
                            else
                            {
                                Commentaire += morceau[i];
                            }
                        }
                    }
                    // Cuts from the last "\n\n" to the end, so "Bio text.\n\nFooter" keeps only
                    // "Bio text."; text whose only blank line is at its start is cut to an empty
                    // string.
                    if (Commentaire.LastIndexOf("\n\n") > -1)
                    {
                        Commentaire = Commentaire.Substring(0, Commentaire.LastIndexOf("\n\n"));
                    }
                    Commentaire = Commentaire.Trim();
                }
                catch { } // En cas d'erreur, afficher le texte sans filtre
            }
            return Commentaire;
        }

        /// <summary>
        /// Get artist info from Last.fm by name 
        /// </summary>
        /// <param name="NameArtist">text to search for</param>
        /// <param name="mbid">optional</param>
        /// <returns>Artist : structure of info</returns>
        public static Info.Artist getInfoArtist(string NameArtist, string mbid = "")
        {
            // This struct is returned even when the request or the parsing fails, so callers never
            // get null.
            Info.Artist artist = new Info.Artist();
            String LastFmUrl = "";
            try
            {
                XmlNode nd;
                XmlDocument xDoc = new XmlDocument();
                // A real mbid is sent as it is. An mbid containing "MyDuneMusic" is one generated
                // in getInfoAlbumUrl, so the lookup uses the name instead, and with no name the
                // empty artist returns at once, skipping the null conversion at the end. An empty
                // mbid also searches by name.
                if (mbid != "")
                {
                    if (mbid.IndexOf("MyDuneMusic") < 0)
                    {
                        LastFmUrl = "http://ws.audioscrobbler.com/2.0/?method=artist.getinfo&mbid=" + mbid + "&api_key=YOUR_LASTFM_API_KEY";
                    }
                    else
                    {
                        // On ne peut pas appeler lastFm sans le nom de l'artist
                        if (NameArtist == "")
                        {
                            return artist;
                        }
                    LastFmUrl = "http://ws.audioscrobbler.com/2.0/?method=artist.getinfo&artist=" + WebUtility.UrlEncode(NameArtist) + "&api_key=YOUR_LASTFM_API_KEY";
                    }

                }
                else
                {
                    LastFmUrl = "http://ws.audioscrobbler.com/2.0/?method=artist.getinfo&artist=" + WebUtility.UrlEncode(NameArtist) + "&api_key=YOUR_LASTFM_API_KEY";
                }

                string xml;
                using (WebClient wc = new WebClient())
                {
                    // Sets default credentials on the client's current proxy, if it has one, then
                    // assigns WebRequest.DefaultWebProxy; with UTF-8 as the encoding,
                    // DownloadString decodes accented names correctly. The track and album code
                    // repeats these steps.
                    var proxy = wc.Proxy;
                    if (proxy != null)
                    {
                        proxy.Credentials = CredentialCache.DefaultCredentials;
                    }
                    wc.Proxy = WebRequest.DefaultWebProxy;
                    wc.Encoding = System.Text.Encoding.UTF8;
                    xml = wc.DownloadString(LastFmUrl);
                }

                xDoc.LoadXml(xml);

                // A response without an lfm root or a status attribute throws
                // NullReferenceException here, and the bare catch swallows it; a status other than
                // "ok" leaves the artist unfilled.
                nd = xDoc.SelectSingleNode("//lfm");
                XmlAttribute status = nd.Attributes["status"];
                if (status.Value == "ok")
                {
                    nd = xDoc.SelectSingleNode("//lfm/artist/name");
                    if (nd != null)
                        artist.Name = nd.InnerText.Replace("’", "'");
                    nd = xDoc.SelectSingleNode("//lfm/artist/mbid");
                    if (nd != null)
                        artist.mbid = nd.InnerText;

                    int depart = 0;
                    XmlNodeList theImages = xDoc.SelectNodes("//lfm/artist/image");
                    if (theImages != null)
                    {
                        // Walks the image nodes from last to first and skips empty ones, so
                        // image[0] is the last image listed; texts A, empty, C in document order
                        // give [C, A].
                        for (int x = theImages.Count - 1; x > -1; x--)
                        {
                            if (theImages[x].InnerText != "")
                            {
                                Array.Resize(ref artist.image, depart + 1);
                                artist.image[depart] = theImages[x].InnerText;
                                depart++;
                            }
                        }
                    }

                    int i = 0;
                    XmlNodeList theTags = xDoc.SelectNodes("//lfm/artist/tags/tag");
                    if (theTags != null)
                    {
                        foreach (XmlNode theTagNode in theTags)
                        {
                            // Keeps only the name child of each tag element, in document order.
                            foreach (XmlNode item in theTagNode.ChildNodes)
                            {
                                if (item.Name == "name")
                                {
                                    Array.Resize(ref artist.tag, i + 1);
                                    artist.tag[i] = item.InnerText.Replace("’", "'"); i++;
                                }
                            }
                        }
                    }

                    nd = xDoc.SelectSingleNode("//lfm/artist/bio/summary");
                    if (nd != null)
                    {
                        artist.bio = nd.InnerText;
                        artist.bio = FiltreCommentaire(artist.bio);
                    }
                }
            }
            catch (WebException x)
            {
                // Only a timeout escapes, rethrown as ArgumentNullException with a fixed message,
                // so callers must catch that type to detect it; any other WebException falls
                // through, and the partly filled artist is returned.
                if (x.Status == WebExceptionStatus.Timeout)
                {
                    throw new ArgumentNullException("No anwser from Last FM", "No anwser from Last FM");
                }
            }
            catch { }

            // After a normal return, mbid and bio never hold an empty string: either they carry
            // text or they are null, or they keep the value Info.Artist gave them.
            if (artist.mbid == "")
            {
                artist.mbid = null;
            }
            if (artist.bio == "")
            {
                artist.bio = null;
            }
            return artist;

        }


        /// <summary>
        /// This method allows to search for track informations with its name and its artist name
        /// </summary>
        public static Info.Track getInfoTrack(String track, String artist)
        {
            // Artist and title are URL-encoded so that spaces and & inside them do not break the
            // query string.
            String LastFmUrl = "http://ws.audioscrobbler.com/2.0/?method=track.getInfo&api_key=YOUR_LASTFM_API_KEY&artist=" + WebUtility.UrlEncode(artist) + "&track=" + WebUtility.UrlEncode(track);
            return getInfoTrackUrl(LastFmUrl);
        }

        /// <summary>
        /// This method allows to search for track informations with its mbid
        /// </summary>
        public static Info.Track getInfoTrack(String mbid)
        {
            // The mbid is appended without encoding. Ids containing "MyDuneMusic" were generated
            // in getInfoAlbumUrl, so they return an empty Track without any request; mbid must not
            // be null, because IndexOf is called on it.
            String LastFmUrl = "http://ws.audioscrobbler.com/2.0/?method=track.getInfo&api_key=YOUR_LASTFM_API_KEY&mbid=" + mbid;
            if (mbid.IndexOf("MyDuneMusic") < 0)
            {
                return getInfoTrackUrl(LastFmUrl);
            }
            return new Info.Track();
        }

        /// <summary>
        /// Uses the same download and status check as getInfoArtist, then fills the title, mbid,
        /// id, album data, one artist and the top tags from the track element.
        /// </summary>
        private static Info.Track getInfoTrackUrl(String LastFmUrl){
            Info.Track track = new Info.Track();
            try
            {
                XmlNode nd;
                XmlDocument xDoc = new XmlDocument();

                String xml;
                using (WebClient wc = new WebClient())
                {
                    var proxy = wc.Proxy;
                    if (proxy != null)
                    {
                        proxy.Credentials = CredentialCache.DefaultCredentials;
                    }
                    wc.Proxy = WebRequest.DefaultWebProxy;
                    wc.Encoding = System.Text.Encoding.UTF8;
                    xml = wc.DownloadString(LastFmUrl);
                }

                xDoc.LoadXml(xml);

                nd = xDoc.SelectSingleNode("//lfm");
                XmlAttribute status = nd.Attributes["status"];
                if (status.Value == "ok")
                {
                    int i;
                    nd = xDoc.SelectSingleNode("//lfm/track/name");
                    if (nd != null)
                        track.Title = nd.InnerText.Replace("’", "'");
                    nd = xDoc.SelectSingleNode("//lfm/track/mbid");
                    if (nd != null)
                        track.mbid = nd.InnerText;
                    if (track.mbid == "")
                    {
                        track.mbid = null;
                    }
                    nd = xDoc.SelectSingleNode("//lfm/track/id");
                    if (nd != null)
                        track.id = nd.InnerText;
                    nd = xDoc.SelectSingleNode("//lfm/track/album");
                    if (nd != null)
                    {
                        // The album's position attribute becomes Track_Position; int.Parse throws
                        // on a value that is not a number, and the bare catch then ends the
                        // parsing with the remaining fields unset.
                        XmlAttribute tp = nd.Attributes["position"];
                        if (tp != null)
                            track.Track_Position = int.Parse(tp.Value);
                    }
                    nd = xDoc.SelectSingleNode("//lfm/track/album/title");
                    if (nd != null)
                        track.album.Title = nd.InnerText.Replace("’", "'");
                    nd = xDoc.SelectSingleNode("//lfm/track/album/mbid");
                    if (nd != null)
                        track.album.mbid = nd.InnerText;
                    if (track.album.mbid == "")
                    {
                        track.album.mbid = null;
                    }
                    nd = xDoc.SelectSingleNode("//lfm/track/album/id");
                    if (nd != null)
                        track.album.id = nd.InnerText;

                    i = 0;
                    XmlNodeList theImages = xDoc.SelectNodes("//lfm/track/album/image");
                    if (theImages != null)
                    {
                        // Same reversed order and skipping of empty entries as for the artist
                        // images, here filling track.album.image.
                        for (int x = theImages.Count - 1; x > -1; x--)
                        {
                            if (theImages[x].InnerText != "")
                            {
                                Array.Resize(ref track.album.image, i + 1);
                                track.album.image[i] = theImages[x].InnerText;
                                i++;
                            }
                        }
                    }

                    XmlNodeList theArtists = xDoc.SelectNodes("//lfm/track/artist");
                    if (theArtists != null)
                    {
                        // The artist array is set to exactly one entry, filled from the first
                        // artist name and mbid nodes found, even when several artist elements
                        // exist.
                        Array.Resize(ref track.artist, 1);
                        nd = xDoc.SelectSingleNode("//lfm/track/artist/name");
                        if (nd != null)
                            track.artist[0].Name = nd.InnerText.Replace("’", "'");
                        nd = xDoc.SelectSingleNode("//lfm/track/artist/mbid");
                        if (nd != null)
                            track.artist[0].mbid = nd.InnerText;
                    }

                    // The counter i is reused from the image loop, so it is reset to write tags
                    // from index 0.
                    i = 0;
                    XmlNodeList theTags = xDoc.SelectNodes("//lfm/track/toptags/tag");
                    if (theTags != null)
                    {
                        foreach (XmlNode theTagNode in theTags)
                        {
                            foreach (XmlNode item in theTagNode.ChildNodes)
                            {
                                if (item.Name == "name")
                                {
                                    Array.Resize(ref track.tag, i + 1);
                                    track.tag[i] = item.InnerText; i++;
                                }
                            }
                        }
                    }
                }
            }
            catch (WebException x)
            {
                if (x.Status == WebExceptionStatus.Timeout)
                {
                    throw new ArgumentNullException("No anwser from Last FM", "No anwser from Last FM");
                }
            }
            catch { }

            return track;
        }

        /// <summary>
        /// This method allows to search for album informations (+ all tracks informations) 
        /// </summary>
        /// <param name="mbid">ablum mbid to search for</param>
        public static Info.Album getInfoAlbum(String mbid)
        {
            Info.Album albumstruct = new Info.Album();
            String LastFmUrl = "http://ws.audioscrobbler.com/2.0/?method=album.getinfo&api_key=YOUR_LASTFM_API_KEY&mbid=" + mbid;
            // The same guard against generated ids as getInfoTrack(mbid): an empty Album is
            // returned without a request.
            if (mbid.IndexOf("MyDuneMusic") < 0)
            {
                return getInfoAlbumUrl(LastFmUrl);
            }
            return albumstruct;
        }

        /// <summary>
        /// This method allows to search for album informations (+ all tracks informations) with its name and its artist name
        /// </summary>
        public static Info.Album getInfoAlbum(String artist, String album)
        {
            String LastFmUrl = "http://ws.audioscrobbler.com/2.0/?method=album.getinfo&api_key=YOUR_LASTFM_API_KEY&artist=" + WebUtility.UrlEncode(artist) + "&album=" + WebUtility.UrlEncode(album);
            return getInfoAlbumUrl(LastFmUrl);
        }

        /// <summary>
        /// Fills the album title, artist, compilation flag, ids, release date, images, tags and
        /// cleaned summary, and the full track list with each track's position, mbid, title and
        /// artists.
        /// </summary>
        private static Info.Album getInfoAlbumUrl(String urlLastFm)
        {
            Info.Album albumstruct = new Info.Album();
            try
            {
                XmlNode nd;
                XmlDocument xDoc = new XmlDocument();

                String xml;
                using (WebClient wc = new WebClient())
                {
                    var proxy = wc.Proxy;
                    if (proxy != null)
                    {
                        proxy.Credentials = CredentialCache.DefaultCredentials;
                    }
                    wc.Proxy = WebRequest.DefaultWebProxy;
                    wc.Encoding = System.Text.Encoding.UTF8;
                    xml = wc.DownloadString(urlLastFm);
                }

                xDoc.LoadXml(xml);

                nd = xDoc.SelectSingleNode("//lfm");
                XmlAttribute status = nd.Attributes["status"];
                if (status.Value == "ok")
                {
                    int i;

                    nd = xDoc.SelectSingleNode("//lfm/album/name");
                    if (nd != null)
                        albumstruct.Title = nd.InnerText.Replace("’", "'");
                    nd = xDoc.SelectSingleNode("//lfm/album/artist");
                    if (nd != null)
                        albumstruct.artist.Name = nd.InnerText.Replace("’", "'");
                    // The album is marked as a compilation only when the artist text is exactly
                    // "Various Artists"; otherwise Compilation keeps its initial value.
                    if (albumstruct.artist.Name == "Various Artists")
                    {
                        albumstruct.Compilation = true;
                    }
                    nd = xDoc.SelectSingleNode("//lfm/album/mbid");
                    // An empty mbid is skipped, so albumstruct.mbid keeps its initial value
                    // instead of becoming an empty string.
                    if (nd != null && nd.InnerText != "")
                        albumstruct.mbid = nd.InnerText;
                    nd = xDoc.SelectSingleNode("//lfm/album/id");
                    if (nd != null)
                        albumstruct.id = nd.InnerText;
                    nd = xDoc.SelectSingleNode("//lfm/album/releasedate");
                    if (nd != null)
                        albumstruct.releasedate = nd.InnerText.Trim();

                    i = 0;
                    XmlNodeList theImages = xDoc.SelectNodes("//lfm/album/image");
                    if (theImages != null)
                    {
                        for (int x = theImages.Count - 1; x > -1; x--)
                        {
                            if (theImages[x].InnerText != "")
                            {
                                Array.Resize(ref albumstruct.image, i + 1);
                                albumstruct.image[i] = theImages[x].InnerText;
                                i++;
                            }
                        }
                    }

                    i = 0;
                    XmlNodeList theTags = xDoc.SelectNodes("//lfm/album/toptags/tag");
                    if (theTags != null)
                    {
                        foreach (XmlNode theTagNode in theTags)
                        {
                            foreach (XmlNode item in theTagNode.ChildNodes)
                            {
                                if (item.Name == "name")
                                {
                                    Array.Resize(ref albumstruct.tag, i + 1);
                                    albumstruct.tag[i] = item.InnerText; i++;
                                }
                            }
                        }
                    }

                    nd = xDoc.SelectSingleNode("//lfm/album/wiki/summary");
                    if (nd != null)
                    {
                        albumstruct.summary = nd.InnerText;
                        albumstruct.summary = FiltreCommentaire(albumstruct.summary);
                    }

                    int trackposition = 0;
                    // Each track element adds one Track slot in document order, so trackposition
                    // serves as both array index and count; Track_Position instead comes from the
                    // rank attribute, parsed with int.Parse, which throws on a value that is not a
                    // number.
                    XmlNodeList Lesarticles = xDoc.SelectNodes("//lfm/album/tracks/track");
                    if (Lesarticles != null)
                    {
                        foreach (XmlNode Article in Lesarticles)
                        {
                            Array.Resize(ref albumstruct.Track, trackposition + 1);

                            XmlAttribute rank = Article.Attributes["rank"];
                            if (rank != null)
                            {
                                albumstruct.Track[trackposition].Track_Position = int.Parse(rank.Value);
                            }

                            if (Article["mbid"] != null)
                            {
                                albumstruct.Track[trackposition].mbid = Article["mbid"].InnerText;
                                if (albumstruct.Track[trackposition].mbid == "") // Certains titres n'ont pas de mbid
                                {
                                    // Only an mbid element that is present but empty gets an id
                                    // here; a missing element leaves the mbid unset. The
                                    // "MyDuneMusic" prefix is what getInfoTrack(mbid),
                                    // getInfoAlbum(mbid) and getInfoArtist check for before they
                                    // would send an id.
                                    albumstruct.Track[trackposition].mbid = "MyDuneMusic-" + DateTime.Now.Ticks.ToString(); // On en crée artificiellement un
                                    // The one-millisecond pause means the next generated id reads
                                    // the clock's ticks later than this one.
                                    Thread.Sleep(1);
                                }
                            }
                            if (Article["name"] != null)
                                albumstruct.Track[trackposition].Title = Article["name"].InnerText.Replace("’", "'");

                            // Each track collects its own direct artist children, each with its
                            // mbid and name when these are present.
                            XmlNodeList theArtists = Article.SelectNodes("artist");
                            if (theArtists != null)
                            {
                                int artistnum = 0;
                                foreach (XmlNode theArtist in theArtists)
                                {
                                    Array.Resize(ref albumstruct.Track[trackposition].artist, artistnum + 1);
                                    if (theArtist["mbid"] != null)
                                        albumstruct.Track[trackposition].artist[artistnum].mbid = theArtist["mbid"].InnerText;
                                    if (theArtist["name"] != null)
                                        albumstruct.Track[trackposition].artist[artistnum].Name = theArtist["name"].InnerText.Replace("’", "'");
                                    artistnum++;
                                }
                            }
                            trackposition++;
                        }
                    }
                }
            }
            catch (WebException x)
            {
                // Same timeout rule as in getInfoArtist; after a timeout, the summary conversion
                // below is never reached.
                if (x.Status == WebExceptionStatus.Timeout)
                {
                    throw new ArgumentNullException("No anwser from Last FM", "No anwser from Last FM");
                }
            }
            catch { }
            // An empty summary, such as one that FiltreCommentaire cut to nothing, becomes null.
            if (albumstruct.summary == "")
            {
                albumstruct.summary = null;
            }
            return albumstruct;
        }

    }
}
