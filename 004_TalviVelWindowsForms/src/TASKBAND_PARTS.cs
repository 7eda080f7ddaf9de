/*
 * Numbers three task band parts 1 to 3, starting at group count.
 */
namespace TalviVel.Windows.Forms {
    internal enum TASKBAND_PARTS {
        TDP_GROUPCOUNT = 1,
        TDP_FLASHBUTTON = 2,
        TDP_FLASHBUTTONGROUPMENU = 3
    }
}
