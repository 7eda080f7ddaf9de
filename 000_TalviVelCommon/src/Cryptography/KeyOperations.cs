using System;
using System.Security.Cryptography;
using System.Text;

namespace TalviVel.Cryptography
{
	/// <summary>
	/// Keys bound to this machine and account.
	/// </summary>
	public sealed class KeyOperations
	{
		#region Private field declarations
		private static readonly byte[] LocalSalt = Encoding.ASCII.GetBytes("TalviVel.LocalKey");
		#endregion

		#region Construction
		/// <summary>
		/// Holds only static members.
		/// </summary>
		private KeyOperations()
		{
		}
		#endregion

		#region Public methods declarations
		/// <summary>
		/// A 32-byte key followed by a 16-byte IV, derived (PBKDF2) from the machine and account
		/// names, so every call on the same machine and account gives the same 48 bytes.
		/// </summary>
		public static byte[] GenerateLocalKey()
		{
			string identity = Environment.MachineName + "\\" + Environment.UserName;

			using (Rfc2898DeriveBytes derivation = new Rfc2898DeriveBytes(Encoding.UTF8.GetBytes(identity), LocalSalt, 1000))
			{
				return derivation.GetBytes(48);
			}
		}
		#endregion
	}
}
