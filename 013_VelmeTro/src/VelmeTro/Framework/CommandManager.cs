/*
 * Runs commands past a list of auditors and keeps undo and redo stacks. Execute stores successful
 * undoable commands, Undo moves them to the redo stack, and Redo moves them back. Each auditor is
 * given the command before it runs and its result as a string afterwards.
 */
using System.Collections.Generic;

using System.Collections.ObjectModel;

namespace VelmeTro.Framework
{
    public class CommandManager : ICommandManager
    {
        Collection<IAuditor> auditors;

        /// <summary>
        /// The top of undoStack is the most recently executed or redone command that can still be
        /// undone.
        /// </summary>
        Stack<IUndoCommand> undoStack = new Stack<IUndoCommand>();
        Stack<IUndoCommand> redoStack = new Stack<IUndoCommand>();

        public CommandManager()
        {
            auditors = new Collection<IAuditor>();
        }

        public void AddAudit(IAuditor auditor)
        {
            auditors.Add(auditor);
        }

        public void RemoveAudit(IAuditor a)
        {
            auditors.Remove(a);
        }

        public bool Execute(ICommand cmd)
        {
            bool result = true;

            foreach (IAuditor a in auditors)
            {
                a.Log(cmd);
            }

            result = cmd.Execute();

            foreach (IAuditor a in auditors)
            {
                a.Log(result.ToString());
            }

            // Only a command that returned true and implements IUndoCommand is kept for undo; a
            // failed one is logged but not stored.
            if (result)
            {
                if (cmd is IUndoCommand)
                {
                    undoStack.Push(cmd as IUndoCommand);
                }
            }

            // Every Execute, whether it succeeds or not, empties the redo history.
            redoStack.Clear();

            return result;
        }

        public bool Undo()
        {
            bool result = true;

            // With an empty stack nothing is logged and true is returned.
            if (undoStack.Count > 0)
            {
                IUndoCommand cmd = undoStack.Pop();
                // The command moves to redoStack before cmd.Undo runs, so it stays there even if
                // its Undo returns false.
                redoStack.Push(cmd);

                foreach (IAuditor a in auditors)
                {
                    a.Log("Undoing ");
                    a.Log(cmd);
                }

                result = cmd.Undo();

                foreach (IAuditor a in auditors)
                {
                    a.Log(result.ToString());
                }
            }

            return result;
        }

        public bool Redo()
        {
            bool result = true;

            if (redoStack.Count > 0)
            {
                IUndoCommand cmd = redoStack.Pop();
                undoStack.Push(cmd);


                foreach (IAuditor a in auditors)
                {
                    a.Log("Redoing ");
                    a.Log(cmd);
                }

                result = cmd.Execute();

                foreach (IAuditor a in auditors)
                {
                    a.Log(result.ToString());
                }
            }

            return result;
        }

        public bool Undo(int n)
        {
            bool result = true;

            // The loop's third part calls Undo and then decrements n, stopping after n calls or at
            // the first false. For example, n=3 with the second Undo failing makes two calls and
            // returns false, while n<=0 makes no calls and returns true.
            for (; (result && n > 0); result = Undo(), n--) ;

            return result;
        }

        public bool Redo(int n)
        {
            bool result = true;

            // Same pattern as Undo(int), calling Redo up to n times.
            for (; (result && n > 0); result = Redo(), n--) ;

            return result;
        }

        public void Clear()
        {
            foreach (IAuditor a in auditors)
            {
                a.Log("Clearing stacks ");
            }

            undoStack.Clear();
            redoStack.Clear();
        } 


    }
}
