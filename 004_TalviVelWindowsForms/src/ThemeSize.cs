namespace TalviVel.Windows.Forms {
    /// <summary>
    /// Implicit values run 0, 1, 2 and must keep this order to match the theme API.
    /// </summary>
    public enum ThemeSize
    {
        TS_MIN,             // minimum size
        TS_TRUE,            // size without stretching
        TS_DRAW             // size that theme mgr will use to draw part
    }
}
