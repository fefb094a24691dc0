/*
 * Resolves artists, albums and tracks to metadata records, looking first in the local database
 * (BaseDeDonnees) and then, for artists and albums, in Last.fm, MusicBrainz, Discogs and
 * htbackdrops, saving web results back to the database. A record counts as resolved once its mbid
 * is non-null, and each later stage runs only while mbid is still null, so the order of the stages
 * decides which source wins. The ref IsNew flag is passed through to the database add calls and,
 * for tracks, set true on a match. Album images embedded in the audio file are written as JPEG
 * into Init.FolderCacheAlbum, named after the album mbid.
 */
using System;
using static MyDuneMusic.Info;

namespace MyDuneMusic
{
	public class Find
	{

        /// <summary>
        /// Resolves an artist by name. A database row with an mbid is returned at once with no web
        /// calls. Otherwise Last.fm is asked by name, then MusicBrainz. A MusicBrainz mbid is
        /// passed back to Last.fm for richer data, and if Last.fm then returns a name but no mbid,
        /// the MusicBrainz mbid is copied onto the Last.fm record.
        /// </summary>
        public static Artist ArtistByName(string Name , ref bool IsNew)
        {
            // Slashes become hyphens and the typographic apostrophe becomes a plain one before any
            // lookup. A null name skips this, and the database query then searches for an empty
            // name.
            if(Name != null)
            {
                Name = Name.Replace("/", "-");
                Name = Name.Replace("’", "'");
            }
            // Single quotes are doubled so the name stays inside the SQL string literal.
            Artist ArtistInfo = BaseDeDonnees.FindArtist("Name = '" + (Name ?? "").Replace("'", "''") + "'");


            if (ArtistInfo.mbid == null)
            {
                ArtistInfo = LastFm.getInfoArtist(Name, "");
                if (ArtistInfo.mbid == null)
                {
                    ArtistInfo = Music_Brainz.GetInfoArtist(Name);
                    if (ArtistInfo.mbid != null)
                    {
                        Artist ArtistLastfm = LastFm.getInfoArtist(Name, ArtistInfo.mbid);
                        if (ArtistLastfm.mbid != null)
                        {
                            ArtistInfo = ArtistLastfm;
                        }
                        else if (ArtistLastfm.Name != null)
                        {
                            ArtistLastfm.mbid = ArtistInfo.mbid;
                            ArtistInfo = ArtistLastfm;
                        }
                    }
                }


                // A web result is kept only if its cleaned name equals the cleaned requested name.
                // On a mismatch, which includes finding nothing, the record gets a local id of
                // "MyDuneMusic-" plus the current tick count. The requested name also replaces the
                // fetched one, so the row is stored under the name asked for, with whatever other
                // fields the web lookup left.
                if (Tools.CleanStringToCompare(Name) != Tools.CleanStringToCompare(ArtistInfo.Name))
                {
                    ArtistInfo.mbid = "MyDuneMusic-" + System.DateTime.Now.Ticks.ToString();
                    // The one-millisecond pause makes it unlikely that an immediately following
                    // call builds the same tick-based id.
                    System.Threading.Thread.Sleep(1);
                    ArtistInfo.Name = Name;

                    

                    // The Discogs result replaces the fetched images only when Discogs returns
                    // something; otherwise the Last.fm or MusicBrainz images stay.
                    string[] ImageArtistPath = Discogs.GetImageArtist(ArtistInfo.Name);
                    if (ImageArtistPath != null)
                    {
                        ArtistInfo.image = ImageArtistPath;
                    }



                    ArtistInfo.wallpaper = htbackdrops.getWallpaper(ArtistInfo.Name);
                    
                    
                    BaseDeDonnees.AddArtist(ArtistInfo, ref IsNew); //add this artist on data base
                }
                else
                {
                    // The names match here. A record with an mbid gets a missing image filled from
                    // Discogs plus a wallpaper, and is saved. A record without an mbid is returned
                    // unsaved.
                    if (ArtistInfo.mbid != null)
                    {   
                        if (ArtistInfo.image == null)
                        {
                            string[] ImageArtistPath = Discogs.GetImageArtist(ArtistInfo.Name);
                            if (ImageArtistPath != null)
                            {
                                ArtistInfo.image = ImageArtistPath;
                            }
                        }

                        ArtistInfo.wallpaper = htbackdrops.getWallpaper(ArtistInfo.Name);
                        BaseDeDonnees.AddArtist(ArtistInfo, ref IsNew);
                    }
                }
            }
            return ArtistInfo;
        }



