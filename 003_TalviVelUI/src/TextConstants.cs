/*
 * Holds two fixed paragraphs of wizard help text about the per-installation application identity
 * as compile-time string constants. The class is sealed and its only constructor is private, so it
 * is never instantiated. Callers read the strings as TextConstants.NEWAPPID_PARA_ONE and
 * TextConstants.NEWAPPID_PARA_TWO.
 */
namespace TalviVel.UI
{
	/// <summary>
	/// TextConstants - Used to define text values used in app wizards.
	/// </summary>
	internal sealed class TextConstants
	{
		/// <summary>
		/// First paragraph: what the application identity is, and why registered copies keep it on
		/// a server.
		/// </summary>
		public const string NEWAPPID_PARA_ONE = "This application creates and maintains a unique application identity.  This identity is unique for each and every installation of the application.  This identity is used in various ways, from helping to secure and authenticate data to identifying the application and installation for registration and purchashed product use.  For registered versions, the application identity is stored with the Contoso server in case of machine failure, so your access to your protected documents may be restored.";
		/// <summary>
		/// Second paragraph: how the key protection scheme depends on values from the Windows
		/// installation.
		/// </summary>
		public const string NEWAPPID_PARA_TWO = "In order to perfectly protect your data, the application generates and utilizes several secret cryptographic keys used not to encrypt data, but rather to encrypt the items that are used to encrypt data - this is referred to as the key protection scheme.  The key protection scheme for this application uses a complex series of operations which depend upon values derived from the current Windows installation.  If the Windows installation fails or Windows is re-installed, these values may be lost.  Storing the application identity on the Contoso server allows the user to restore the application information after Windows is re-installed.  (The use of Windows-installation-specific values does not compromise application or data security in any way.)";

		/// <summary>
		/// Private, so the constants are only ever read through the type name.
		/// </summary>
		private TextConstants()
		{}
	}
}
