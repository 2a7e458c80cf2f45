using VelmeTro.GUI;

namespace VelmeTro.Framework
{
    /// <summary>
    /// Providers reach this interface only as modes to add or remove. Registering and selecting
    /// them belongs to ISequenceManager.
    /// </summary>
    public interface ISequenceGUI
    {
        /// <summary>
        /// Add a sequence provider.
        /// </summary>
        /// <param name="provider"></param>
        void AddSequenceMode(ISequenceProvider provider);

        /// <summary>
        /// Remove a sequence provider
        /// </summary>
        /// <param name="provider"></param>
        void RemoveSequenceMode(ISequenceProvider provider);
    }

    /// <summary>
    /// RemovePanel takes the workflow topic as well as the panel. Pass the same topic that was
    /// given to AddPanel for that panel.
    /// </summary>
    public interface ISequenceManager
    {
        /// <summary>
        /// Registers the given sequence provider. Normally called by plugins.
        /// </summary>
        /// <param name="provider"></param>
        void Register(ISequenceProvider provider);

        /// <summary>
        /// Select a sequence provider.
        /// </summary>
        /// <param name="provider"></param>
        void SetMode(ISequenceProvider provider);

        /// <summary>
        /// Add a panel to the given workflow topic in which we want to
        /// display the most recently selected sequence.
        /// </summary>
        /// <param name="topic"></param>
        /// <param name="panel"></param>
        void AddPanel(WorkflowTopic topic, RALVONOControlPanel panel);

        /// <summary>
        /// Remove the given panel. Renders it unmanaged.
        /// </summary>
        /// <param name="topic"></param>
        /// <param name="panel"></param>
        void RemovePanel(WorkflowTopic topic, RALVONOControlPanel panel);

        /// <summary>
        /// The currently selected sequence provider.
        /// </summary>
        ISequenceProvider CurrentProvider { get; }
    }

}
