/*
 * A typed wrapper over AdaptiveCollectionBase for FileInfoEntry items. Items are keyed by each
 * entry's full path, and entries are disposed as they are removed.
 */
using TalviVel.Common;

namespace TalviVel.Kernel
{
	public sealed class FileInfoEntryCollection: AdaptiveCollectionBase
	{
        #region Construction/Destruction
        public FileInfoEntryCollection()                  // Default constructor.
        {
        }
        #endregion

		#region Indexer Overloads
		public FileInfoEntry this[int index]
		{
			get
			{
                return (FileInfoEntry)base[index];
			}
		}
		public FileInfoEntry this[string referenceKey]
		{
			get
			{
                return (FileInfoEntry)base[referenceKey];
			}
		}
        public new FileInfoEntry Value
        {
            get
            {
                return (FileInfoEntry)base.Value;
            }
        }
		#endregion

		#region Public Implementations
		public void Append(FileInfoEntry entry)
		{
            // The key is the folder, with a trailing slash added by AddSlash, followed by the file
            // name, so two entries for the same file get the same key.
            base.BaseAdd((Conversion.AddSlash(entry.FilePath) + entry.FileName), entry);
		}
		public override void Remove(int index)
		{
            FileInfoEntry  entry = null;

			// PreRemove hands back the removed entry, which is then disposed, so its icon is
			// released and the entry must not be used afterwards.
			entry = (FileInfoEntry)base.PreRemove(index);
            if (entry != null)
            {
                entry.Dispose();
            }
            entry = null;
		}
		public override void Remove(string referenceKey)
		{
            FileInfoEntry  entry = null;

            entry = (FileInfoEntry)base.PreRemove(referenceKey);
            if (entry != null)
            {
                entry.Dispose();
            }
            entry = null;
		}
		#endregion
	}
}
