/*
 * Init stages with explicit values zero to two; NothingInited is the default.
 */
namespace JalveTia.Comp{
    public enum InitState{
        NothingInited      = 0,
        FirstInited        = 1,
        SecondInited       = 2,
    }
}
