using System;
using System.Windows.Forms;

namespace MyDuneMusic
{
    // <summary>
    // Contient les Infos échangées entre les classes (public)
    // </summary>
    public class Info
    {

        // <summary>
        // Structure des Genres
        // </summary>
        public struct Genres
        {
            private string _genre;      // Champ privé.
            public int num;
            public string Genre         // Champs utilisé par les %props%
            {
                get
                {
                    return _genre;
                }
                set   // Champs utilisé par les valeurs
                {
                    if (value != null)
                    {
                        // Trims the value and turns "_" and "/" into "-", e.g. " Hip_Hop/Rap "
                        // becomes "Hip-Hop-Rap". A null value stays null.
                        _genre = value.Trim();
                    } else
                    {
                        _genre = value;
                    }
                    if (_genre != null)
                    {
                        _genre = _genre.Replace("_", "-").Replace("/", "-");
                    }
                }
            }
        }

        // <summary>
        // Structure des Album
        // </summary>
        public struct Album
        {
            /// <summary>
            /// Album is a struct: assigning it copies the fields and the nested Artist, but the
            /// string and Track arrays are shared between copies.
            /// </summary>
            public int num;                    // N° d'index dans la liste des Album
            public string Title;
            public string mbid;                // id Music Brainz
            public string id;                  // id de Dune
            public string summary;
            public string releasedate;
            public bool Compilation;
            public int regenre;                // Album à recalculer ?
            public int status;                 // Status de cet album
            public Info.Artist artist;         // Artiste en cours sur l'album
            public string[] tag;               // Tag de l'album
            public string[] image;             // Jaquette de l'album
            public string[] wallpaper;         // Papier peint de cet album
            public Info.Track[] Track;         // Les pistes de cet album
        }

        // <summary>
        // Structure des Infos d'un artist
        // </summary>
        public struct Artist
        {
            /// <summary>
            /// Artist is a struct, so changing a copy, for example the one held in Album.artist,
            /// leaves the other copies unchanged.
            /// </summary>
            public int num;                    // N° d'index dans la liste des artistes
            public string Name;
            public string mbid;                // id Music Brainz
            public string id;                  // id de Dune
            public int regenre;                // artist à recalculer ?
            public int status;                 // status de  cet artist
            public string bio;                 // Bio de cet artist
            public string[] tag;               // Tags de cet artist
            public string[] image;             // Photos de cet artist
            public string[] wallpaper;         // Papiers peint de cet artist
            public int Num_Tracks;             // N° de tracks pour statistiques
        }

        // <summary>
        // Structure des Info d'un fichier
        // </summary>
        public struct File
        {
            /// <summary>
            /// AnalyseAudio returns this struct with null strings and a ScoreFingerPrint of 0 when
            /// a file is not recognised.
            /// </summary>
            public int num;
            public string Format;
            public int Duration;
            public string Album;
            public bool Compilation;
            public string Track;
            public int Track_Position;
            public string Recorded_Date;

            public string FullPath;
            public string FullPathDune;
            public System.DateTime DateModif;

            public int Num_Track;
            public string[] AlbumArtists;
            /// <summary>
            /// Performers may contain null entries when the lookup returned artists without a name.
            /// </summary>
            public string[] Performers;      
            public string[] Genres;

            public string MusicBrainzArtistId;
            public string MusicBrainzReleaseId;
            public string MusicBrainzTrackId;

            /// <summary>
            /// Set only when the best lookup score exceeds the requested minimum, e.g. 0.974 read
            /// as 97%.
            /// </summary>
            public double ScoreFingerPrint;

            public string summary;
            /// <summary>
            /// Copies of the struct refer to the same disposable Image.
            /// </summary>
            public System.Drawing.Image ImageInside;
        }

        // <summary>
        // Structure des Info de track
        // </summary>
        public struct Track
        {
            public int num;
            public int Num_Albums;
            public string Title;
            public string mbid;
            public string id;
            public int Track_Position;
            public int status;
            /// <summary>
            /// Track holds a copy of its Album, and that Album's Track array is shared with the
            /// original.
            /// </summary>
            public Info.Album  album;
            public Info.Artist[] artist;
            public string[] tag;
            public int regenere;
        }
    }

}
