// Stands in for the MusicBrainz client library that Music_Brainz.cs was written against, with only
// the members it calls. It asks the MusicBrainz web service (ws/2, XML answers) over plain http.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace MusicBrainz
{
    /// <summary>
    /// One entity read from an XML element of the answer. Score is the search score (0 to 100),
    /// 0 for entities that were not found by a search.
    /// </summary>
    public abstract class MusicBrainzObject
    {
        protected static readonly XNamespace Mb = "http://musicbrainz.org/ns/mmd-2.0#";
        // The score attribute's namespace; its prefix is "ext" or "ns2" depending on the server.
        private static readonly XNamespace Ext = "http://musicbrainz.org/ns/ext#-2.0";

        protected XElement Element;
        public string Id;
        public int Score;

        protected MusicBrainzObject(XElement e)
        {
            Element = e;
            Id = (string)e.Attribute("id");
            Score = (int?)e.Attribute(Ext + "score") ?? 0;
        }

        /// <summary>
        /// Fetches http://musicbrainz.org/ws/2/ + Request and returns the metadata element.
        /// </summary>
        protected static XElement Get(string Request)
        {
            using (WebClient client = new WebClient())
            {
                // The service refuses requests without a User-Agent.
                client.Headers[HttpRequestHeader.UserAgent] = "MyDuneMusic/1.0";
                return XElement.Load(new MemoryStream(client.DownloadData("http://musicbrainz.org/ws/2/" + Request + "&fmt=xml")));
            }
        }

        /// <summary>
        /// Lucene search on an entity type ("release", "artist", "recording"), best score first.
        /// </summary>
        protected static IEnumerable<XElement> Search(string Entity, string Lucene)
        {
            return Get(Entity + "/?query=" + Uri.EscapeDataString(Lucene)).Elements(Mb + Entity + "-list").Elements(Mb + Entity).ToList();
        }

        /// <summary>
        /// A Lucene phrase: the text in quotes, with its quotes and backslashes escaped.
        /// </summary>
        protected static string Phrase(string Text)
        {
            return "\"" + Text.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }

        protected string GetText(string Name)
        {
            return (string)Element.Element(Mb + Name);
        }

        /// <summary>
        /// The first artist of the artist credit, null when the element has none.
        /// </summary>
        protected Artist GetFirstArtist()
        {
            XElement a = Element.Elements(Mb + "artist-credit").Elements(Mb + "name-credit").Elements(Mb + "artist").FirstOrDefault();
            return a == null ? null : new Artist(a);
        }
    }

    public class Artist : MusicBrainzObject
    {
        public Artist(XElement e) : base(e) { }

        public static IEnumerable<Artist> Query(string Name)
        {
            return Search("artist", "artist:" + Phrase(Name)).Select(e => new Artist(e)).ToList();
        }

        public string GetName()
        {
            return GetText("name");
        }
    }

    public class Release : MusicBrainzObject
    {
        public Release(XElement e) : base(e) { }

        public static IEnumerable<Release> Query(string Title, string ArtistName)
        {
            return QueryLucene("release:" + Phrase(Title) + " AND artist:" + Phrase(ArtistName));
        }

        public static IEnumerable<Release> QueryLucene(string Query)
        {
            return Search("release", Query).Select(e => new Release(e)).ToList();
        }

        public string GetTitle()
        {
            return GetText("title");
        }

        public Artist GetArtist()
        {
            return GetFirstArtist();
        }

        /// <summary>
        /// Search answers hold no tracks, so this looks the release up with its recordings, in
        /// medium and track order. Each Track is the recording (its Id is the recording id).
        /// </summary>
        public IEnumerable<Track> GetTracks()
        {
            return Get("release/" + Id + "?inc=recordings+artist-credits").Descendants(Mb + "recording").Select(e => new Track(e)).ToList();
        }
    }

    /// <summary>
    /// A recording.
    /// </summary>
    public class Track : MusicBrainzObject
    {
        public Track(XElement e) : base(e) { }

        public static IEnumerable<Track> Query(string Title)
        {
            return Search("recording", "recording:" + Phrase(Title)).Select(e => new Track(e)).ToList();
        }

        public static IEnumerable<Track> Query(string Title, string ArtistName)
        {
            return Search("recording", "recording:" + Phrase(Title) + " AND artist:" + Phrase(ArtistName)).Select(e => new Track(e)).ToList();
        }

        public string GetTitle()
        {
            return GetText("title");
        }

        public Artist GetArtist()
        {
            return GetFirstArtist();
        }

        /// <summary>
        /// The releases listed in the search answer.
        /// </summary>
        public IEnumerable<Release> GetReleases()
        {
            return Element.Elements(Mb + "release-list").Elements(Mb + "release").Select(e => new Release(e)).ToList();
        }
    }
}
