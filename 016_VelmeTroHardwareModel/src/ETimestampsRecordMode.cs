/*
 * Names the timestamp recording modes, with Undefined as the zero default.
 */
namespace VelmeTro.HardwareModel {
    public enum ETimestampsRecordMode {
        Continous = 2,
        Standard = 1,
        Undefined = 0,
    }
}
