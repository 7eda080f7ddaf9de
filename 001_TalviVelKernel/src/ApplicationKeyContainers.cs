/*
 * Holds the installation's key-container settings as string pairs. Generate fills a fixed set of
 * default entries. Save writes them to a binary stream as counts followed by key/value strings,
 * and Load reads that same layout back. The identity file stores this data between the drive, IP
 * and OEM data and the setup data.
 */
using System;
using System.Collections.Specialized;
using System.IO;

namespace TalviVel.Kernel
{
	/// <summary>
	/// 
	/// </summary>
	public sealed class ApplicationKeyContainers
	{
		/// <summary>
		/// 
		/// </summary>
		private StringDictionary m_Dictionary;
		/// <summary>
		/// 
		/// </summary>
		public	ApplicationKeyContainers()
		{
			m_Dictionary	=	new StringDictionary();
		}
		/// <summary>
		/// 
		/// </summary>
		public StringDictionary KeyList
		{
			get{	return m_Dictionary;}
		}
		/// <summary>
		/// Generate();
		/// </summary>
		public void	Generate()
		{
			// StringDictionary.Add throws if the key already exists, so Generate works only on an
			// empty dictionary: a new instance, or one cleared by Load.
			m_Dictionary.Add(ApplicationKeyContainerDefaultKeys.MachineName.ToString(),			System.Environment.MachineName);
			m_Dictionary.Add(ApplicationKeyContainerDefaultKeys.WriteRooms.ToString(),			"TalviVel;Kernel;Setup;");
			m_Dictionary.Add(ApplicationKeyContainerDefaultKeys.Version.ToString(),				"1");
			m_Dictionary.Add(ApplicationKeyContainerDefaultKeys.Hf.ToString(),					"raz");
			m_Dictionary.Add(ApplicationKeyContainerDefaultKeys.Hash.ToString(),				"ssha1");
			m_Dictionary.Add(ApplicationKeyContainerDefaultKeys.KeyExchangeAlgorithm.ToString(),"signed");
			m_Dictionary.Add(ApplicationKeyContainerDefaultKeys.KeySize.ToString(),				"nomansland");
			m_Dictionary.Add(ApplicationKeyContainerDefaultKeys.SymmetricBoxAlgorithm.ToString(),"aes");
		}
		
		/// <summary>
		/// 
		/// </summary>
		/// <param name="output"></param>
		public void	Save(BinaryWriter output)
		{
			string s				= "";
			int		x				= 0;

			// The count is written three times. Load uses the first value and skips the other two,
			// so all three ints must stay to keep the layout readable.
			output.Write(m_Dictionary.Count);
			output.Write(m_Dictionary.Keys.Count);
			output.Write(m_Dictionary.Values.Count);
			// StringDictionary stores keys in lowercase, so the saved keys are the lowercased enum
			// names. Lookups ignore case, so reading them back still works.
			foreach(string item in m_Dictionary.Keys)
			{
				output.Write(item);
				s	=	m_Dictionary[item].ToString();
				output.Write(s);
				x++;
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="input"></param>
		public void	Load(BinaryReader input)
		{
			int		cnt		=	0;

			// Load fills entries through the indexer rather than Add, so a key that appears twice
			// in the stream overwrites the first value instead of throwing.
			m_Dictionary.Clear();
			cnt		=	input.ReadInt32();
			input.ReadInt32();
			input.ReadInt32();

			for(int x = 0; x < cnt; x++)
			{
				string	key		=	input.ReadString();
				m_Dictionary[key]	=	input.ReadString();
			}
		}

		/// <summary>
		/// 
		/// </summary>
		public void Dispose()
		{
			m_Dictionary.Clear();
			m_Dictionary			=	null;
		}
	}
}
