/*
 * Defines one track state, normal, numbered 1 like the vertical track.
 */
namespace TalviVel.Windows.Forms {
    internal enum TRACK_STATES {
        TRS_NORMAL = 1
    }
}
