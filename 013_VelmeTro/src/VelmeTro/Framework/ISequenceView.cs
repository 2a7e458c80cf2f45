namespace VelmeTro.Framework
{
    /// <summary>
    /// Interface for acccess to the sequence view (inside MDI parent view)
    /// </summary>
    /// <remarks>
    /// <para>Does provide three functions which allow to activate, deactivate or initialise a registered sequence tab page. 
    /// </para>    
    /// </remarks>
    /// <seealso cref="ISequenceProvider"/>
    public interface ISequenceView
    {
        /// <summary>
        /// Activates the registered sequence.
        /// </summary>
        void ActivateSequenceTab();

        /// <summary>
        /// Deactivates the registered sequence.
        /// </summary>
        void DeactivateSequenceTab();

        /// <summary>
        /// Initialises the registered sequence.
        /// </summary>
        void InitialiseSequence();

    }

}
