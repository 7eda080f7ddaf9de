using System;
using System.Collections;

namespace TalviVel.Common
{
	/// <summary>
	/// An ordered list of integers.
	/// </summary>
	public class IntegerCollection : IDisposable
	{
		#region Fields
		private ArrayList m_Items;
		#endregion

		#region Construction/Destruction
		/// <summary>
		/// A collection of <paramref name="count"/> items, each set to <paramref name="initialValue"/>.
		/// </summary>
		public IntegerCollection(int count, int initialValue)
		{
			m_Items = new ArrayList(count);
			for(int i = 0; i < count; i++)
			{
				m_Items.Add(initialValue);
			}
		}

		/// <summary>
		/// Empties the collection.
		/// </summary>
		public void Dispose()
		{
			m_Items.Clear();
			GC.SuppressFinalize(this);
		}
		#endregion

		#region Public Interface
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
		public int this[int index]
		{
			get
			{
				return (int)m_Items[index];
			}
			set
			{
				m_Items[index] = value;
			}
		}

		/// <summary>
		/// Removes the item at a position; the ones after it move down by one.
		/// </summary>
		public void Remove(int index)
		{
			m_Items.RemoveAt(index);
		}
		#endregion
	}
}
