using System;
using System.Collections.Generic;
using System.IO;

namespace GALRARIX.CommonClasses
{
	/// <summary>
	/// File access for the storages. Folder and file handles are their full paths, passed around as
	/// object; a path string is accepted wherever a handle is.
	/// </summary>
	public static class FileIoHelper
	{
		/// <summary>
		/// The app's own folder (Constants.DbFolder, the personal folder; on Linux $HOME/Documents),
		/// created if missing, since an absent one would give an empty path.
		/// </summary>
		public static object GetLocalFolder()
		{
			return Environment.GetFolderPath(Constants.DbFolder, Environment.SpecialFolderOption.Create);
		}

		public static object GetOrCreateSubfolder(object parent, string name)
		{
			var path = Path.Combine((string)parent, name);
			Directory.CreateDirectory(path);
			return path;
		}

		public static string GetFolderPath(object folder)
		{
			return (string)folder;
		}

		public static string GetFilePath(object file)
		{
			return (string)file;
		}

		public static IEnumerable<object> GetFolderFiles(object folder)
		{
			return Directory.GetFiles((string)folder);
		}

		/// <summary>
		/// A full path as name is checked as it is.
		/// </summary>
		public static bool FileExists(object folder, string name)
		{
			return File.Exists(Path.Combine((string)folder, name));
		}

		public static void CopyFile(object folder, object file, string newName)
		{
			File.Copy((string)file, Path.Combine((string)folder, newName), true);
		}

		public static void DeleteFile(object file)
		{
			File.Delete((string)file);
		}

		public static void DeleteAllFiles(object folder)
		{
			foreach (var file in Directory.GetFiles((string)folder))
				File.Delete(file);
		}

		public static object OpenOrCreateFile(object folder, string name)
		{
			var path = Path.Combine((string)folder, name);
			if (!File.Exists(path))
				File.WriteAllBytes(path, new byte[0]);
			return path;
		}

		public static void WriteFileContents(object file, byte[] data)
		{
			File.WriteAllBytes((string)file, data);
		}
	}
}
