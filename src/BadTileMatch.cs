/// <summary>
/// Declares a parameterless callback raised for a bad tile match.
/// </summary>
public delegate void BadTileMatch();
