/*
 * Text shadow kinds count up from none as 0, so single is 1 and continuous is 2.
 */
namespace TalviVel.Windows.Forms {
    internal enum TextShadowType
    {
        TST_NONE = 0,
        TST_SINGLE,
        TST_CONTINUOUS
    }
}
