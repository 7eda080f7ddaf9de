namespace TalviVel.Common
{
	/// <summary>
	/// Fixed values the application shares between its parts.
	/// </summary>
	public sealed class AppConstants
	{
		/// <summary>
		/// The plaintext that a user's password encrypts to make and check the user's test value.
		/// </summary>
		public static readonly byte[] PV = new byte[]
		{
			0x54, 0x61, 0x6C, 0x76, 0x69, 0x56, 0x65, 0x6C,
			0x2E, 0x50, 0x56, 0x2E, 0x31, 0x2E, 0x30, 0x30,
			0x9E, 0x37, 0x79, 0xB9, 0x7F, 0x4A, 0x7C, 0x15,
			0xF3, 0x9C, 0xC0, 0x60, 0x5C, 0xED, 0xC8, 0x34
		};

		/// <summary>
		/// Holds only static members.
		/// </summary>
		private AppConstants()
		{
		}
	}
}
