/*
 * Lists snapshot kinds, with __SNAPSHOT_MAX = 3 one past the highest kind.
 */
namespace VelmeTro.HardwareModel {
    public enum ESnapshotType {
        __SNAPSHOT_MAX = 3,
        SNAPSHOT_STATE = 2,
        SNAPSHOT_PROFILE = 1,
        SNAPSHOT_NONE = 0,
    }
}
