/*
 * Creates, saves and reloads one installation's identity. GenerateNewIdentity builds a hex id from
 * a GUID and a random persona name with a gender flag. It then collects IP, drive and OEM machine
 * data, adds default key containers and setup data with a 30-day trial, and creates five AES
 * key/IV pairs. Save serializes every field in a fixed order into a ProtectedStorageUnit, wraps it
 * with ApplicationProtectedFile and writes it through ProtectedFileStream to
 * Registry/TalviVel.id under the current working directory. Load reverses these steps, or
 * raises NewIdRequired when the file is missing. Both report progress through Update. ProtectKey
 * and UnprotectKey encrypt and decrypt other keys with the stored tertiary pair.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using TalviVel.Common;
using TalviVel.Cryptography;
using TalviVel.Networking;

namespace TalviVel.Kernel
{
	/// <summary>
	/// 
	/// </summary>
	public sealed class ApplicationIdentity	:	IDisposable
	{
		/// <summary>
		/// 
		/// </summary>
		string										m_ApplicationId				=	String.Empty;
		/// <summary>
		/// 
		/// </summary>
		string										m_Name						=	String.Empty;
		/// <summary>
		/// 
		/// </summary>
		string										m_MachineName				=	String.Empty;
		/// <summary>
		/// 
		/// </summary>
		string										m_FilePath					=	String.Empty;
		/// <summary>
		/// 
		/// </summary>
		string										m_ApplicationName			=	String.Empty;
		/// <summary>
		/// 
		/// </summary>
		string										m_ApplicationVersion		=	String.Empty;
		/// <summary>
		/// 
		/// </summary>
		bool										m_Male;
		/// <summary>
		/// 
		/// </summary>
		SystemDriveCollection						m_DriveList;
		/// <summary>
		/// 
		/// </summary>
		StringCollection							m_IpList;
		/// <summary>
		/// 
		/// </summary>
		OemData										m_Oem;
		/// <summary>
		/// 
		/// </summary>
		ApplicationKeyContainers					m_Containers;
		/// <summary>
		/// 
		/// </summary>
		SetupInformation							m_Setup;
		/// <summary>
		/// 
		/// </summary>
		ApplicationKeyTable							m_Keys;

        /// <summary>
		/// 
		/// </summary>
		public event	ProgressEventHandler		Update;		
		/// <summary>
		/// 
		/// </summary>
		public event	NewIdentityEventHandler		NewIdRequired;
		/// <summary>
		/// 
		/// </summary>
		public event	NewIdentityEventHandler		NewIdCreated;
		/// <summary>
		/// 
		/// </summary>
		public event	EventHandler				NewIdCreationFailed;
		#region Constructors
		/// <summary>
		/// 
		/// </summary>
		public	ApplicationIdentity()
		{
			// Name and version are fixed here. They are written to the file, but ReadLoadedData
			// discards them, so these values always stay in effect after Load.
			m_ApplicationName			=	"TalviVel";
			m_ApplicationVersion		=	"1.00.0100B1";

			m_DriveList					=	new SystemDriveCollection();
			m_IpList					=	new StringCollection();
			m_Oem						=	new OemData();
			m_Containers				=	new ApplicationKeyContainers();
			m_Setup						=	new SetupInformation();
			m_Keys						=	new ApplicationKeyTable();
		}

		/// <summary>
		/// 
		/// </summary>
		public void Dispose()
		{
			// Each owned member is released only if it is still set. A second call therefore finds
			// every field null and does nothing further.
			if(m_DriveList != null)
			{
				m_DriveList.Dispose();
			}
			if(m_IpList != null)
			{
				m_IpList.Dispose();
			}
			if(m_Oem != null)
			{
				m_Oem.Dispose();
			}
			if(m_Containers != null)
			{
				m_Containers.Dispose();
			}
			if(m_Setup != null)
			{
				m_Setup.Dispose();
			}
			if(m_Keys != null)
			{
				m_Keys.Dispose();
			}
			m_ApplicationName		=	null;
			m_ApplicationVersion	=	null;
			m_ApplicationId			=	null;
			m_Name					=	null;
			m_MachineName			=	null;
			m_DriveList				=	null;
			m_IpList				=	null;
			m_Oem					=	null;
			m_Containers			=	null;
			m_Setup					=	null;
			m_Keys					=	null;
			GC.Collect();
			// Stops the finalizer from calling Dispose again once it has been called directly.
			GC.SuppressFinalize(this);
		}
		/// <summary>
		/// 
		/// </summary>
		~ApplicationIdentity()
		{
			Dispose();
		}
		#endregion
		#region Properties
		/// <summary>
		/// 
		/// </summary>
		public string ApplicationId
		{
			get{	return m_ApplicationId;}
		}
		/// <summary>
		/// 
		/// </summary>
		public string Name
		{
			get{	return m_Name;}
		}
		/// <summary>
		/// 
		/// </summary>
		public string RegisteredCustomerName
		{
			get
			{
				// A name is returned only when setup and customer data exist and Registered is
				// true. Any other case gives the placeholder. For example, first name "Ann" and an
				// empty last name give "Ann " and then "Ann" after Trim.
				string									retVal			=	String.Empty;

				if(m_Setup	!=	null)
				{
					if(m_Setup.Customer	!=	null)
					{
						if(m_Setup.Registered)
						{
							retVal		=	(m_Setup.Customer.FirstName + " " + m_Setup.Customer.LastName).Trim();
						}
						else
						{
							retVal		=	"[Not Registered]";
						}
					}
					else
					{
						retVal			=	"[Not Registered]";
					}
				}
				else
				{
					retVal				=	"[Not Registered]";
				}
				return retVal;
			}
		}
		/// <summary>
		/// 
		/// </summary>
		public DateTime	InstallDate
		{
			get
			{
				DateTime				retVal;
				
				// The constructor always creates m_Setup, so the current-time fallback applies
				// only after Dispose has nulled it.
				if(m_Setup	!=	null)
				{
					retVal	=	m_Setup.SetupDate;
				}
				else
				{
					retVal	=	DateTime.Now;
				}
				return retVal;
			}
		}
		/// <summary>
		/// 
		/// </summary>
		public SetupInformation SetupInfo
		{
			get{	return m_Setup;}
		}
		#endregion
		#region API
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public bool	GenerateNewIdentity()
		{
			// The id and name are replaced even when machine data can't be read. On that failure
			// path nothing is saved, so the object holds a new id that the file does not have.
			// Keys are created before Save so that they are persisted.
			NewIdentityEventArgs	e				=	null;
			bool					retVal			=	false;
			

			GenerateId();
			GenerateName();	
			// Success depends only on whether ComputerSystem populated. Failed IP lookups are
			// ignored.
			retVal		=	SetOemData();
			
			if(retVal)
			{
				CreateKeyContainers();
				CreateDefaultSetupInfo();
				CreateEncryptionKeys();
				Save();
				e							=	new NewIdentityEventArgs();
				e.ApplicationId				=	m_ApplicationId;
				e.IsMale					=	m_Male;
				e.NewName					=	m_Name;
				OnNewIdCreated( e );
			}
			else
			{
				OnNewIdCreationFailed( EventArgs.Empty );
			}
			return retVal;
		}
		/// <summary>
		/// 
		/// </summary>
		public void	Save()
		{	
			// The path comes from the process's current working directory, so a different working
			// directory reads or writes a different file. One ProgressEventArgs object is reused
			// for the 0, 25, 75 and 100 steps, so a handler that keeps it will see its values
			// change.
			ApplicationProtectedFile			appdata			=	null;
			ProtectedFileStream					file			=	null;
			MemoryStream						stream			=	null;
			ProgressEventArgs					e				=	null;
			
			e					=	new ProgressEventArgs("Securing I/O...", 0);
			OnUpdate(e);
			m_FilePath			=	System.IO.Directory.GetCurrentDirectory();
			// SetFile creates the Registry folder if it is absent, before any data is written.
			SetFile(m_FilePath);
			 
			appdata				=	new ApplicationProtectedFile(String.Empty);
			file				=	new ProtectedFileStream(m_FilePath, ProtectedFileType.ApplicationIdentity);
			stream				=	new MemoryStream();
			
			e.Status			=	"Storing Data...";
			e.PercentComplete	=	25;
			OnUpdate(e);
			// GetSaveData serializes every field into a ProtectedStorageUnit, and appdata writes
			// its protected form into the memory stream.
			appdata.Save(GetSaveData(), stream);
			
			stream.Seek(0, SeekOrigin.Begin);
			
			e.Status			=	"Writing Data...";
			e.PercentComplete	=	75;
			OnUpdate(e);
			// ToArray copies the whole buffer regardless of the stream position, and that buffer
			// becomes the file's full content.
			file.Content	=	stream.ToArray();
			file.Save();

			e.Status			=	"Closing...";
			e.PercentComplete	=	100;
			OnUpdate(e);
			stream.Close();
			appdata.Dispose();
			file.Dispose();
			
			e					=	null;
			stream				=	null;
			appdata				=	null;
			file				=	null;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public bool	Load()
		{
			// Returns true only when the file exists and every decode and parse step succeeds. A
			// missing file raises NewIdRequired, clears the id and returns false. Progress is
			// reported at 0, 10, 15, 30, 60, 65, 90 and 100.
			NewIdentityEventArgs				e				=	null;
			ApplicationProtectedFile			appdata			=	null;
			ProtectedFileStream					file			=	null;
			MemoryStream						stream			=	null;
			ProgressEventArgs					pe				=	null;
			bool								retVal			=	false;
			byte[]								buff			=	null;
			
			pe					=	new ProgressEventArgs("Securing I/O...", 0);
			OnUpdate(pe);
			m_FilePath			=	System.IO.Directory.GetCurrentDirectory();
			pe.Status			=	"Securing I/O...";
			pe.PercentComplete	=	10;
			OnUpdate(pe);
			SetFile(m_FilePath);
			pe.Status			=	"Securing I/O...";
			pe.PercentComplete	=	15;
			OnUpdate(pe);
			
			if(!File.Exists(m_FilePath))
			{
				e				=	new NewIdentityEventArgs();
				OnNewIdRequired(e);
				this.m_ApplicationId	=	string.Empty;
			}
			else
			{
				pe.Status			=	"Creating Security Handles...";
				pe.PercentComplete	=	30;
				OnUpdate(pe);
				file				=	new ProtectedFileStream(m_FilePath, ProtectedFileType.ApplicationIdentity);
				
				// This call is outside the try block, so its exceptions reach the caller, while
				// errors in the later steps only make Load return false.
				file.Load();
				pe.Status			=	"Creating Security Handles...";
				pe.PercentComplete	=	60;
				OnUpdate(pe);
				
				// Any exception from decoding or ReadLoadedData is swallowed. Because fields are
				// assigned as they are read, a parse that fails partway can leave some fields
				// already overwritten.
				try
				{
					stream								=	new MemoryStream(file.Content);
					appdata								=	new ApplicationProtectedFile(String.Empty);

					pe.Status							=	"Creating Security Handles...";
					pe.PercentComplete					=	65;
					OnUpdate(pe);

					buff								=	appdata.Load(stream);
					
					pe.Status							=	"Awakening Identity...";
					pe.PercentComplete					=	90;
					OnUpdate(pe);
					ReadLoadedData(buff);

					pe.Status							=	"Completeing Initialization...";
					pe.PercentComplete					=	100;
					OnUpdate(pe);
					retVal								=	true;
				}
				catch
				{}
				finally
				{
					// The streams and the protected file are closed whether decoding succeeded
					// or not.
					if(stream != null)
					{
						stream.Close();
					}
					if(appdata != null)
					{
						appdata.Dispose();
					}
					file.Close();
				}
				// The decrypted buffer is zeroed whenever it was produced, whether parsing
				// succeeded or not.
				if(buff != null)
				{
					Array.Clear(buff, 0, buff.Length);
				}
				buff							=	null;
			}
			buff								=	null;			
			pe									=	null;
			stream								=	null;
			appdata								=	null;
			file								=	null;
			e									=	null;
			return retVal;
		}
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public byte[]	GetKeyEncryptionKey()
        {
            // Holds a value only after CreateEncryptionKeys or a successful Load has filled
            // m_Keys.
            return	m_Keys.KeyEncryptionKey;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public byte[]	GetKeyEncryptionIV()
        {
            return	m_Keys.KeyEncryptionIV;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        public byte[]	ProtectKey(byte[] keyData)
        {
            // Each call builds a new device from the tertiary key and IV. Output can be reversed
            // only by UnprotectKey with that same pair, so after GenerateNewIdentity creates new
            // keys, data protected earlier can no longer be unprotected.
            AesCryptographicDevice		encryptor		=	null;
            byte[]						retVal			=	null;
			
            encryptor			= new AesCryptographicDevice(	m_Keys.TertiaryKey,
                                                                m_Keys.TertiaryIV	);
            retVal				=	encryptor.Encrypt(keyData);
            encryptor.Dispose();
            encryptor			=	null;
            return retVal;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        public byte[]	UnprotectKey(byte[] keyData)
        {
            AesCryptographicDevice		encryptor		=	null;
            byte[]						retVal			=	null;
			
            encryptor			= new AesCryptographicDevice(	m_Keys.TertiaryKey,
                                                                m_Keys.TertiaryIV);
            retVal				=	encryptor.Decrypt(keyData);
            encryptor.Dispose();
            encryptor			=	null;
            return retVal;
        }
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public string ToRegistrationString()
		{
			// Fields are joined with ';', including a trailing one, and IP addresses are joined
			// with '-'. The gender flag appears as "True" or "False", so the string begins like
			// "id;name;machine;True;".
			string			retVal			=	String.Empty;
			StringBuilder	sb				=	new StringBuilder();

			sb.Append(m_ApplicationId + ";");
			sb.Append(m_Name + ";");
			sb.Append(m_MachineName + ";");
			sb.Append(m_Male.ToString() + ";");
			sb.Append(m_DriveList.ToString() + ";");
			sb.Append(m_IpList.ToString("-") + ";");
			sb.Append(m_Oem.ToString() + ";");
			sb.Append(m_Keys.ToString() + ";");
			sb.Append(m_ApplicationName + ";");
			sb.Append(m_ApplicationVersion + ";");
			retVal	=	sb.ToString();
			return retVal;
		}
		#endregion
		/// <summary>
		/// 
		/// </summary>
		void	GenerateId()
		{
			byte[]			bytes			=	null;

			// Converts the 16 GUID bytes to hex, then zeroes the temporary array.
			bytes				=	Guid.NewGuid().ToByteArray();
			m_ApplicationId		=	Conversion.ToHex(bytes);
			Array.Clear(bytes, 0, 16);
			bytes				=	null;
		}
		/// <summary>
		/// 
		/// </summary>
		void	GenerateName()
		{
			NameGenerator				gen			=	null;
			// The generator is seeded from TickCount. Next(10) returns 0 to 9, and values 0 to 5
			// choose male, so about 6 in 10 names are male: for example, 5 gives a male name and 6
			// gives a female name.
			Random						rnd			=	new Random(Environment.TickCount);
			int							gender		=	0;

			gen							=	new NameGenerator();
			gender						=	rnd.Next(10);
			
			if(gender	<=	5)
			{
				m_Male					=	true;
				m_Name					=	gen.GenerateMaleName();
			}
			else
			{
				m_Male					=	false;
				m_Name					=	gen.GenerateFemaleName();
			}
			gen.Dispose();
			gen							=	null;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		bool	SetOemData()
		{
			ComputerSystem				system			=	null;
			bool						retVal			=	false;
			
			try
			{
				// On success this replaces the collection created in the constructor. On failure
				// the previous list is kept.
				m_IpList							=	DnsClient.GetLocalIPAddressList();
			}
			catch
			{}
			m_DriveList.Populate();
			system								=	new ComputerSystem();
			retVal								=	system.Populated;
			
			if(system.Populated)
			{
				try
				{
					m_Oem.Description		=	system.Description;
					m_Oem.Locale			=	system.Locale;
					m_Oem.Manufacturer		=	system.Manufacturer;
					m_Oem.Name				=	system.Name;
					m_Oem.RegisteredUser	=	system.RegisteredUser;
					m_Oem.SerialNumber		=	system.SerialNumber;
					m_Oem.ServicePackMajorVersion	=	system.ServicePackMajorVersion;
					m_Oem.ServicePackMinorVersion	=	system.ServicePackMinorVersion;
					m_Oem.SystemDirectory	=	system.SystemDirectory;
					m_Oem.SystemDrive		=	system.SystemDrive;
					m_Oem.Version			=	system.Version;
					m_Oem.WindowsDirectory	=	system.WindowsDirectory;
					// This is the last statement in the try block, so an exception from any OEM
					// property above leaves m_MachineName empty. CreateDefaultSetupInfo then
					// copies that empty value into SetupMachine.
					m_MachineName			=	Environment.MachineName;
				}
				catch
				{}
			}			
			system.Dispose();
			system								=	null;
			return retVal;
		}
		/// <summary>
		/// 
		/// </summary>
		void CreateKeyContainers()
		{
			m_Containers.Generate();
		}

		void	CreateDefaultSetupInfo()
		{
			// Expects SetupInformation to provide a non-null Customer. Registered starts as false,
			// so RegisteredCustomerName returns the placeholder until registration changes it.
			m_Setup.Customer.TrialDays			=	30;
			m_Setup.Registered					=	false;
			m_Setup.SetupDate					=	DateTime.Now;
			m_Setup.SetupMachine				=	m_MachineName;
			m_Setup.SetupUser					=	Environment.UserName;
		}
		/// <summary>
		/// 
		/// </summary>
		void	CreateEncryptionKeys()
		{
			RijndaelManaged			aesEngine	=	null;

			// One RijndaelManaged instance is reused. Each GenerateKey and GenerateIV call
			// replaces its key and IV with fresh random bytes, so the five pairs are independent.
			// Their sizes are the defaults: a 256-bit key and a 128-bit block IV.
			aesEngine								=	new RijndaelManaged();

			aesEngine.GenerateKey();
			aesEngine.GenerateIV();
			m_Keys.MasterKey					=	aesEngine.Key;
			m_Keys.MasterIV						=	aesEngine.IV;

			aesEngine.GenerateKey();
			aesEngine.GenerateIV();
			m_Keys.KeyEncryptionKey				=	aesEngine.Key;
			m_Keys.KeyEncryptionIV				=	aesEngine.IV;

			aesEngine.GenerateKey();
			aesEngine.GenerateIV();
			m_Keys.PrimaryKey					=	aesEngine.Key;
			m_Keys.PrimaryIV					=	aesEngine.IV;

			aesEngine.GenerateKey();
			aesEngine.GenerateIV();
			m_Keys.SecondaryKey					=	aesEngine.Key;
			m_Keys.SecondaryIV					=	aesEngine.IV;

			aesEngine.GenerateKey();
			aesEngine.GenerateIV();
			m_Keys.TertiaryKey					=	aesEngine.Key;
			m_Keys.TertiaryIV					=	aesEngine.IV;


			// Clear releases the algorithm object's own key material once the five pairs have been
			// copied out.
			aesEngine.Clear();
			aesEngine								=	null;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="applicationPath"></param>
		void	SetFile(string applicationPath)
		{
			// Builds the path in two steps. It appends "Registry", creates that folder if absent
			// (this also happens during Load), then appends the file name.
			this.m_FilePath		=	Conversion.AddSlash(applicationPath) + "Registry";

			if(!Directory.Exists(m_FilePath))
			{
				Directory.CreateDirectory(m_FilePath);
			}
			this.m_FilePath		=	Conversion.AddSlash(m_FilePath) + "TalviVel.id";
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		ProtectedStorageUnit	GetSaveData()
		{
			// The write order here defines the file format, and ReadLoadedData must read the same
			// fields in the same order. If a field is added to one but not the other, existing
			// files fail to parse and Load returns false. The IP list is written as a count
			// followed by the strings.
			MemoryStream							data			=	null;
			BinaryWriter							writer			=	null;
			ProtectedStorageUnit					retVal			=	null;

			data						=	new MemoryStream();
			writer						=	new BinaryWriter(data);

			writer.Write(m_ApplicationId);
			writer.Write(m_Male);
			writer.Write(m_Name);
			writer.Write(m_MachineName);
			writer.Write(m_ApplicationName);
			writer.Write(m_ApplicationVersion);
            m_DriveList.Save(writer);
			writer.Write(m_IpList.Count);
			foreach(string item in m_IpList)
			{
				writer.Write(item);
			}
			m_Oem.Save(writer);
			m_Containers.Save(writer);
			m_Setup.Save(writer);
			m_Keys.Save(writer);
            // Flush pushes any buffered writer output into the memory stream before ToArray copies
            // it.
            writer.Flush();
			data.Seek(0, SeekOrigin.Begin);

			retVal						=	new ProtectedStorageUnit();
			retVal.StoreData(data.ToArray());
			writer.Close();
			data.Close();
			writer						=	null;
			data						=	null;
			return retVal;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="dataUnit"></param>
		void	ReadLoadedData(byte[] dataUnit)
		{
			MemoryStream						data			=	null;
			BinaryReader						reader			=	null;
			int									count			=	0;
			
			data								=	new MemoryStream(dataUnit);
			reader								=	new BinaryReader(data);

			// Reads fields in the same order GetSaveData wrote them.
			m_ApplicationId						=	reader.ReadString();
			m_Male								=	reader.ReadBoolean();
			m_Name								=	reader.ReadString();
			m_MachineName						=	reader.ReadString();
			// Skips the stored application name and version.
			reader.ReadString();
			reader.ReadString();
            m_DriveList.Load(reader);

			// The list is cleared first so that reloading does not append duplicate addresses.
			m_IpList.Clear();
			count								=	reader.ReadInt32();
			for(int x = 0; x < count; x++)
			{
				m_IpList.Add(reader.ReadString());
			}
			m_Oem.Load(reader);
			m_Containers.Load(reader);
			m_Setup.Load(reader);
			m_Keys.Load(reader);
			reader.Close();
			data.Close();
			reader								=	null;
			data								=	null;
		}
        /// <summary>
        /// Handlers run synchronously on the calling thread. With no subscribers, the event is
        /// skipped.
        /// </summary>
        private void OnUpdate(ProgressEventArgs e)
        {
			if (Update != null)
				Update(this, e);
        }

        private void OnNewIdRequired(NewIdentityEventArgs e)
        {
			if(NewIdRequired != null)
				NewIdRequired(this, e);
        }

        private void OnNewIdCreated(NewIdentityEventArgs e)
        {
			if(NewIdCreated != null)
				NewIdCreated(this, e);
        }

        private void OnNewIdCreationFailed(EventArgs e)
        {
			if(NewIdCreationFailed != null)
				NewIdCreationFailed(this, e);
        }
	}
}
