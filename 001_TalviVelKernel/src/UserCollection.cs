using System;
using System.IO;
using TalviVel.Common;

namespace TalviVel.Kernel
{
	/// <summary>
	/// Collection of users.
	/// </summary>
	internal sealed class UserCollection : AdaptiveCollectionBase
	{
		#region Construction

		/// <summary>
		/// Constructs a user collection object
		/// </summary>
		public UserCollection()
		{
		}

		#endregion
		#region Public Interface Methods

		/// <summary>
		/// Access user object
		/// </summary>
		public User this[int index]
		{
			get
			{
				// Delegate
				return (User)base[index];
			}
		}

		/// <summary>
		/// Access user object
		/// </summary>
		public User this[string referenceKey]
		{
			get
			{
				// Delegate
				return (User)base[referenceKey];
			}
		}

		/// <summary>
		/// Access user object at the cursor position
		/// </summary>
		public User Value
		{
			get
			{
				// Delegate
				return (User)base.Value;
			}
		}

		/// <summary>
		/// Appends a user to the end of the user collection
		/// </summary>
		/// <param name="newUser">The new User to append</param>
		public void Append(User newUser) 
		{
			// Valid?
			if(newUser != null) 
			{
				// Add
				base.BaseAdd(newUser.UserId, newUser);
			}
		}

		/// <summary>
		/// Check for a valid user id
		/// </summary>
		/// <param name="newId">The new id to check</param>
		/// <returns>A boolean indicating if the new id can be used</returns>
		public bool UserIdOk(string newId) 
		{
			return(this[newId] == null);
		}

		/// <summary>
		/// Removes a user from the users collection
		/// </summary>
		/// <param name="index">Object to remove</param>
		public override void Remove(int index)
		{
			// Local
			User pRemove = null;

			// Pre-remove
			pRemove = (User)base.PreRemove(index);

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
		/// Removes a user from the users collection
		/// </summary>
		/// <param name="referenceKey">Object to remove</param>
		public override void Remove(string referenceKey)
		{
			// Local
			User pRemove = null;

			// Pre-remove
			pRemove = (User)base.PreRemove(referenceKey);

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
		/// Save list to specified stream file writer object
		/// </summary>
		/// <param name="writer">The stream file writer object</param>
		public void Save(BinaryWriter writer) 
		{
			// Number of users
			writer.Write(base.Count);

			// Loop through them
			base.MoveFirst();

			// While in the mood...
			while(!base.Eof) 
			{
				// Write out user
				this.Value.Save(writer);
 
				// Cycle on...
				base.MoveNext();
			}
		}

		/// <summary>
		/// Reads list from specified stream file reader object
		/// </summary>
		/// <param name="reader">The stream file reader object</param>
		public void Read(BinaryReader reader) 
		{
			// Number of users
			int iUsers = 0;
			int j = 0;
			
			// User
			User tempUser = null; 

			// Clear any existing users
			Clear();

			// Read number of users
			iUsers = reader.ReadInt32();

			// Go ahead and add them to the current collection
			for(j = 0; j < iUsers; j++) 
			{
				// New user
				tempUser = new User(reader);

				// Add
				Append(tempUser);
			}

			// Clear local references
			tempUser = null;
		}

		#endregion
	}
}
