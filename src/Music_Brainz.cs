/*
 * Looks up albums, artists and tracks through the MusicBrainz client library and copies the
 * results into Info structures. Every public method first calls Wait1Seconde, which shares the
 * static LastRequest timestamp, so queries from any of them start at least one second apart. Only
 * results with a Score of 100 are used. Each method catches every exception and returns whatever
 * it had filled in. The array methods return null when nothing was collected, and the others
 * return a default instance.
 */
using System;
using System.Windows.Forms;

namespace MyDuneMusic
{
    class Music_Brainz
    {
        /// <summary>
        /// This is set when the class is first initialised, so the first Wait1Seconde call can wait
        /// up to one second after that; every later wait updates it.
        /// </summary>
        private static DateTime LastRequest = DateTime.Now;
        /// <summary>
        /// Returns up to MaxAlbum exact-score releases for the title and artist, each with its
        /// artist and track list. The limit is checked only after an album is added, so a MaxAlbum
        /// of 0 or less still returns one album.
        /// </summary>
        public static Info.Album[] GetInfoAlbum(string ArtistName, string AlbumTitle, int MaxAlbum = 1)
        {

            Info.Album[] ret = new Info.Album[0];
            try
            {
                Wait1Seconde();
                foreach (MusicBrainz.Release item in MusicBrainz.Release.Query(AlbumTitle, ArtistName))
                {
                    Application.DoEvents();
                    // The loop stops at the first result whose score is not 100, so only the
                    // leading run of exact matches is used.
                    if (item.Score != 100) break;
                    Application.DoEvents();
                    item.GetTitle();

                    // The result grows by one slot per release, and the following lines fill that
                    // new last element.
                    Array.Resize(ref ret, ret.Length + 1);
                    Array.Resize(ref ret[ret.Length-1].Track,0);

                    // The stored title is the AlbumTitle argument, not the title returned by the
                    // release.
                    ret[ret.Length - 1].Title = AlbumTitle;
                    ret[ret.Length - 1].mbid = item.Id;
                    

                    MusicBrainz.Artist t = item.GetArtist();
                    ret[ret.Length - 1].artist.Name = t.GetName();
                    ret[ret.Length - 1].artist.mbid = t.Id;

                    // A release artist named exactly "Various Artists" marks the album as a
                    // compilation; any other spelling leaves Compilation unchanged.
                    if (ret[ret.Length - 1].artist.Name == "Various Artists")
                    {
                        ret[ret.Length - 1].Compilation = true;
                    }

                    foreach (MusicBrainz.Track itemTrack in item.GetTracks())
                    {
                        Application.DoEvents();
                        Array.Resize(ref ret[ret.Length-1].Track, ret[ret.Length-1].Track.Length + 1);
                        ret[ret.Length - 1].Track[ret[ret.Length - 1].Track.Length - 1].mbid  = itemTrack.Id;
                        ret[ret.Length - 1].Track[ret[ret.Length - 1].Track.Length - 1].Title  = itemTrack.GetTitle();
                        MusicBrainz.Artist t2 = itemTrack.GetArtist();

                        // Each track gets a one-element artist array holding only the track's own
                        // artist.
                        Array.Resize(ref ret[ret.Length - 1].Track[ret[ret.Length - 1].Track.Length - 1].artist, 1);
                        ret[ret.Length - 1].Track[ret[ret.Length - 1].Track.Length - 1].artist[0].mbid = t2.Id;
                        ret[ret.Length - 1].Track[ret[ret.Length - 1].Track.Length - 1].artist[0].Name = t2.GetName();

                    }
                    // An album with no tracks gets null rather than an empty array, so callers
                    // must test Track for null.
                    if (ret[ret.Length - 1].Track.Length == 0) ret[ret.Length - 1].Track = null;

                    // For example, with MaxAlbum 2 the loop ends right after the second matching
                    // release is added.
                    if (ret.Length >= MaxAlbum) break;



                }
            }
            catch { }
            // This line is also reached after an exception. A failure before any album is added
            // gives null, while a later failure returns the albums gathered so far, including the
            // partly filled last one.
            if (ret.Length == 0) ret = null;
            return ret;
        }
        /// <summary>
        /// Finds a release by its MusicBrainz id through a Lucene query on the reid field. The loop
        /// does not break after a match, so if several releases score 100, the last one's data
        /// remains. With no match, the default Album is returned, not null.
        /// </summary>
        public static Info.Album GetInfoAlbumMBID(string mbid)
        {

            Info.Album ret = new Info.Album();
            try
            {
                string sTitle;

                Wait1Seconde();
                foreach (MusicBrainz.Release item in MusicBrainz.Release.QueryLucene("reid:\"" + mbid + "\""))
                {
                    Application.DoEvents();
                    if (item.Score != 100) break;
                    sTitle = item.GetTitle();
                    
                    ret.Title = sTitle;
                    ret.mbid = item.Id ;


                    MusicBrainz.Artist t = item.GetArtist();
                    ret.artist.Name = t.GetName();
                    ret.artist.mbid = t.Id;

                    if (ret.artist.Name == "Various Artists")
                    {
                        ret.Compilation = true;
                    }

                    Array.Resize(ref ret.Track,0);
                    // This second wait spaces the track request apart from the release query.
                    Wait1Seconde();
                    foreach (MusicBrainz.Track itemTrack in item.GetTracks())
                    {
                        Application.DoEvents();
                        Array.Resize(ref ret.Track, ret.Track.Length + 1);
                        ret.Track[ret.Track.Length - 1].mbid  = itemTrack.Id;
                        ret.Track[ret.Track.Length - 1].Title = itemTrack.GetTitle();
                        MusicBrainz.Artist t2 = itemTrack.GetArtist();

                        Array.Resize(ref ret.Track[ret.Track.Length - 1].artist, 1);
                        ret.Track[ret.Track.Length - 1].artist[0].mbid = t2.Id;
                        ret.Track[ret.Track.Length - 1].artist[0].Name =  t2.GetName();

                    }

                    if (ret.Track.Length == 0) ret.Track = null;



                }
            }
            catch { }
            return ret;
        }
        /// <summary>
        /// Returns the id and name of the first artist whose score is 100. Lower scores are skipped
        /// without ending the loop, unlike in GetInfoAlbum. With no exact match, the default Artist
        /// is returned.
        /// </summary>
        public static Info.Artist GetInfoArtist(string ArtisteName)
        {

            Info.Artist ret = new Info.Artist();
            try
            {
                Wait1Seconde();
                foreach (MusicBrainz.Artist item in MusicBrainz.Artist.Query(ArtisteName))
                {
                    Application.DoEvents();
                    if (item.Score == 100)
                    {
                        ret.mbid = item.Id;
                        ret.Name = item.GetName();
                        
                        break;
                    }


                }
            }
            catch { }
            return ret;
        }

