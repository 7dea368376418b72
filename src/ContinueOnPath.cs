/*
 * Declares a callback that returns a new Pather.Path to continue along.
 */
using System.IO;

public delegate Pather.Path ContinueOnNewPath();
