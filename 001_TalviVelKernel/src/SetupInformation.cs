/*
 * Holds setup and registration details together with a Customer, which the constructor creates and
 * Dispose releases. Save writes the fields with a BinaryWriter and then hands the writer to the
 * Customer. Load must read them in exactly that order (date, user, machine, registered flag,
 * registration code, customer), or every later field is misread.
 */
using System;
using System.IO;

namespace TalviVel.Kernel
{
	public sealed class SetupInformation : IDisposable
	{
		private DateTime m_SetupDate;
		private string m_SetupUser = string.Empty;
		private string m_SetupMachine = string.Empty;
		private bool m_Registered;
		private string m_RegistrationCode = string.Empty;
		private Customer m_Customer = null;

		public SetupInformation()
		{
			m_Customer = new Customer();
		}

		public void Dispose()
		{
			if(m_Customer != null)
			{
				m_Customer.Dispose();
			}
			m_Customer = null;
			m_RegistrationCode = null;
			m_SetupUser = null;
			m_SetupMachine = null;
			GC.SuppressFinalize(this);
		}

		public DateTime SetupDate
		{
			get
			{
				return m_SetupDate;
			}
			set
			{
				m_SetupDate = value;
			}
		}
		public string SetupUser
		{
			get
			{
				return m_SetupUser;
			}
			set
			{
				m_SetupUser = value;
			}
		}
		public string SetupMachine
		{
			get
			{
				return m_SetupMachine;
			}
			set
			{
				m_SetupMachine = value;
			}
		}
		public bool Registered
		{
			get
			{
				return m_Registered;
			}
			set
			{
				m_Registered = value;
			}
		}
		public string RegistrationCode
		{
			get
			{
				return m_RegistrationCode;
			}
			set
			{
				m_RegistrationCode = value;
			}
		}
		public Customer Customer
		{
			get
			{
				return m_Customer;
			}
		}

		public void Save(BinaryWriter writer)
		{
			// The date is stored as text in the fixed format MM/dd/yyyy HH:mm:ss, and Load turns
			// it back into a DateTime with DateTime.Parse, so seconds survive but fractions of a
			// second do not.
			writer.Write(m_SetupDate.ToString("MM/dd/yyyy HH:mm:ss"));
			writer.Write(m_SetupUser);
			writer.Write(m_SetupMachine);
			writer.Write(m_Registered);
			writer.Write(m_RegistrationCode);
			m_Customer.Save(writer);
		}

		public void Load(BinaryReader reader)
		{
			m_SetupDate = DateTime.Parse(reader.ReadString());
			m_SetupUser = reader.ReadString();
			m_SetupMachine = reader.ReadString();
			m_Registered = reader.ReadBoolean();
			m_RegistrationCode = reader.ReadString();
			m_Customer.Load(reader);
		}
	}	
}
