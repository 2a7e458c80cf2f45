namespace VelmeTro.Framework
{
    /// <summary>
    /// Interface IUndoCommand defines undo and redo capabilities
    /// </summary>
    public interface IUndoCommand : ICommand
    {
        /// <summary>
        /// Undo last executed command.
        /// </summary>
        /// <returns>True if command was executed successfully, otherwise false.</returns>
        bool Undo();
    }
}
