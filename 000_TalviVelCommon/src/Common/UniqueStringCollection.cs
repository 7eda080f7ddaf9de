using System.Collections;

namespace TalviVel.Common
{
	/// <summary>
	/// An ordered list of strings that holds each string once.
	/// </summary>
	public class UniqueStringCollection : StringCollection
	{
		#region Fields
		private Hashtable m_Seen = new Hashtable();
		#endregion

		#region Public Interface
		/// <summary>
		/// Appends in order each string the collection doesn't hold yet.
		/// </summary>
		public new void AddRange(string[] values)
		{
			foreach(string value in values)
			{
				if(!m_Seen.ContainsKey(value))
				{
					m_Seen.Add(value, null);
					Add(value);
				}
			}
		}
		#endregion
	}
}
