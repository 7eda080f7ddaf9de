using System;
using System.Collections.Generic;

namespace TalviVel.Common
{
	/// <summary>
	/// An ordered list of strings that holds each string once.
	/// </summary>
	public class UniqueStringCollection : IDisposable
	{
		#region Fields
		private List<string> m_Items = new List<string>();
		private HashSet<string> m_Seen = new HashSet<string>(StringComparer.Ordinal);
		#endregion

		#region Construction/Destruction
		/// <summary>
		/// An empty collection.
		/// </summary>
		public UniqueStringCollection()
		{
		}

		/// <summary>
		/// Empties the collection.
		/// </summary>
		public void Dispose()
		{
			m_Items.Clear();
			m_Seen.Clear();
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
				return m_Items[index];
			}
		}

		/// <summary>
		/// Appends in order each string the collection doesn't hold yet.
		/// </summary>
		public void AddRange(string[] values)
		{
			foreach(string value in values)
			{
				if(m_Seen.Add(value))
				{
					m_Items.Add(value);
				}
			}
		}
		#endregion
	}
}
