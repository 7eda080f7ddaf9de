/*
 * Defines one vertical tics state, normal, numbered 1 rather than 0.
 */
namespace TalviVel.Windows.Forms {
    internal enum TICSVERT_STATES {
        TSVS_NORMAL = 1
    }
}
