namespace TalviVel.Windows.Forms
{
	/// <summary>
	/// Theme part ids grouped by their class list, for the parts the controls draw by name.
	/// </summary>
	internal sealed class VISUALSTYLEELEMENT
	{
		private VISUALSTYLEELEMENT()
		{
		}

		/// <summary>
		/// Parts of the "BUTTON" class list.
		/// </summary>
		internal enum BUTTON
		{
			RADIOBUTTON = BUTTON_PARTS.BP_RADIOBUTTON
		}
	}
}
