namespace TalviVel.Kernel
{
	/// <summary>
	/// Represents a new identity handler
	/// </summary>
    public delegate void NewIdentityEventHandler(object sender, NewIdentityEventArgs e);
}
