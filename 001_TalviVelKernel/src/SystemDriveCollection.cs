/*
 * Keeps SystemDrive objects keyed by drive letter, and can fill itself from the machine's logical
 * drives or from a binary stream. Removing an entry disposes the removed drive. Save, Load and
 * ToString share one layout: a count, then letter, name, file system and serial number for each
 * drive.
 */
using System;
using System.IO;
using TalviVel.Common;

namespace TalviVel.Kernel
{
	internal sealed class SystemDriveCollection : AdaptiveCollectionBase
	{
		public SystemDriveCollection()
		{
		}

		public new SystemDrive this[int index]
		{
			get
			{
				return (SystemDrive)base[index];
			}
		}
		public new SystemDrive this[string referenceKey]
		{
			get
			{
				return (SystemDrive)base[referenceKey];
			}
		}
		public new SystemDrive Value
		{
			get
			{
				return (SystemDrive)base.Value;
			}
		}

		/// <summary>
		/// A null drive is ignored. The drive letter becomes the lookup key for the string indexer.
		/// </summary>
		public void Append(SystemDrive newDrive)
		{
			if(newDrive != null)
			{
				base.BaseAdd(newDrive.DriveLetter, newDrive);
			}
		}

		public override void Remove(int index)
		{
			SystemDrive drive = null;

			drive = (SystemDrive)base.PreRemove(index);
			if(drive != null)
			{
				drive.Dispose();
			}
			drive = null;
		}

		public override void Remove(String referenceKey)
		{
			SystemDrive drive = null;

			drive = (SystemDrive)base.PreRemove(referenceKey);
			if(drive != null)
			{
				drive.Dispose();
			}
			drive = null;
		}

		public void Populate()
		{
			string[] drives = null;
            
			// Get a list of the drives
			this.Clear();
			drives = Environment.GetLogicalDrives(); 

			// Add each drive to the collection
			foreach (string drive in drives)
			{
				// A drive whose details cannot be read is skipped, so the remaining drives are
				// still added.
				try
				{
					this.Append(new SystemDrive(drive));
				}
				catch
				{
				}
			}

			// Clear the drive list
			Array.Clear(drives, 0, drives.Length);
			drives = null;
		}

		public void Save(BinaryWriter writer)
		{
			writer.Write(this.Count);
			// Walks with the collection's own cursor, so Value moves along with it. Load must read
			// an Int32 count, then three strings and an Int64 per drive, in this same order.
			base.MoveFirst();
			while(!base.Eof)
			{
				writer.Write(this.Value.DriveLetter);
				writer.Write(this.Value.DriveName);
				writer.Write(this.Value.FileSystem);
				writer.Write(this.Value.SerialNumber);
				base.MoveNext();
			}
		}

		public void Load(BinaryReader reader)
		{
			int iCount = 0;
			int i = 0;
			SystemDrive drv = null;

			this.Clear();
			iCount = reader.ReadInt32();
			for(i = 0; i < iCount; i++)
			{
				drv = new SystemDrive(reader.ReadString(), reader.ReadString(), reader.ReadString(), 
					reader.ReadInt64());
				this.Append(drv);
			}
			drv = null;
		}

		/// <summary>
		/// Gives the same fields as Save as text, each followed by a semicolon. For example, one
		/// drive C:\ named Data on NTFS with serial 305419896 gives 1;C:\;Data;NTFS;305419896;.
		/// </summary>
		public override string ToString()
		{
			string strResult = string.Empty;

			strResult = this.Count.ToString() + ";";

			base.MoveFirst();
			while(!base.Eof)
			{
				strResult = strResult + this.Value.DriveLetter + ";";
				strResult = strResult + this.Value.DriveName + ";";
				strResult = strResult + this.Value.FileSystem + ";";
				strResult = strResult + this.Value.SerialNumber + ";";
				base.MoveNext();
			}
			return strResult;
		}
	}
}
