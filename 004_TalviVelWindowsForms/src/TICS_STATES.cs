/*
 * Defines one tics state, normal, numbered 1 like the vertical one.
 */
namespace TalviVel.Windows.Forms {
    internal enum TICS_STATES {
        TSS_NORMAL = 1
    }
}
