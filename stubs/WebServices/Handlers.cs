// Web stand-in: the answers of the Last.fm, AcoustID, MusicBrainz ws/2, Discogs and htbackdrops web
// services, computed from the catalogue in the shapes MyDuneMusic reads (LastFm.cs, AnalyseAudio.cs,
// stubs/MusicBrainz, Discogs.cs, htbackdrops.cs). Pictures are named as
// http://images.example/<width>x<height>/<picture>.jpg, which Program serves.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace WebServices
{
    static class Handlers
    {
        static readonly XNamespace Mb = "http://musicbrainz.org/ns/mmd-2.0#";
        static readonly XNamespace Ext = "http://musicbrainz.org/ns/ext#-2.0";

        // Last.fm 2.0: artist.getinfo and album.getinfo, by name or by mbid
        public static XElement LastFm(Dictionary<string, string> q)
        {
            string mbid = Get(q, "mbid");
            if (Get(q, "method") == "artist.getinfo")
            {
                XElement a = Artists().FirstOrDefault(x => mbid != null ? Mbid(x) == mbid : Same(Name(x), Get(q, "artist")));
                if (a == null) return LastFmFailed("The artist you supplied could not be found");
                // Real artist.getinfo replies also carry stats, similar artists and a bio with
                // content beside its summary; here the artist holds only name, mbid, images, tags
                // and the bio summary.
                return LastFmOk(new XElement("artist", new XElement("name", Name(a)), new XElement("mbid", Mbid(a)),
                    LastFmImages(List(a, "images").FirstOrDefault()),
                    new XElement("tags", List(a, "tags").Select(t => new XElement("tag", new XElement("name", t)))),
                    new XElement("bio", new XElement("summary", (string)a.Element("bio")))));
            }
            if (Get(q, "method") == "album.getinfo")
            {
                XElement al = Albums().Where(x => (string)x.Attribute("lastfm") != "no").FirstOrDefault(x => mbid != null ? Mbid(x) == mbid : Same(Title(x), Get(q, "album")) && Same(Name(x.Parent), Get(q, "artist")));
                if (al == null) return LastFmFailed("Album not found");
                return LastFmOk(new XElement("album", new XElement("name", Title(al)), new XElement("artist", Name(al.Parent)), new XElement("mbid", Mbid(al)),
                    new XElement("releasedate", "    " + (string)al.Attribute("releasedate")),
                    LastFmImages((string)al.Attribute("image")),
                    new XElement("toptags", List(al, "genres").Select(t => new XElement("tag", new XElement("name", t)))),
                    new XElement("tracks", al.Elements("track").Select((t, i) => new XElement("track", new XAttribute("rank", i + 1),
                        new XElement("name", Title(t)), new XElement("duration", (int)t.Attribute("seconds")), new XElement("mbid", Mbid(t)),
                        new XElement("artist", new XElement("name", Name(al.Parent)), new XElement("mbid", Mbid(al.Parent)))))),
                    al.Element("summary") == null ? null : new XElement("wiki", new XElement("summary", (string)al.Element("summary")))));
            }
            return null;
        }

        static XElement LastFmOk(XElement content)
        {
            return new XElement("lfm", new XAttribute("status", "ok"), content);
        }

        static XElement LastFmFailed(string message)
        {
            return new XElement("lfm", new XAttribute("status", "failed"), new XElement("error", new XAttribute("code", 6), message));
        }

        // One picture in Last.fm's four sizes, smallest first
        static IEnumerable<XElement> LastFmImages(string picture)
        {
            int[] pixels = { 34, 64, 174, 300 };
            return picture == null ? Enumerable.Empty<XElement>() : new[] { "small", "medium", "large", "extralarge" }
                .Select((size, i) => new XElement("image", new XAttribute("size", size), Url(picture, pixels[i])));
        }

        // AcoustID v2 lookup: the recordings whose fingerprint matches the one sent
        public static XElement AcoustId(Dictionary<string, string> q)
        {
            List<KeyValuePair<XElement, double>> found;
            try
            {
                found = Fingerprint.Match(Get(q, "fingerprint")).ToList();
            }
            catch
            {
                return new XElement("response", new XElement("status", "error"), new XElement("error", new XElement("code", 3), new XElement("message", "invalid fingerprint")));
            }
            // Each result here holds exactly one recording with one artist and one release, and no
            // id of its own, whereas AcoustID results carry their own track id and may list
            // several recordings.
            return new XElement("response", new XElement("status", "ok"), new XElement("results", found.Select(f => new XElement("result",
                new XElement("score", f.Value.ToString("0.######", CultureInfo.InvariantCulture)),
                new XElement("recordings", new XElement("recording", new XElement("id", Mbid(f.Key)), new XElement("title", Title(f.Key)),
                    new XElement("duration", (int)f.Key.Attribute("seconds")),
                    new XElement("artists", new XElement("artist", new XElement("id", Mbid(f.Key.Parent.Parent)), new XElement("name", Name(f.Key.Parent.Parent)))),
                    new XElement("releases", new XElement("release", new XElement("id", Mbid(f.Key.Parent)), new XElement("title", Title(f.Key.Parent))))))))));
        }

        // MusicBrainz ws/2: searches artist/, release/, recording/ ?query=<Lucene field:"phrase" ...>
        // (every field must match, score 100), and the lookup release/<mbid> with its recordings.
        public static XElement MusicBrainz(string path, Dictionary<string, string> q)
        {
            string[] parts = path.Split('/');
            if (parts.Length != 2) return null;
            if (parts[1] != "")
            {
                XElement al = Albums().FirstOrDefault(x => Mbid(x) == parts[1]);
                return parts[0] == "release" && al != null ? Metadata(Release(al, true)) : null;
            }
            Dictionary<string, string> fields = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(Get(q, "query") ?? "", "(\\w+):\"((?:\\\\.|[^\"\\\\])*)\""))
            {
                fields[m.Groups[1].Value] = Regex.Replace(m.Groups[2].Value, "\\\\(.)", "$1");
            }
            List<XElement> items;
            switch (parts[0])
            {
                case "artist":
                    items = Artists().Where(a => Matches(fields, "artist", Name(a))).Select(a => MbArtist("artist", a)).ToList();
                    break;
                case "release":
                    items = Albums().Where(al => Matches(fields, "release", Title(al), "reid", Mbid(al), "artist", Name(al.Parent))).Select(al => Release(al, false)).ToList();
                    break;
                case "recording":
                    items = Tracks().Where(t => Matches(fields, "recording", Title(t), "rid", Mbid(t), "artist", Name(t.Parent.Parent), "release", Title(t.Parent))).Select(t => Recording(t, true)).ToList();
                    break;
                default:
                    return null;
            }
            items.ForEach(e => e.Add(new XAttribute(Ext + "score", 100)));
            // Offset is always 0 and count is the number of items returned, so no paging happens
            // here, unlike MusicBrainz, which pages search results by limit and offset and counts
            // all hits.
            return Metadata(new XElement(Mb + (parts[0] + "-list"), new XAttribute("count", items.Count), new XAttribute("offset", 0), items));
        }

        // Each field of the query names one of the entity's (name, value) pairs and equals its value.
        static bool Matches(Dictionary<string, string> fields, params string[] values)
        {
            return fields.Count > 0 && fields.All(f => Enumerable.Range(0, values.Length / 2).Any(i => values[2 * i] == f.Key && Same(values[2 * i + 1], f.Value)));
        }

        static XElement Metadata(XElement content)
        {
            return new XElement(Mb + "metadata", new XAttribute(XNamespace.Xmlns + "ext", Ext), content);
        }

        static XElement MbArtist(string element, XElement a)
        {
            // The sort-name always repeats the name, whereas MusicBrainz gives its own sort form,
            // such as surname first or a leading article moved to the end.
            return new XElement(Mb + element, new XAttribute("id", Mbid(a)), new XElement(Mb + "name", Name(a)), new XElement(Mb + "sort-name", Name(a)));
        }

        static XElement Credit(XElement a)
        {
            return new XElement(Mb + "artist-credit", new XElement(Mb + "name-credit", MbArtist("artist", a)));
        }

        static XElement Release(XElement al, bool withTracks)
        {
            // Status is always Official and every release has a single medium, whereas MusicBrainz
            // reports each release's own status and all of its media.
            return new XElement(Mb + "release", new XAttribute("id", Mbid(al)), new XElement(Mb + "title", Title(al)), new XElement(Mb + "status", "Official"), Credit(al.Parent),
                withTracks ? new XElement(Mb + "medium-list", new XAttribute("count", 1), new XElement(Mb + "medium", new XElement(Mb + "position", 1),
                    new XElement(Mb + "track-list", new XAttribute("count", al.Elements("track").Count()), al.Elements("track").Select((t, i) => new XElement(Mb + "track",
                        new XElement(Mb + "position", i + 1), new XElement(Mb + "number", i + 1), Recording(t, false)))))) : null);
        }

        static XElement Recording(XElement t, bool withReleases)
        {
            return new XElement(Mb + "recording", new XAttribute("id", Mbid(t)), new XElement(Mb + "title", Title(t)), new XElement(Mb + "length", (int)t.Attribute("seconds") * 1000),
                Credit(t.Parent.Parent), withReleases ? new XElement(Mb + "release-list", new XElement(Mb + "release", new XAttribute("id", Mbid(t.Parent)), new XElement(Mb + "title", Title(t.Parent)))) : null);
        }

        // Discogs database/search: type=artist&q=<name>, type=release&artist=<name>&release_title=<title>
        public static string Discogs(Dictionary<string, string> q)
        {
            IEnumerable<string> pictures;
            if (Get(q, "type") == "artist")
                pictures = Artists().Where(a => Same(Name(a), Get(q, "q"))).SelectMany(a => List(a, "images"));
            else if (Get(q, "type") == "release")
                pictures = Albums().Where(al => Same(Title(al), Get(q, "release_title")) && Same(Name(al.Parent), Get(q, "artist"))).Select(al => (string)al.Attribute("image"));
            else
                return null;
            // Each result carries only cover_image and the reply has no pagination object, whereas
            // Discogs search results also carry fields such as id, title, type and thumb.
            return "{\"results\": [" + string.Join(", ", pictures.Select(p => "{\"cover_image\": \"" + Url(p, 600) + "\"}")) + "]}";
        }

        // htbackdrops searchXML?keywords=<artist name>: the artist's wallpaper ids
        public static XElement Backdrops(Dictionary<string, string> q)
        {
            return new XElement("search", new XElement("images", Artists().Where(a => Same(Name(a), Get(q, "keywords"))).SelectMany(a => List(a, "wallpapers")
                .Select(id => new XElement("image", new XElement("id", id), new XElement("title", Name(a)), new XElement("mbid", Mbid(a)))))));
        }

        public static IEnumerable<string> Pictures()
        {
            return Artists().SelectMany(a => List(a, "images")).Concat(Albums().Select(al => (string)al.Attribute("image")));
        }

        public static IEnumerable<string> Wallpapers()
        {
            return Artists().SelectMany(a => List(a, "wallpapers"));
        }

        static string Url(string picture, int size)
        {
            return "http://images.example/" + size + "x" + size + "/" + picture + ".jpg";
        }

        static IEnumerable<XElement> Artists() { return Program.Catalogue.Elements("artist"); }
        static IEnumerable<XElement> Albums() { return Program.Catalogue.Descendants("album"); }
        static IEnumerable<XElement> Tracks() { return Program.Catalogue.Descendants("track"); }
        static string Name(XElement e) { return (string)e.Attribute("name"); }
        static string Title(XElement e) { return (string)e.Attribute("title"); }
        static string Mbid(XElement e) { return (string)e.Attribute("mbid"); }

        static string[] List(XElement e, string attribute)
        {
            return ((string)e.Attribute(attribute) ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        }

        static string Get(Dictionary<string, string> q, string key)
        {
            return q.TryGetValue(key, out string value) ? value : null;
        }

        static bool Same(string a, string b)
        {
            return a != null && string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }
    }
}
