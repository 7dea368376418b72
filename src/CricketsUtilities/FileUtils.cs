/*
 * Thin wrappers over System.IO's File and Directory that check existence before acting. The
 * listing methods return null rather than throwing when the directory is absent, and can strip the
 * directory prefix so only entry names remain. The delete methods do nothing when the target is
 * missing.
 */
using UnityEngine;
using System.IO;

namespace CricketsUtilities {
	/// <summary>
	/// File utility meant to consolidate most File/Directory operations into the standard C# Utilities
	/// </summary>
	public static class FileUtils {

		/// <summary>
		/// Determines if a directory exists at a given path
		/// </summary>
		public static bool DirectoryExists(string path) {
			return Directory.Exists(path);
		}

		/// <summary>
		/// Determines if a file exists at a given path
		/// </summary>
		public static bool FileExists(string path) {
			return File.Exists(path);
		}

		/// <summary>
		/// Given a known directory, this function locates all the file names within it.
		/// </summary>
		/// <returns>The file names, plus their paths.</returns>
		/// <param name="dirPath">Directory path.</param>
		public static string[] GetFileNames(string dirPath, bool removePaths= false) {
			// Stays null when dirPath does not exist, so callers must test for null as well as for
			// an empty array.
			string[] retArray= null;

			if(DirectoryExists(dirPath)) {
				retArray= Directory.GetFiles(dirPath);

				// Remove the inclusion of the Dir paths, for ways that preferer strings
				if(removePaths && retArray != null) {
					for(int i= 0; i<retArray.Length; i++) {
						// Cuts the length of dirPath minus any trailing separators, then the next
						// step drops the separator left at the front: with dirPath "Data/",
						// "Data/a.txt" becomes "/a.txt" and then "a.txt".
						retArray[i]= retArray[i].Substring(dirPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar).Length);

						if(retArray[i].Length > 1) {
							retArray[i]= retArray[i].Substring(1);
						}
					}
				}
			}

			return retArray;
		}

		/// <summary>
		/// Find all subdirectories given a host directory. Basically, just a directory wrapper that's not near as effective as the original command.
		/// </summary>
		/// <returns>The subdirectories.</returns>
		/// <param name="dirPath">Directory path.</param>
		public static string[] GetSubdirectories(string dirPath, bool justNames= false) {
			string[] retArray= null;

			if(DirectoryExists(dirPath)) {
				retArray= Directory.GetDirectories(dirPath);

				// Remove the inclusion of the Dir paths, for ways that preferer strings
				if(justNames && retArray != null) {
					for(int i= 0; i<retArray.Length; i++) {
						// Same prefix stripping as GetFileNames, so "Data/Sub" listed under "Data"
						// comes back as "Sub".
						retArray[i]= retArray[i].Substring(dirPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar).Length);

						if(retArray[i].Length > 1) {
							retArray[i]= retArray[i].Substring(1);
						}
					}
				}
			}

			return retArray;
		}

		/// <summary>
		/// Deletes a file.
		/// </summary>
		/// <param name="path">Path.</param>
		public static void DeleteFile(string path) {
			if(FileExists(path)) {
				File.Delete(path);
			}
		}

		/// <summary>
		/// Deletes a directory.
		/// </summary>
		/// <param name="path">Path.</param>
		public static void DeleteDirectory(string path) {
			if(DirectoryExists(path)) {
				// Directory.Delete without the recursive flag removes only an empty directory; one
				// with contents makes it throw an IOException.
				Directory.Delete(path);
			}
		}
	}
}
