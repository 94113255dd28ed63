/*
 * Implements IDirectory over System.IO.Directory and reports failures as false instead of
 * exceptions; the root directory is only stored, and none of these methods use it.
 */
using System;
using System.IO;

namespace FenleZa.FileSystem.Windows
{
	public class WindowsDirectory : IDirectory
	{
		private string m_RootDirectory = null;

		#region IDirectory Members

		public bool CreateDirectory(string path)
		{
			try
			{
				System.IO.Directory.CreateDirectory(path);
				return true;
			}
			catch(Exception)
			{
			}
			return false;
		}

		public bool DeleteDirectory(string path)
		{
			try
			{
				// The non-recursive delete throws for a directory that still has contents, so that
				// case returns false.
				System.IO.Directory.Delete(path);
				return true;
			}
			catch(Exception)
			{
			}
			return false;
		}

		public bool DeleteDirectory(string path, bool recursive)
		{
			try
			{
				System.IO.Directory.Delete(path, recursive);
				return true;
			}
			catch(Exception)
			{
			}
			return false;
		}

		public bool DeleteDirectory(string path, bool recursive, Progress.ProgressCallback progressUpdater)
		{
			// Progress is reported once, as 100, after the delete, whether or not it succeeded.
			bool success = DeleteDirectory(path, recursive);
			if(progressUpdater != null)
			{
				progressUpdater(100);
			}
			return success;
		}
		
		public bool Exists(string path)
		{
			return System.IO.Directory.Exists(path);
		}

		public Entry[] GetFileSystemEntries(string path)
		{
			if(System.IO.Directory.Exists(path))
			{
				string[] entries = System.IO.Directory.GetFileSystemEntries(path);
				// A missing or empty directory gives null rather than an empty array.
				if((entries != null) && (entries.Length > 0))
				{
					Entry[] e = new Entry[entries.Length];
					int j = 0;
					foreach(string s in entries)
					{
						EntryType entryType = EntryType.ENTRY_FILE;
						Permission entryPermission = Permission.PERM_READ;
						// DirectoryInfo is used for files too, only to read attributes; every
						// entry gets PERM_READ, plus PERM_WRITE unless ReadOnly is set.
						DirectoryInfo di = new DirectoryInfo(s);
						if((di.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
						{
							entryType = EntryType.ENTRY_DIRECTORY;
						}
						if((di.Attributes & FileAttributes.ReadOnly) != FileAttributes.ReadOnly)
						{
							entryPermission |= Permission.PERM_WRITE;
						}
						string entryName = System.IO.Path.GetFileName(s);
						e[j++] = new Entry(entryName, entryType, entryPermission);
					}
					return e;
				}
			}
			return null;
		}

		public string RootDirectory
		{
			get
			{
				return m_RootDirectory;
			}
			set
			{
				m_RootDirectory = value;
			}
		}

		#endregion
	}
}