        /// <summary>
        /// Resolves an artist by mbid: database first, then Last.fm queried with an empty name.
        /// Only a Last.fm result that has an mbid gets a wallpaper and is saved, and the database
        /// number returned by AddArtist is kept in num.
        /// </summary>
        public static Artist ArtistBymbid(string mbid , ref bool IsNew)
        {
            Artist ArtistInfo = BaseDeDonnees.FindArtist("mbid = '" + (mbid ?? "").Replace("'", "''") + "'");

            if (ArtistInfo.mbid == null)
            {
                ArtistInfo = LastFm.getInfoArtist("", mbid);
                if (ArtistInfo.mbid != null)
                {
                    ArtistInfo.wallpaper = htbackdrops.getWallpaper(ArtistInfo.Name);
                    ArtistInfo.num = BaseDeDonnees.AddArtist(ArtistInfo, ref IsNew);
                }
            }


            // Runs for database and Last.fm records alike. A missing image is looked up on Discogs
            // by artist name, and the row is updated only when Discogs returned paths.
            if (ArtistInfo.mbid != null)
            {
                if (ArtistInfo.image == null)
                {
                    string[] ImageArtistPath = Discogs.GetImageArtist(ArtistInfo.Name);
                    if (ImageArtistPath != null)
                    {
                        ArtistInfo.image = ImageArtistPath;
                        BaseDeDonnees.UpdateArtist(ArtistInfo);
                    }
                }
            }
            

            return ArtistInfo;
        }

