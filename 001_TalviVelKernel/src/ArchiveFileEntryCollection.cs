/*
 * Keyed collection of ArchiveFileEntry objects built on AdaptiveCollectionBase. The key is the
 * entry's folder and name joined with AddSlash. Removing an entry disposes it. WriteContent and
 * ReadContent store the collection as an Int32 count followed by each entry's Save/Load record.
 */
namespace TalviVel.Kernel
{
	using System;
	using System.IO;
	using TalviVel.Common;

	internal sealed class ArchiveFileEntryCollection : AdaptiveCollectionBase {

		public ArchiveFileEntryCollection()
		{
		}

		#region Properties...
		public ArchiveFileEntry this[int index] 
		{
			get { return (ArchiveFileEntry) base[index]; }
		}

		public ArchiveFileEntry this[string referenceKey] 
		{
			get { return (ArchiveFileEntry) base[referenceKey]; }
		}

		public ArchiveFileEntry Value
		{
			get { return (ArchiveFileEntry) base.Value; }
		}
		#endregion
		#region Methods...
		public void Append(ArchiveFileEntry entry) 
		{
			base.BaseAdd(Conversion.AddSlash(entry.OriginalPath) + entry.OriginalName, entry);
		}

		public override void Remove(int index) 
		{
			ArchiveFileEntry entry = null;

			// PreRemove hands back the removed entry. Disposing it closes any open viewer and
			// deletes its temporary copy.
			entry = (ArchiveFileEntry) base.PreRemove(index);
			if (entry != null) 
			{
				entry.Dispose();
			}
			entry = null;
		}
		
		public override void Remove(string referenceKey) 
		{
			ArchiveFileEntry entry = null;

			entry = (ArchiveFileEntry) base.PreRemove(referenceKey);
			if (entry != null) 
			{
				entry.Dispose();
			}
			entry = null;
		}
		
		public void WriteContent(BinaryWriter writer)
		{
			writer.Write(this.Count);
			// Walks the collection with its own cursor, so any position a caller held is lost
			// after writing.
			this.MoveFirst();

			while (!this.Eof)
			{
				this.Value.Save(writer);
				this.MoveNext();
			}
		}

		public void ReadContent(BinaryReader reader)
		{
			ArchiveFileEntry newEntry = null;
			int recordCount = 0;
			int i = 0;

			// Cleared first so the loaded entries replace the current ones instead of being added
			// to them.
			this.Clear();
			GC.Collect();
	
			recordCount = reader.ReadInt32();
			for (i = 0; i < recordCount; i++) 
			{
				newEntry = new ArchiveFileEntry();
				newEntry.Load(reader);
				this.Append(newEntry);
			}
		}
		#endregion
	}
}
