namespace TalviVel.WipeDisk.UI
{
	/// <summary>
	/// The state of one task row in MainDialog.
	/// </summary>
	public enum ItemStatus
	{
		ToDo,
		Processing,
		Done
	}
}