        /// <summary>
        /// Resolves an album through stages that stop once an mbid is found. It looks in the
        /// database, then on Last.fm by artist and title, then in a MusicBrainz release list
        /// enriched from Last.fm, and finally takes a title match from that list.
        /// </summary>
        public static Album Album(string NameArtist, string AlbumTitle, ref bool IsNew, bool IsCompilation, System.Drawing.Image ImageInFile)
        {
            Album AlbumInfo = new Album();

            Album[] AlbumInfoSaveDB = null;
            bool AlbumFind = false;

            // For a regular album, the artist's stored albums are scanned twice. The first pass
            // only considers entries that have a summary. For example, with two stored entries
            // whose titles match, the first without a summary and the second with one, the second
            // is taken.
            if (!IsCompilation)
            {
                AlbumInfoSaveDB = BaseDeDonnees.GetAlbumsUnArtist(NameArtist, "");
                if (AlbumInfoSaveDB != null)
                {
                    for (int i = 0; (i <= (AlbumInfoSaveDB.Length - 1)); i++)
                    {
                        if (AlbumInfoSaveDB[i].summary != null)
                        {
                            if (Tools.CleanStringToCompare(AlbumInfoSaveDB[i].Title) == Tools.CleanStringToCompare(AlbumTitle))
                            {
                                AlbumFind = true;
                                AlbumInfo = AlbumInfoSaveDB[i];
                                break;
                            }    
                        }
                    }
                }



                // The second pass accepts any stored entry with a matching title, summary or not.
                if (AlbumInfoSaveDB != null & !AlbumFind)
                {
                    for (int i = 0; (i <= (AlbumInfoSaveDB.Length - 1)); i++)
                    {
                        if (Tools.CleanStringToCompare(AlbumInfoSaveDB[i].Title) == Tools.CleanStringToCompare(AlbumTitle))
                        {
                            AlbumFind = true;
                            AlbumInfo = AlbumInfoSaveDB[i];
                            break;
                        }
                    }
                }               
            }
            else
            {
                 //try to find on data base (maybe already listed with other song from this compilation)
                 AlbumInfo = BaseDeDonnees.FindAlbum("Title = '" + AlbumTitle.Replace("'", "''") + "'");
            }
            

            
            // try to find the album "summary" on lastfm
            if (AlbumInfo.mbid == null)
            {
                // At this stage a Last.fm result is accepted only when it carries a summary as
                // well as an mbid. Otherwise the MusicBrainz stage below runs.
                Album AlbumInfoLastfm = LastFm.getInfoAlbum(NameArtist, AlbumTitle);
                if (AlbumInfoLastfm.mbid != null & AlbumInfoLastfm.summary != null)
                {
                    AlbumInfo = AlbumInfoLastfm;
                    AlbumInfo.wallpaper = htbackdrops.getWallpaper(NameArtist);
                    AlbumInfo.num = BaseDeDonnees.AddAlbum(AlbumInfo, ref IsNew); //save this album info on data base
                }
            }


            
            // try to get musicbrainz album listing
            if (AlbumInfo.mbid == null)
            {
                // MusicBrainz may return several releases. When it returns none, Last.fm is asked
                // again and any result with an mbid is now accepted, summary or not.
                AlbumInfoSaveDB = Music_Brainz.GetInfoAlbum(NameArtist, AlbumTitle, 1);
                if (AlbumInfoSaveDB == null)
                {
                    AlbumInfo = LastFm.getInfoAlbum(NameArtist, AlbumTitle);
                    if (AlbumInfo.mbid != null)
                    {
                        AlbumInfo.wallpaper = htbackdrops.getWallpaper(NameArtist);
                        AlbumInfo.num = BaseDeDonnees.AddAlbum(AlbumInfo, ref IsNew); //save this album info on data base
                    }
                }


                // Each MusicBrainz release is looked up on Last.fm by its mbid. A hit replaces the
                // list entry but keeps the MusicBrainz title. A compilation flag set by
                // MusicBrainz is kept even when Last.fm clears it. AlbumInfo follows each hit, so
                // the last release with Last.fm data is the one returned.
                if (!(AlbumInfoSaveDB == null) & !AlbumFind)
                {
                	for (int i = 0; (i <= (AlbumInfoSaveDB.Length - 1)); i++)
                    {
                        //try to get lastfm album infos
                        Album AlbumInfoLastfm = LastFm.getInfoAlbum(AlbumInfoSaveDB[i].mbid);
                        if (AlbumInfoLastfm.mbid != null)
                        {
                            string alb = AlbumInfoSaveDB[i].Title;
                            bool comp = AlbumInfoSaveDB[i].Compilation;
                            AlbumInfoSaveDB[i] = AlbumInfoLastfm;
                            AlbumInfoSaveDB[i].Title = alb;
                            // save if it is a compilation or not
                            if (AlbumInfoLastfm.Compilation == false & comp == true)
                            {
                               AlbumInfoSaveDB[i].Compilation = comp; 
                            }
                            AlbumInfo = AlbumInfoSaveDB[i];
                            // Image priority: the picture embedded in the audio file comes first.
                            // The stored path uses the cache folder form, while the file is
                            // written to the path Fichiers.CheminLocal gives for it. The fallback
                            // is a Discogs search by artist and album title.
                            if (AlbumInfo.image == null)
                            {
                                if (ImageInFile != null)
                                {
                                    AlbumInfo.image = new string[1];
                                    AlbumInfo.image[0] = Init.FolderCacheAlbum + "\\" + AlbumInfo.mbid + ".jpg";
                                    ImageInFile.Save(Fichiers.CheminLocal(Init.FolderCacheAlbum + "\\" + AlbumInfo.mbid + ".jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);
                                }
                                else
                                {
                                    string[] ImageAlbumPath = Discogs.GetImageAlbum(NameArtist, AlbumInfo.Title);
                                    if (ImageAlbumPath != null)
                                    {
                                        AlbumInfo.image = ImageAlbumPath;
                                    }
                                }
                            }

                            AlbumInfo.num = BaseDeDonnees.AddAlbum(AlbumInfo, ref IsNew); //save this album info on data base
                        }

                        // try to retrieve image if not already update
                        if (AlbumInfoSaveDB[i].image == null)
                        {
                            // Releases without a Last.fm hit get an image by the same rule, so
                            // each saved release carries an image whenever either source has one.
                            if (ImageInFile != null)
                            {
                                AlbumInfoSaveDB[i].image = new string[1];
                                AlbumInfoSaveDB[i].image[0] = Init.FolderCacheAlbum + "\\" + AlbumInfoSaveDB[i].mbid + ".jpg";
                                ImageInFile.Save(Fichiers.CheminLocal(Init.FolderCacheAlbum + "\\" + AlbumInfoSaveDB[i].mbid + ".jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);
                            }
                            else
                            {
                                string[] ImageAlbumPath = Discogs.GetImageAlbum(NameArtist, AlbumInfoSaveDB[i].Title);
                                if (ImageAlbumPath != null)
                                {
                                    AlbumInfoSaveDB[i].image = ImageAlbumPath;
                                }
                            }
                        }
                        
                        AlbumInfo.wallpaper = htbackdrops.getWallpaper(NameArtist);
                        // Each MusicBrainz release is saved, whether or not Last.fm knew it, and
                        // its database number is written back into the list.
                        AlbumInfoSaveDB[i].num = BaseDeDonnees.AddAlbum(AlbumInfoSaveDB[i], ref IsNew); //save this collection of album reference from MusicBrainz to the data base
                    }
                }
            }


            // if still not found, take the matching title from the retrieved album list
            if (!(AlbumInfoSaveDB == null) & AlbumInfo.mbid == null)
            {
                for (int i = 0; (i <= (AlbumInfoSaveDB.Length - 1)); i++)
                {
                    if (Tools.CleanStringToCompare(AlbumInfoSaveDB[i].Title) == Tools.CleanStringToCompare(AlbumTitle))
                    {
                        AlbumFind = true;
                        AlbumInfo = AlbumInfoSaveDB[i];
                        break;
                    }
                }
            }


            return AlbumInfo;
        }

        /// <summary>
        /// Resolves an album by mbid: database, then Last.fm, then MusicBrainz. A database hit is
        /// returned as is. A record from either web source gets a wallpaper if it is not a
        /// compilation and has an artist name. An embedded image is cached if the record has none.
        /// The record is then saved and its database number kept.
        /// </summary>
        public static Album AlbumBymbid(string mbid, ref bool IsNew, bool IsCompilation, System.Drawing.Image ImageInFile)
        {
            Album AlbumInfo = BaseDeDonnees.FindAlbum("mbid = '" + (mbid ?? "").Replace("'", "''") + "'");
            if (AlbumInfo.mbid == null) // if not on data base geting info from lastfm, then musicbrainz
            {
                AlbumInfo = LastFm.getInfoAlbum(mbid);
                if (AlbumInfo.mbid == null)
                {
                    AlbumInfo = Music_Brainz.GetInfoAlbumMBID(mbid);
                    if (AlbumInfo.mbid != null)
                    {
                        if (!AlbumInfo.Compilation && AlbumInfo.artist.Name != null)
                        {
                            AlbumInfo.wallpaper = htbackdrops.getWallpaper(AlbumInfo.artist.Name);
                        }
                        if (AlbumInfo.image == null & ImageInFile != null)
                        {
                            AlbumInfo.image = new string[1];
                            AlbumInfo.image[0] = Init.FolderCacheAlbum + "\\" + AlbumInfo.mbid + ".jpg";
                            ImageInFile.Save(Fichiers.CheminLocal(Init.FolderCacheAlbum + "\\" + AlbumInfo.mbid + ".jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);
                        }
                        AlbumInfo.num = BaseDeDonnees.AddAlbum(AlbumInfo, ref IsNew); //save this collection of album reference from MusicBrainz to the data base
                    }
                }
                else
                {
                    if (!AlbumInfo.Compilation && AlbumInfo.artist.Name != null)
                    {
                        AlbumInfo.wallpaper = htbackdrops.getWallpaper(AlbumInfo.artist.Name);
                    }
                    if (AlbumInfo.image == null & ImageInFile != null)
                    {
                        AlbumInfo.image = new string[1];
                        AlbumInfo.image[0] = Init.FolderCacheAlbum + "\\" + AlbumInfo.mbid + ".jpg";
                        ImageInFile.Save(Fichiers.CheminLocal(Init.FolderCacheAlbum + "\\" + AlbumInfo.mbid + ".jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);
                    }
                    AlbumInfo.num = BaseDeDonnees.AddAlbum(AlbumInfo, ref IsNew); //save this album info on data base
                }
            }

            return AlbumInfo;           
        }

		/// <summary>
		/// Finds a track among tracks already stored in the database and makes no web calls. Four
		/// stages run in order, each only while no mbid has been found. The first two use the exact
		/// title and the last two use an alternate title.
		/// </summary>
		public static Track Track(string NameArtist, string TrackTitle, ref bool IsNew, Album Album_A_Priori)
		{
			Track TrackInfo = new Track();
			
			// search track find album . Album contains not track songs
			MyDuneMusic.Info.Track[] TrackInfoSaveDB = BaseDeDonnees.FindAllAlbums_OneTrack("Title = '" + (TrackTitle).Replace("'", "''") + "' AND Num_Albums = " + Album_A_Priori.num.ToString());
			// The query matches the title and the number of Album_A_Priori, with quotes doubled.
			// TrackTitle must be non-null because Replace is called on it. Each row's album is
			// loaded by number, and the first row whose album has a summary is taken.
			if (TrackInfoSaveDB != null)
			{
			    	for (int j = 0; (j <= (TrackInfoSaveDB.Length - 1)); j++)
			    	{
			    	    // find album, track not null and album.summary not null into data base
			    	    MyDuneMusic.Info.Album AlbumInfo = BaseDeDonnees.FindAlbum("num=" + TrackInfoSaveDB[j].Num_Albums.ToString());
			    	    if (AlbumInfo.summary != null)
			    	    {
			    	        TrackInfo = TrackInfoSaveDB[j];
			    	        break;
			    	    }
			    	}
			}
			
			
			// search without Album_A_Priori. Album contains not track songs
			if (TrackInfo.mbid == null & TrackInfoSaveDB != null)
			{
    				// When the album number is positive and several rows match, a row whose mbid
    				// appears among Album_A_Priori's tracks is preferred, with the album's tracks
    				// scanned in order. For example, if the album lists B then A and the rows are
    				// A then B, row B is taken. Album_A_Priori.Track must be non-null here.
    				// Otherwise the first row is used.
    				if (Album_A_Priori.num > 0 & TrackInfoSaveDB.Length > 1)
    				{
                        bool IsSearch = false;
                        for (int k = 0; (k <= (Album_A_Priori.Track.Length - 1)); k++)
                        {
                            for (int j = 0; (j <= (TrackInfoSaveDB.Length - 1)); j++)
                            {
                                if (TrackInfoSaveDB[j].mbid == Album_A_Priori.Track[k].mbid)
                                {
                                    IsSearch = true;
                                    TrackInfo = TrackInfoSaveDB[j];

                                    // To fill Num_Albums
                                    MyDuneMusic.Info.Album AlbumSearch = BaseDeDonnees.FindAlbum("num=" + TrackInfoSaveDB[j].Num_Albums.ToString());
                                    break;
                                }
                            }
                            if (IsSearch) break;
                        }

                        //  first AlbumInfoSaveDB[0]
    				    if (!IsSearch)
    				    {
    				        TrackInfo = TrackInfoSaveDB[0];

                            // To fill Num_Albums
    				        MyDuneMusic.Info.Album AlbumSearch = BaseDeDonnees.FindAlbum("num=" + TrackInfoSaveDB[0].Num_Albums.ToString());
    				    }
    				}
    				
                    else
                    {
                        TrackInfo = TrackInfoSaveDB[0];

                        // To fill Num_Albums
                        MyDuneMusic.Info.Album AlbumSearch = BaseDeDonnees.FindAlbum("num=" + TrackInfoSaveDB[0].Num_Albums.ToString());
                    }
    		}
    		
			// search alternate track name - album contains not track songs
			if (TrackInfo.mbid == null)
			{
			    // The same lookup is repeated with the title passed through
			    // Tools.Filtre_Delete_Inside_Parenthese, again preferring a row whose album has a
			    // summary.
			    TrackInfoSaveDB = BaseDeDonnees.FindAllAlbums_OneTrack("Title = '" + (Tools.Filtre_Delete_Inside_Parenthese(TrackTitle)).Replace("'", "''") + "' AND Num_Albums = " + Album_A_Priori.num.ToString());
			    if (TrackInfoSaveDB != null)
			    {
			        for (int j = 0; (j <= (TrackInfoSaveDB.Length - 1)); j++)
			        {
			            MyDuneMusic.Info.Album AlbumInfo = BaseDeDonnees.FindAlbum("num=" + TrackInfoSaveDB[j].Num_Albums.ToString());
			            if (AlbumInfo.summary != null)
			            {
			                TrackInfo = TrackInfoSaveDB[j];
			                break;
			            }
			        }
			    }
			}
				
			
			// search alternate track name - first in list
			if (TrackInfo.mbid == null & TrackInfoSaveDB != null)
			{
				TrackInfo = TrackInfoSaveDB[0];
				
				// To fill Num_Albums
				MyDuneMusic.Info.Album AlbumSearch = BaseDeDonnees.FindAlbum("num=" + TrackInfoSaveDB[0].Num_Albums.ToString());
			}       


            // IsNew is set true only when a track was resolved; otherwise the caller's value is
            // left unchanged.
            if (TrackInfo.mbid != null)
            {
                IsNew = true;
            }

			return TrackInfo;
        }

    }
}
