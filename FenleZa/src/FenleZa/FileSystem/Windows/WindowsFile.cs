/*
 * Implements IFile directly over System.IO file calls, reducing the permission model to the
 * ReadOnly attribute and catching exceptions so that failures come back as false, null or
 * read-only. Most progress overloads run the plain operation and report 100 once at the end; only
 * the ranged read reports while it works, by reading in 1024-byte chunks.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace FenleZa.FileSystem.Windows
{
	public class WindowsFile : IFile
	{
		#region IFile Members

		public bool Create(string path, Permission filePermission)
		{
			bool success = false;
			FileStream fs = null;
			try
			{
				// File.Create truncates an existing file; the permission is applied while the
				// stream is still open, and a failure there is swallowed inside SetPermission, so
				// Create still returns true.
				fs = System.IO.File.Create(path);
				SetPermission(path, filePermission);
				success = true;
			}
			catch(Exception)
			{
			}
			finally
			{
				if(fs != null)
				{
					fs.Close();
				}
			}
			
			return success;
		}
		
		public bool Delete(string path)
		{
			try
			{
				System.IO.File.Delete(path);
				return true;
			}
			catch(Exception)
			{
			}

			return false;
		}

		public bool Delete(string path, Progress.ProgressCallback progressUpdater)
		{
			bool success = Delete(path);
			if(progressUpdater != null)
			{
				progressUpdater(100);
			}
			return success;
		}

		public bool Exists(string path)
		{
			return System.IO.File.Exists(path);
		}

		public Permission GetPermission(string path)
		{
			// If the attributes cannot be read, for example for a missing file, the result stays
			// read-only.
			Permission perm = Permission.PERM_READ;
			try
			{
				if((System.IO.File.GetAttributes(path) & FileAttributes.ReadOnly) != FileAttributes.ReadOnly)
				{
					perm |= Permission.PERM_WRITE;
				}
			}
			catch(Exception)
			{
			}
			return perm;
		}

		public void SetPermission(string path, Permission filePermission)
		{
			try
			{
				// Only the ReadOnly flag changes: set without write, cleared with it.
				FileAttributes attributes = System.IO.File.GetAttributes(path);
				System.IO.File.SetAttributes(path, (filePermission & Permission.PERM_WRITE) == 0 ? attributes | FileAttributes.ReadOnly : attributes & ~FileAttributes.ReadOnly);
			}
			catch(Exception)
			{
			}
		}

		public byte[] ReadAllBytes(string path)
		{
			try
			{
				if(System.IO.File.Exists(path))
				{
					return System.IO.File.ReadAllBytes(path);
				}
			}
			catch(Exception)
			{
			}
			return null;
		}

		public byte[] ReadAllBytes(string path, Progress.ProgressCallback progressUpdater)
		{
			byte[] data = null;
			// A missing file gives null, as in the non-progress overload.
			int file_size = System.IO.File.Exists(path) ? (int)new FileInfo(path).Length : 0;
			// A zero-length file also gives null here, whereas ReadAllBytes without progress
			// returns an empty array for it.
			if(file_size > 0)
			{
				data = ReadBytes(path, 0, (uint)file_size);
			}
			if(progressUpdater != null)
			{
				progressUpdater(100);
			}
			return data;
		}

		public byte[] ReadBytes(string path, uint Seek, uint BytesToRead)
		{
			byte[] data = null;
			FileStream fs = null;
			try
			{
				fs = System.IO.File.OpenRead(path);
				fs.Seek(Seek, SeekOrigin.Begin);
				// The length is clamped to what remains after the seek, and a seek past the end
				// gives an empty array: for a 10-byte file, seek 8 and 5 bytes requested give 2
				// bytes.
				uint bytesLeft = (uint)Math.Max(0, fs.Length - fs.Position);
				data = new byte[bytesLeft < BytesToRead ? bytesLeft : BytesToRead];
				fs.Read(data, 0, data.Length);
			}
			catch(Exception)
			{
			}
			finally
			{
				if(fs != null)
				{
					fs.Close();
				}
			}
			return data;
		}

		public byte[] ReadBytes(string path, uint Seek, uint BytesToRead, Progress.ProgressCallback progressUpdater)
		{
			int offs = 0;
			ProgressElement elem = new ProgressElement(0, (int)BytesToRead);
			try
			{
				List<byte> data = new List<byte>((int)BytesToRead);
				while(offs < BytesToRead)
				{
					// Each chunk reopens the file through ReadBytes, so a request for 2500 bytes
					// is read as 1024, 1024 and 452. The offset advances by the chunk size asked
					// for, so a short chunk near the end of the file still ends the loop on time
					// and the result is just shorter.
					int actBytes = ((int)BytesToRead - offs > 1024) ? 1024 : (int)BytesToRead - offs;
					byte[] actDatas = ReadBytes(path, Seek + (uint)offs, (uint)actBytes);
					if(actDatas != null)
					{
						data.AddRange(actDatas);
						offs += actBytes;
						elem.Update(offs);
						if(progressUpdater != null)
						{
							progressUpdater(elem.CurrentProgress);
						}
					}
					else
					{
						return null;
					}
				}
				return data.ToArray();
			}
			catch(Exception)
			{
			}
			return null;
		}

		public bool WriteAllBytes(string path, byte[] data)
		{
			try
			{
				if((data == null) || (data.Length == 0))
					return false;

				System.IO.File.WriteAllBytes(path, data);
			}
			catch(Exception)
			{
				return false;
			}
			return true;
		}

		public bool WriteAllBytes(string path, byte[] data, Progress.ProgressCallback progressUpdater)
		{
			bool success = WriteAllBytes(path, data);
			if(progressUpdater != null)
			{
				progressUpdater(100);
			}
			return success;
		}

		public bool WriteBytes(string path, byte[] data, uint Seek)
		{
			try
			{
				if((data == null) || (data.Length == 0))
					return false;

				// OpenOrCreate neither truncates nor recreates the file, so bytes outside the
				// written range are kept and the file only grows when data reaches past its end.
				using (FileStream fs = new FileStream(path, FileMode.OpenOrCreate))
				{
					BinaryWriter bw = new BinaryWriter(fs);
					bw.Seek((int)Seek, SeekOrigin.Begin);
					bw.Write(data);
					bw.Close();
				}
			}
			catch(Exception)
			{
				return false;
			}
			return true;
		}

		public bool WriteBytes(string path, byte[] data, uint Seek, Progress.ProgressCallback progressUpdater)
		{
			bool success = WriteBytes(path, data, Seek);
			if(progressUpdater != null)
			{
				progressUpdater(100);
			}
			return success;
		}
	
		public string DirectoryPathSeparator
		{
			get
			{
				return new string(System.IO.Path.DirectorySeparatorChar, 1);
			}
		}
		
		#endregion
	}
}
