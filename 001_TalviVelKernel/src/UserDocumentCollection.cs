using System;
using System.IO;
using TalviVel.Common;

namespace TalviVel.Kernel
{
	/// <summary>
	/// Collection of the documents of a user
	/// </summary>
    internal sealed class UserDocumentCollection : AdaptiveCollectionBase
	{
		#region Construction

		/// <summary>
		/// Constructs a user document collection object
		/// </summary>
		public UserDocumentCollection()
		{
		}

		#endregion
		#region Public Interface Methods

		/// <summary>
		/// Access document object
		/// </summary>
		public UserDocument this[int index]
		{
			get
			{
				// Delegate
				return (UserDocument)base[index];
			}
		}

		/// <summary>
		/// Access document object
		/// </summary>
		public UserDocument this[string referenceKey]
		{
			get
			{
				// Delegate
				return (UserDocument)base[referenceKey];
			}
		}

		/// <summary>
		/// Access document object at the cursor position
		/// </summary>
		public UserDocument Value
		{
			get
			{
				// Delegate
				return (UserDocument)base.Value;
			}
		}

		/// <summary>
		/// Appends a new document to the Document collection
		/// </summary>
		/// <param name="newDocument">The new document to append</param>
		public void Append(UserDocument newDocument) 
		{
			// Valid?
			if(newDocument != null) 
			{
				// Add
				base.BaseAdd(newDocument.DocumentId, newDocument);
			}
		}

		/// <summary>
		/// Removes a document from the document collection
		/// </summary>
		/// <param name="index">Index object to remove</param>
		public override void Remove(int index)
		{
			// Local
			UserDocument pRemove = null;

			// Pre-remove
			pRemove = (UserDocument)base.PreRemove(index);

			// Valid?
			if(pRemove != null) 
			{
				// Remove
				pRemove.Dispose();
			}

			// Clear out local reference
			pRemove = null;
		}

		/// <summary>
		/// Removes a document from the document collection
		/// </summary>
		/// <param name="referenceKey">Reference object to remove</param>
		public override void Remove(string referenceKey)
		{
			// Local
			UserDocument pRemove = null;

			// Pre-remove
			pRemove = (UserDocument)base.PreRemove(referenceKey);

			// Valid?
			if(pRemove != null) 
			{
				// Remove
				pRemove.Dispose();

			}

			// Clear out local reference
			pRemove = null;
		}

		/// <summary>
		/// Save collection to specified stream file writer object
		/// </summary>
		/// <param name="writer">The stream file writer object</param>
		public void Save(BinaryWriter writer) 
		{
			// Write out count
			writer.Write(base.Count);

			// Write out data
			base.MoveFirst();
			while(!base.Eof) 
			{
				// Write out
				this.Value.Save(writer);

				// Cycle on
				base.MoveNext();
			}
		}

		/// <summary>
		/// Reads collection from specified stream file reader object
		/// </summary>
		/// <param name="reader">The stream file reader object</param>
		public void Read(BinaryReader reader) 
		{
			// Local
			int iCount = 0;
			int j = 0;
			UserDocument pNew = null;

			// Clear collection
			Clear();

			// Read number of objects
			iCount = reader.ReadInt32();

			// Begin reading...
			for(j = 0; j < iCount; j ++) 
			{
				// Allocate new
				pNew = new UserDocument(reader);

				// Add
				Append(pNew);
			}

			// Release
			pNew = null;
		}

		#endregion
	}
}