        public static Info.Track GetInfoTrack(string TrackTitle, string ArtistName)
        {

            Info.Track ret = new Info.Track();
            try
            {
                Wait1Seconde();
                foreach (MusicBrainz.Track item in MusicBrainz.Track.Query(TrackTitle, ArtistName))
                {
                    Application.DoEvents();
                    if (item.Score == 100)
                    {
                        ret.mbid = item.Id;
                        ret.Title = item.GetTitle();

                        // Each release overwrites album.Title and album.mbid, so the track ends up
                        // holding the last release listed.
                        foreach (MusicBrainz.Release item2 in item.GetReleases())
                        {
                            Application.DoEvents();
                            ret.album.Title = item2.GetTitle();
                            ret.album.mbid = item2.Id;
                        }
                        break;
                    }


                }
            }
            catch { }
            return ret;
        }
        /// <summary>
        /// Collects the releases of every exact-score track match, each with its tracks, until more
        /// than five albums have been gathered.
        /// </summary>
        public static Info.Album[] GetAllAlbumsOfTrack(string TrackTitle, string ArtistName)
        {

            Info.Album[] ret = new Info.Album[0];
            try
            {
                Wait1Seconde();
                foreach (MusicBrainz.Track item in MusicBrainz.Track.Query(TrackTitle, ArtistName))
                {
                    if (item.Score == 100)
                    {
                        foreach (MusicBrainz.Release item2 in item.GetReleases())
                        {
                            Application.DoEvents();
                            Array.Resize(ref ret, ret.Length + 1);
                            ret[ret.Length - 1].Title = item2.GetTitle();
                            ret[ret.Length - 1].mbid = item2.Id;
                            ret[ret.Length - 1].artist.Name = item2.GetArtist().GetName();

                            if (ret[ret.Length - 1].artist.Name == "Various Artists")
                            {
                                ret[ret.Length - 1].Compilation = true;
                            }

                            Array.Resize(ref ret[ret.Length - 1].Track, 0);
                            Wait1Seconde();
                            foreach (MusicBrainz.Track itemTrack in item2.GetTracks())
                            {
                                Application.DoEvents();
                                Array.Resize(ref ret[ret.Length - 1].Track, ret[ret.Length - 1].Track.Length + 1);
                                ret[ret.Length - 1].Track[ret[ret.Length - 1].Track.Length - 1].mbid  = itemTrack.Id;
                                ret[ret.Length - 1].Track[ret[ret.Length - 1].Track.Length - 1].Title = itemTrack.GetTitle();
                                MusicBrainz.Artist t2 = itemTrack.GetArtist();

                                Array.Resize(ref ret[ret.Length - 1].Track[ret[ret.Length - 1].Track.Length - 1].artist, 1);
                                ret[ret.Length - 1].Track[ret[ret.Length - 1].Track.Length - 1].artist[0].mbid = t2.Id;
                                ret[ret.Length - 1].Track[ret[ret.Length - 1].Track.Length - 1].artist[0].Name = t2.GetName();

                            }

                            if (ret[ret.Length - 1].Track.Length == 0) ret[ret.Length - 1].Track = null;
                            // The check runs after each release is added, so at most six albums
                            // are returned. This break ends the release loop, and the one below
                            // ends the track loop.
                            if (ret.Length > 5) break;
                        }
                    }
                    if (ret.Length > 5) break;

                }
            }
            catch { }
            if (ret.Length == 0) ret = null;
            return ret;
        }
        /// <summary>
        /// Searches by title alone. Unlike the overload above, this method records the track's
        /// artist and reads all results, so a later exact match overwrites an earlier one.
        /// </summary>
        public static Info.Track GetInfoTrack(string TrackTitle)
        {

            Info.Track ret = new Info.Track();
            try
            {
                string[] sAlbum = new string[0];

                Wait1Seconde();
                foreach (MusicBrainz.Track item in MusicBrainz.Track.Query(TrackTitle))
                {
                    if (item.Score == 100)
                    {
                        ret.mbid = item.Id;
                        ret.Title = item.GetTitle();

                        Array.Resize(ref ret.artist, 1);
                        MusicBrainz.Artist titem = item.GetArtist();
                        ret.artist[0].Name = titem.GetName();
                        ret.artist[0].mbid = titem.Id;

                        foreach (MusicBrainz.Release item2 in item.GetReleases())
                        {
                            Array.Resize(ref sAlbum, sAlbum.Length + 1);
                            sAlbum[sAlbum.Length - 1] = item2.GetTitle();
                        }
                    }


                }
            }
            catch { }
            return ret;
        }

        /// <summary>
        /// Busy-waits while processing window messages until at least one second has passed since
        /// LastRequest, then records the current time. For example, if the last request was at 10.0
        /// s and this is called at 10.3 s, it loops for about 0.7 s.
        /// </summary>
        private static void Wait1Seconde()
        {
            TimeSpan ts;
            do
            {
                ts = new TimeSpan(DateTime.Now.Ticks - LastRequest.Ticks);
                Application.DoEvents();

            } while (ts.TotalSeconds < 1);
            LastRequest = DateTime.Now;
        }

    }

}
