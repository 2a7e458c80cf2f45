/*
 * Names a session's state: resumed is 1, suspended 0, undefined -1.
 */
namespace VelmeTro.HardwareModel {
    public enum ESessionState {
        SESSION_STATE_RESUMED = 1,
        SESSION_STATE_SUSPENDED = 0,
        SESSION_STATE_UNDEF = -1
    }
}
