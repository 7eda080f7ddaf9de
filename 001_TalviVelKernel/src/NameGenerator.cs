using System;

using TalviVel.Common;

namespace TalviVel.Kernel
{
	internal sealed partial class NameGenerator : IDisposable
	{
		/// <summary>
		/// One generator for every name, so names made within the same tick still differ.
		/// </summary>
		private static Random m_Random = new Random();

		/// <summary>
		/// Loads the male, female and last name lists used to build random names.
		/// </summary>
		public NameGenerator()
		{
			string[] maleFirsts = FIRST_MALE.Split("|".ToCharArray());
			string[] femaleFirsts = FIRST_FEMALE.Split("|".ToCharArray());
			string[] lastNames = LAST_NAMES.Split("|".ToCharArray());
			// construct the unique string collections
			m_MaleFirst = new UniqueStringCollection();
			m_FemaleFirst = new UniqueStringCollection();
			m_Last = new UniqueStringCollection();
			// load the data into the unique string collections
			m_MaleFirst.AddRange( maleFirsts );
			m_FemaleFirst.AddRange( femaleFirsts );
			m_Last.AddRange( lastNames );
			// clear the arrays
			Array.Clear(lastNames, 0, lastNames.Length);
			lastNames = null;
			maleFirsts = null;
			femaleFirsts = null;
		}

		/// <summary>
		/// Dispose the object as well as its memory.
		/// </summary>
		public void Dispose()
		{
			if (m_MaleFirst != null) {
				m_MaleFirst.Dispose();
			}
			if (m_FemaleFirst != null) {
				m_FemaleFirst.Dispose();
			}
			if (m_Last != null) {
				m_Last.Dispose();
			}
			m_MaleFirst = null;
			m_FemaleFirst = null;
			m_Last = null;
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Generate a male-oriented name.
		/// </summary>
		/// <returns>String object.</returns>
		public string GenerateMaleName()
		{
			Random random = m_Random;
			string output = string.Empty;
			int upper = m_MaleFirst.Count;
			output = m_MaleFirst[random.Next(upper)] + " " + m_MaleFirst[random.Next(upper)] + " ";
			upper = m_Last.Count;
			output += m_Last[random.Next(upper)];
			random = null;
			return output;
		}

		/// <summary>
		/// Generate a female-oriented name.
		/// </summary>
		/// <returns>String object.</returns>
		public string GenerateFemaleName()
		{
			Random random = m_Random;
			string output = string.Empty;
			int upper = m_FemaleFirst.Count;
			output = m_FemaleFirst[random.Next(upper)] + " " + m_FemaleFirst[random.Next(upper)] + " ";
			upper = m_Last.Count;
			output += m_Last[random.Next(upper)];
			random = null;
			return output;
		}
	}
}
