/*
 * Adapts a disc image reached through static SDS native calls to IFile, turning status codes and
 * caught exceptions into false, null, zero or PERM_READ. Each operation first calls SDS.OpenDisc
 * with the path and gives up if that fails. Progress overloads register the callback on SDS around
 * the plain call and clear it afterwards, so the callback is shared static state rather than a
 * parameter. Name lookups walk a directory listing with repeated getEntry calls, and ranged writes
 * rebuild the whole entry in memory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using FenleZa.FileSystem.DOS;

namespace FenleZa.FileSystem.SDS
{
	public class SDSFile : IFile
	{
		#region File Members

		public bool Create(string path, Permission filePermission)
		{
			if(SDS.OpenDisc(path))
			{
				try
				{
					// An entry is created by writing zero bytes from a null pointer, and only
					// STATUS_OK counts as success.
					DOSStatus ds = (DOSStatus)SDS.writeEntry(path, IntPtr.Zero, 0);
					if (ds == DOSStatus.STATUS_OK)
					{
						return true;
					}
				}
				catch(Exception)
				{
				}
			}

			return false;
		}

		public bool Delete(string path)
		{
			if(SDS.OpenDisc(path))
			{
				try
				{
					DOSStatus ds = (DOSStatus)SDS.removeEntry(path);
					if (ds == DOSStatus.STATUS_OK)
					{
						return true;
					}
				}
				catch(Exception)
				{
				}
			}
			return false;
		}

		public bool Delete(string path, Progress.ProgressCallback progressUpdater)
		{
			// Clearing the callback afterwards keeps later calls that have no progress callback
			// from reporting to this one.
			SDS.setProgressCallback(progressUpdater);
			bool success = Delete(path);
			SDS.setProgressCallback(null);
			return success;
		}

		public bool Exists(string path)
		{
			if(SDS.OpenDisc(path))
			{
				string fileName = GetFileName(path);

				StringBuilder name = new StringBuilder(16);
				byte attributes = 0;
				byte fileSystemType;
				uint size = 0;
				try
				{
					// The first getEntry call names the parent directory; later calls pass an
					// empty path and each yields another entry, until the name matches or the
					// status stops being OK.
					DOSStatus ds = (DOSStatus)SDS.getEntry(GetFilePath(path), name, out attributes, out fileSystemType, out size);
					while((ds == DOSStatus.STATUS_OK) && (name.ToString() != fileName))
					{
						ds = (DOSStatus)SDS.getEntry("", name, out attributes, out fileSystemType, out size);
					}
					if (ds == DOSStatus.STATUS_OK)
					{
						return true;
					}
					else if ((DOSStatus.STATUS_NOTFOUND == ds) || (DOSStatus.STATUS_NOTADIRECTORY == ds))
					{
						return false;
					}
				}
				catch(Exception)
				{
				}
			}
			return false;
		}

		public Permission GetPermission(string path)
		{
			Permission permission = Permission.PERM_READ;
			if(SDS.OpenDisc(path))
			{
				StringBuilder name = new StringBuilder(16);
				byte attributes = 0;
				byte fileSystemType;
				uint size = 0;
				try
				{
					// Unlike Exists, the full path goes to a single getEntry call, and the
					// returned fileSystemType byte is cast straight to Permission.
					DOSStatus ds = (DOSStatus)SDS.getEntry(path, name, out attributes, out fileSystemType, out size);
					if (ds == DOSStatus.STATUS_OK)
					{
						permission = (Permission)fileSystemType;
					}
				}
				catch(Exception)
				{
				}
			}
			return permission;
		}

		public void SetPermission(string path, Permission filePermission)
		{
			throw new Exception("SDS does not support permission setting!");
		}

		public byte[] ReadAllBytes(string path)
		{
			byte[] data = null;
			// A missing entry and an empty one both give size 0, so no read happens and null is
			// returned.
			uint file_size = GetFileSize(path);
			if(file_size > 0)
			{
				data = ReadBytes(path, 0, file_size);
			}
			return data;
		}

		public byte[] ReadAllBytes(string path, Progress.ProgressCallback progressUpdater)
		{
			SDS.setProgressCallback(progressUpdater);
			byte[] data = ReadAllBytes(path);
			SDS.setProgressCallback(null);
			return data;
		}

		public byte[] ReadBytes(string path, uint seek, uint bytesToRead, Progress.ProgressCallback progressUpdater)
		{
			SDS.setProgressCallback(progressUpdater);
			byte[] data = ReadBytes(path, seek, bytesToRead);
			SDS.setProgressCallback(null);
			return data;
		}

		public byte[] ReadBytes(string path, uint offset, uint bytesToRead)
		{
			byte[] data = null;
			IntPtr dataptr = IntPtr.Zero;
			if(SDS.OpenDisc(path))
			{
				try
				{
					// The unmanaged buffer holds bytesToRead bytes; on OK all of them are copied,
					// so the returned array always has the requested length, and the finally block
					// frees the buffer on every path.
					dataptr = Marshal.AllocHGlobal((int)bytesToRead);
					DOSStatus ds = (DOSStatus)SDS.readEntry(path, dataptr, offset, bytesToRead);
					if (ds == DOSStatus.STATUS_OK)
					{
						data = new byte[bytesToRead];
						Marshal.Copy(dataptr, data, 0, (int)bytesToRead);
					}
				}
				catch(Exception)
				{
				}
				finally
				{
					Marshal.FreeHGlobal(dataptr);
				}
			}
			return data;
		}

		public bool WriteAllBytes(string path, byte[] data, Progress.ProgressCallback progressUpdater)
		{
			SDS.setProgressCallback(progressUpdater);
			bool success = WriteAllBytes(path, data);
			SDS.setProgressCallback(null);
			return success;
		}

		public bool WriteAllBytes(string path, byte[] data)
		{
			IntPtr dataPtr = IntPtr.Zero;
			if(SDS.OpenDisc(path))
			{
				try
				{
					// Null or empty data is refused, so this method cannot empty an entry; Create
					// writes zero bytes instead.
					if((data == null) || (data.Length == 0))
						return false;

					dataPtr = Marshal.AllocHGlobal(data.Length);
					Marshal.Copy(data, 0, dataPtr, data.Length);
					DOSStatus ds = (DOSStatus)SDS.writeEntry(path, dataPtr, (uint)data.Length);
					if (ds == DOSStatus.STATUS_OK)
					{
						return true;
					}
				}
				catch(Exception)
				{
				}
				finally
				{
					Marshal.FreeHGlobal(dataPtr);
				}
			}
			return false;
		}

		public bool WriteBytes(string path, byte[] data, uint seek, Progress.ProgressCallback progressUpdater)
		{
			SDS.setProgressCallback(progressUpdater);
			bool success = WriteBytes(path, data, seek);
			SDS.setProgressCallback(null);
			return success;
		}

		public bool WriteBytes(string path, byte[] data, uint seek)
		{
			if(SDS.OpenDisc(path))
			{
				try
				{
					if((data == null) || (data.Length == 0))
						return false;
					
					// The whole entry is rebuilt in memory, with the old contents first and then
					// data overwriting from seek. For a 10-byte entry, seek 12 and 3 bytes of
					// data, the stream grows to 15 bytes with positions 10 and 11 zero-filled.
					MemoryStream ms = new MemoryStream();
					if(Exists(path))
					{
						byte[] olddata = ReadAllBytes(path);
						if(olddata != null)
						{
							ms.Write(olddata, 0, olddata.Length);
						}
					}
					BinaryWriter bw = new BinaryWriter(ms);
					bw.Seek((int)seek, SeekOrigin.Begin);
					bw.Write(data);
					bool success = WriteAllBytes(path, ms.ToArray());
					bw.Close();
					return success;
				}
				catch(Exception)
				{
					return false;
				}
			}
			return false;
		}

		public string DirectoryPathSeparator
		{
			get
			{
				return SDSPath.GetPathSeparator();
			}
		}

		#endregion

		#region Utility

		protected uint GetFileSize(string path)
		{
			if(SDS.OpenDisc(path))
			{
				string fileName = GetFileName(path);

				StringBuilder name = new StringBuilder(16);
				byte attributes = 0;
				byte fileSystemType;
				uint size = 0;
				try
				{
					// Same name scan as Exists, returning the size reported with the matching
					// entry; any failure gives 0.
					DOSStatus ds = (DOSStatus)SDS.getEntry(GetFilePath(path), name, out attributes, out fileSystemType, out size);
					while((ds == DOSStatus.STATUS_OK) && (name.ToString() != fileName))
					{
						ds = (DOSStatus)SDS.getEntry("", name, out attributes, out fileSystemType, out size);
					}
					if (ds == DOSStatus.STATUS_OK)
					{
						return size;
					}
				}
				catch(Exception)
				{
				}
			}
			return 0;
		}

		protected string GetFileName(string path)
		{
			// Empty segments are dropped, so trailing or doubled separators still yield the last
			// real name, and an empty path gives an empty string.
			string[] splittedPath = path.Split(DirectoryPathSeparator.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			if((splittedPath != null) && (splittedPath.Length > 0))
			{
				return splittedPath[splittedPath.Length - 1];
			}
			return string.Empty;
		}

		protected string GetFilePath(string path)
		{
			string[] splittedPath = path.Split(DirectoryPathSeparator.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			// A single segment means a top-level file and gives an empty string; otherwise the
			// last segment and one separator character are cut from the end, so x<sep>y<sep>z.txt
			// gives x<sep>y.
			if ((splittedPath != null) && (splittedPath.Length > 1))
			{
				string fileName = splittedPath[splittedPath.Length - 1];
				return path.Remove(path.Length - (fileName.Length + 1));
			}
			return string.Empty;
		}

		#endregion
	}
}
