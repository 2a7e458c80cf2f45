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
        Process = 3
    }
}
