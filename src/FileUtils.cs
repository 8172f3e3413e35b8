/*
 * Recursively copies the files and subdirectories of a source directory into a destination
 * directory, overwriting files of the same name. Before each overwrite, three helpers clear the
 * destination file's read-only, system and hidden flags, and skip a file that does not exist yet.
 */
using System.IO;

namespace Jalberia.Hippocrates.LiveUpdate
{
	public sealed class FileUtils
	{
		/// <summary>
		/// aDestDir must already exist, since only subdirectories are created here.
		/// </summary>
		public static void Copy(string aSourceDir, string aDestDir)
		{
			string [] fileNames = Directory.GetFiles(aSourceDir);
			string [] dirNames = Directory.GetDirectories(aSourceDir);

			FileInfo fileInfo;
			foreach (string fileName in fileNames)
			{
				fileInfo = new FileInfo (fileName);
				// Flags are cleared first because overwriting a read-only or hidden destination
				// file makes File.Copy fail.
				ClearReadOnlyAttribute (aDestDir + "\\" + fileInfo.Name);
				ClearSystemAttribute (aDestDir + "\\" + fileInfo.Name);
				ClearHiddenAttribute (aDestDir + "\\" + fileInfo.Name);
				File.Copy (fileName, aDestDir + "\\" + fileInfo.Name, true);
			}

			DirectoryInfo dirInfo;
			foreach (string dirName in dirNames)
			{
				dirInfo = new DirectoryInfo (dirName);
				// Creating the subdirectory before recursing gives the recursive call the existing
				// destination it needs.
				Directory.CreateDirectory (aDestDir + "\\" + dirInfo.Name);
				Copy (dirName, aDestDir + "\\" + dirInfo.Name);
			}
		}


		private static void ClearReadOnlyAttribute (string aFileName)
		{
			// A destination file that is not there yet throws FileNotFoundException, which is
			// ignored.
			try
			{
				FileAttributes fileAttributes = File.GetAttributes (aFileName);
				if ((fileAttributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
				{
					// XOR turns the bit off because the check proved it set, e.g. ReadOnly|Archive
					// becomes Archive.
					fileAttributes = fileAttributes ^ FileAttributes.ReadOnly;
					File.SetAttributes (aFileName, fileAttributes);
				}
			}
			catch (FileNotFoundException)
			{
			}
		}


		/// <summary>
		/// Same pattern as ClearReadOnlyAttribute, for the System flag.
		/// </summary>
		private static void ClearSystemAttribute (string aFileName)
		{
			try
			{
				FileAttributes fileAttributes = File.GetAttributes (aFileName);
				if ((fileAttributes & FileAttributes.System) == FileAttributes.System)
				{
					fileAttributes = fileAttributes ^ FileAttributes.System;
					File.SetAttributes (aFileName, fileAttributes);
				}
			}
			catch (FileNotFoundException)
			{
			}
		}


		/// <summary>
		/// Same pattern, for the Hidden flag.
		/// </summary>
		private static void ClearHiddenAttribute (string aFileName)
		{
			try
			{
				FileAttributes fileAttributes = File.GetAttributes (aFileName);
				if ((fileAttributes & FileAttributes.Hidden) == FileAttributes.Hidden)
				{
					fileAttributes = fileAttributes ^ FileAttributes.Hidden;
					File.SetAttributes (aFileName, fileAttributes);
				}
			}
			catch (FileNotFoundException)
			{
			}
		}
	}
}
