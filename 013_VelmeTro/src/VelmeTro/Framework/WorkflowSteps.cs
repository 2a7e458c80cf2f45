/*
 * Converts between WorkflowTopic values and their localized captions, reading each caption by key
 * from the resource manager given at construction, with each key spelled as the topic's name.
 * GetWorkflowTopic and GetWorkflowText are inverse lookups over the same four keys.
 */
using System.Resources;
using System.Diagnostics;

namespace VelmeTro.Framework
{
    /// <summary>
    /// Translates between workflow topics and their display texts.
    /// </summary>
    internal class WorkflowSteps
    {
        private ResourceManager resourceManager;
        internal WorkflowSteps(ResourceManager resourceManager)
        {
            this.resourceManager = resourceManager;
        }
        internal WorkflowTopic GetWorkflowTopic(string text)
        {
            // Text matching none of the four captions falls through to the else branch and still
            // yields Setup; matching is an exact, case-sensitive string comparison.
            WorkflowTopic result = WorkflowTopic.Setup;
            
            if (text == resourceManager.GetString("Setup"))
            {
                result = WorkflowTopic.Setup;
                
            }
            else if (text == resourceManager.GetString("Acquire"))
            {
                result = WorkflowTopic.Acquire;
            }
            else if (text == resourceManager.GetString("Browse"))
            {
                result = WorkflowTopic.Browse;
            }
            else if (text == resourceManager.GetString("Process"))
            {
                result = WorkflowTopic.Process;
            }
            else
            {
                Trace.Assert(true, "You must define a translation for each new WorkflowTopic enum");
            }
            return result;
        }
        internal string GetWorkflowText(WorkflowTopic topic)
        {
            // Stays null for any topic value outside the four cases, for example a value cast from
            // an undefined integer.
            string result = null;
            try
            {
                switch (topic)
                {
                    case WorkflowTopic.Acquire:
                        {
                            result = resourceManager.GetString("Acquire");
                            break;
                        }
                    case WorkflowTopic.Setup:
                        {
                            result = resourceManager.GetString("Setup");
                            break;
                        }
                    case WorkflowTopic.Browse:
                        {
                            result = resourceManager.GetString("Browse");
                            break;
                        }
                    case WorkflowTopic.Process:
                        {
                            result = resourceManager.GetString("Process");
                            break;
                        }
                }
            }
            catch
            {
                Trace.Assert(true, "You must define a translation for each new WorkflowTopic enum");
                // Any exception raised by the resource lookup is replaced with an
                // ArgumentException naming the topic parameter, so the original exception type
                // does not reach callers.
                System.ArgumentException exc = new System.ArgumentException("You must define a translation for each new WorkflowTopic enum", "topic");
                throw exc;
            }
            return result;
        }
    }
}
