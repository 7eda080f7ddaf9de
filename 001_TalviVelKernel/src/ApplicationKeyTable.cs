using System;
using System.IO;
using System.Text;

namespace TalviVel.Kernel
{
	/// <summary>
	/// The five key and IV pairs of an installation's identity, kept in the identity file.
	/// </summary>
	internal sealed class ApplicationKeyTable : IDisposable
	{
		/// <summary>
		/// Keys and IVs in the order they are saved: master, key encryption, primary, secondary,
		/// tertiary, each key followed by its IV.
		/// </summary>
		private byte[][] m_Table = new byte[10][];

		/// <summary>
		/// Creates an empty table.
		/// </summary>
		public ApplicationKeyTable()
		{
		}

		/// <summary>
		/// Clears and drops every key and IV.
		/// </summary>
		public void Dispose()
		{
			if(m_Table != null)
			{
				for(int i = 0; i < m_Table.Length; i++)
				{
					if(m_Table[i] != null)
					{
						Array.Clear(m_Table[i], 0, m_Table[i].Length);
					}
					m_Table[i] = null;
				}
			}
			GC.SuppressFinalize(this);
		}

		#region Properties
		/// <summary>
		/// Master key.
		/// </summary>
		public byte[] MasterKey
		{
			get{	return m_Table[0];}
			set{	m_Table[0] = value;}
		}
		/// <summary>
		/// Master IV.
		/// </summary>
		public byte[] MasterIV
		{
			get{	return m_Table[1];}
			set{	m_Table[1] = value;}
		}
		/// <summary>
		/// Key encryption key.
		/// </summary>
		public byte[] KeyEncryptionKey
		{
			get{	return m_Table[2];}
			set{	m_Table[2] = value;}
		}
		/// <summary>
		/// Key encryption IV.
		/// </summary>
		public byte[] KeyEncryptionIV
		{
			get{	return m_Table[3];}
			set{	m_Table[3] = value;}
		}
		/// <summary>
		/// Primary key.
		/// </summary>
		public byte[] PrimaryKey
		{
			get{	return m_Table[4];}
			set{	m_Table[4] = value;}
		}
		/// <summary>
		/// Primary IV.
		/// </summary>
		public byte[] PrimaryIV
		{
			get{	return m_Table[5];}
			set{	m_Table[5] = value;}
		}
		/// <summary>
		/// Secondary key.
		/// </summary>
		public byte[] SecondaryKey
		{
			get{	return m_Table[6];}
			set{	m_Table[6] = value;}
		}
		/// <summary>
		/// Secondary IV.
		/// </summary>
		public byte[] SecondaryIV
		{
			get{	return m_Table[7];}
			set{	m_Table[7] = value;}
		}
		/// <summary>
		/// Tertiary key.
		/// </summary>
		public byte[] TertiaryKey
		{
			get{	return m_Table[8];}
			set{	m_Table[8] = value;}
		}
		/// <summary>
		/// Tertiary IV.
		/// </summary>
		public byte[] TertiaryIV
		{
			get{	return m_Table[9];}
			set{	m_Table[9] = value;}
		}
		#endregion

		/// <summary>
		/// Writes the count, then each entry as its length and bytes (-1 for an entry not set).
		/// </summary>
		public void Save(BinaryWriter output)
		{
			output.Write(m_Table.Length);
			foreach(byte[] item in m_Table)
			{
				if(item == null)
				{
					output.Write(-1);
				}
				else
				{
					output.Write(item.Length);
					output.Write(item);
				}
			}
		}

		/// <summary>
		/// Reads what Save wrote, and stops at its end.
		/// </summary>
		public void Load(BinaryReader input)
		{
			int		count		=	0;
			int		length		=	0;

			count		=	input.ReadInt32();
			for(int x = 0; x < count; x++)
			{
				length	=	input.ReadInt32();
				m_Table[x]	=	(length < 0) ? null : input.ReadBytes(length);
			}
		}

		/// <summary>
		/// Gives the size in bits of each entry, joined with '-', and no key bytes.
		/// </summary>
		public override string ToString()
		{
			StringBuilder	sb		=	new StringBuilder();

			for(int i = 0; i < m_Table.Length; i++)
			{
				if(i > 0)
				{
					sb.Append("-");
				}
				sb.Append(m_Table[i] == null ? 0 : m_Table[i].Length * 8);
			}
			return sb.ToString();
		}
	}
}
