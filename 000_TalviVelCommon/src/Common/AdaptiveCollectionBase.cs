using System;
using System.Collections;

namespace TalviVel.Common
{
	/// <summary>
	/// An ordered, keyed collection with one shared cursor. Subclasses add items with BaseAdd and
	/// override Remove to dispose what they take out with PreRemove.
	/// </summary>
	public abstract class AdaptiveCollectionBase : IDisposable
	{
		#region Fields
		private ArrayList m_Items = new ArrayList();
		private ArrayList m_Keys = new ArrayList();
		private int m_Cursor = 0;
		#endregion

		#region Construction/Destruction
		/// <summary>
		/// An empty collection.
		/// </summary>
		protected AdaptiveCollectionBase()
		{
		}

		/// <summary>
		/// Removes every item through Remove, so a subclass disposes them.
		/// </summary>
		public void Dispose()
		{
			Clear();
			GC.SuppressFinalize(this);
		}
		#endregion

		#region Cursor
		/// <summary>
		/// Puts the cursor on the first item.
		/// </summary>
		public void MoveFirst()
		{
			m_Cursor = 0;
		}

		/// <summary>
		/// Moves the cursor to the next item.
		/// </summary>
		public void MoveNext()
		{
			if(m_Cursor < m_Items.Count)
			{
				m_Cursor++;
			}
		}

		/// <summary>
		/// True when the cursor is past the last item (at once when the collection is empty).
		/// </summary>
		public bool Eof
		{
			get
			{
				return m_Cursor >= m_Items.Count;
			}
		}

		/// <summary>
		/// The item at the cursor, or null past the end.
		/// </summary>
		public object Value
		{
			get
			{
				return this.Eof ? null : m_Items[m_Cursor];
			}
		}
		#endregion

		#region Items
		/// <summary>
		/// The number of items.
		/// </summary>
		public int Count
		{
			get
			{
				return m_Items.Count;
			}
		}

		/// <summary>
		/// The item at a position.
		/// </summary>
		public object this[int index]
		{
			get
			{
				return m_Items[index];
			}
		}

		/// <summary>
		/// The item with a key, or null for a key the collection doesn't hold.
		/// </summary>
		public object this[string key]
		{
			get
			{
				int index = m_Keys.IndexOf(key);
				return index < 0 ? null : m_Items[index];
			}
		}

		/// <summary>
		/// Removes every item through Remove.
		/// </summary>
		public void Clear()
		{
			int i = 0;

			for(i = m_Items.Count - 1; i >= 0; i--)
			{
				Remove(i);
			}
			m_Items.Clear();
			m_Keys.Clear();
			m_Cursor = 0;
		}

		/// <summary>
		/// Removes the item at a position.
		/// </summary>
		public virtual void Remove(int index)
		{
			PreRemove(index);
		}

		/// <summary>
		/// Removes the item with a key.
		/// </summary>
		public virtual void Remove(string key)
		{
			PreRemove(key);
		}

		/// <summary>
		/// Appends an item under a key; a key already held is replaced in its place.
		/// </summary>
		protected void BaseAdd(string key, object item)
		{
			int index = m_Keys.IndexOf(key);

			if(index < 0)
			{
				m_Keys.Add(key);
				m_Items.Add(item);
			}
			else
			{
				m_Items[index] = item;
			}
		}

		/// <summary>
		/// Takes the item at a position out and returns it, or null for a position out of range,
		/// without disposing it.
		/// </summary>
		protected object PreRemove(int index)
		{
			object item = null;

			if(index >= 0 && index < m_Items.Count)
			{
				item = m_Items[index];
				m_Items.RemoveAt(index);
				m_Keys.RemoveAt(index);
				if(index < m_Cursor)
				{
					m_Cursor--;
				}
			}
			return item;
		}

		/// <summary>
		/// Takes the item with a key out and returns it, or null for a key not held, without
		/// disposing it.
		/// </summary>
		protected object PreRemove(string key)
		{
			return PreRemove(m_Keys.IndexOf(key));
		}
		#endregion
	}
}
