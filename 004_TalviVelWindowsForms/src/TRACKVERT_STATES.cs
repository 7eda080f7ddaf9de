namespace TalviVel.Windows.Forms {
    /// <summary>
    /// Single state for the vertical track, numbered 1 like the horizontal one.
    /// </summary>
    internal enum TRACKVERT_STATES {
        TRVS_NORMAL = 1
    }
}
