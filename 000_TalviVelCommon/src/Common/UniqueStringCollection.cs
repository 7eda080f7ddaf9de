using System;
using System.Collections.Generic;

namespace TalviVel.Common
{
	/// <summary>
	/// An ordered list of strings that holds each string once.
	/// </summary>
	public class UniqueStringCollection : StringCollection
	{
		#region Fields
		private HashSet<string> m_Seen = new HashSet<string>(StringComparer.Ordinal);
		#endregion

		#region Public Interface
		/// <summary>
		/// Appends in order each string the collection doesn't hold yet.
		/// </summary>
		public new void AddRange(string[] values)
		{
			foreach(string value in values)
			{
				if(m_Seen.Add(value))
				{
					Add(value);
				}
			}
		}
		#endregion
	}
}
