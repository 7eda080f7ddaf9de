using System;
using System.Collections;

namespace TalviVel.Common
{
	/// <summary>
	/// An ordered list of strings.
	/// </summary>
	public class StringCollection : IEnumerable, IDisposable
	{
		#region Fields
		private ArrayList m_Items = new ArrayList();
		#endregion

		#region Construction/Destruction
		/// <summary>
		/// An empty collection.
		/// </summary>
		public StringCollection()
		{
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
		/// The number of strings.
		/// </summary>
		public int Count
		{
			get
			{
				return m_Items.Count;
			}
		}

		/// <summary>
		/// The string at a position.
		/// </summary>
		public string this[int index]
		{
			get
			{
				return (string)m_Items[index];
			}
		}

		/// <summary>
		/// Appends a string.
		/// </summary>
		public void Add(string value)
		{
			m_Items.Add(value);
		}

		/// <summary>
		/// Appends strings in their order.
		/// </summary>
		public void AddRange(string[] values)
		{
			m_Items.AddRange(values);
		}

		/// <summary>
		/// Removes every string.
		/// </summary>
		public void Clear()
		{
			m_Items.Clear();
		}

		/// <summary>
		/// The strings joined by a separator.
		/// </summary>
		public string ToString(string separator)
		{
			return string.Join(separator, (string[])m_Items.ToArray(typeof(string)));
		}

		/// <summary>
		/// Enumerates the strings in order.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return m_Items.GetEnumerator();
		}
		#endregion
	}
}
