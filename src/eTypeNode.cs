namespace MyDuneMusic
{
    /// <summary>
    /// Kinds of nodes of the library tree. ToString() gives the prefix of the node names, as in
    /// "Track:" + mbid.
    /// </summary>
    enum eTypeNode
    {
        Artist,
        Album,
        Compilation,
        Track,
        Genre
    }
}
