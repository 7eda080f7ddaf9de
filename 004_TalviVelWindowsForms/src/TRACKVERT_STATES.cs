namespace TalviVel.Windows.Forms {
    /// <summary>
    /// Shares its member name with the horizontal track enum, but it is a separate type.
    /// </summary>
    internal enum TRACKVERT_STATES {
        TRS_NORMAL = 1
    }
}
