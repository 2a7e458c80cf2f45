namespace VelmeTro.Framework
{
    /// <summary>
    /// Workflow topics of the application
    /// </summary>
    public enum WorkflowTopic
    {
        /// <summary>
        /// Setup is 0 and is the value of an uninitialised WorkflowTopic.
        /// </summary>
        Setup = 0,
        Acquire = 1,
        Browse = 2,
        Process = 3,
        /// <summary>No workflow step.</summary>
        None = -1,
        // Other names callers use for the steps above.
        Capture = Acquire,
        Acquisition = Acquire,
        ACQUISITION = Acquire,
        LiveMode = Acquire,
        ImageViewerMode = Browse,
        Application = Process
    }
}
