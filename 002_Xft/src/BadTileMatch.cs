public delegate void BadTileMatch();
