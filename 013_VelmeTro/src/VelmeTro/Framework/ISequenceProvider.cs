using System;
using System.Drawing;
using System.Windows.Forms;

namespace VelmeTro.Framework
{
    /// <summary>
    /// Base interface a plug-in must implement to integrate in a <see cref="WorkflowTopic"/>.
    /// </summary>
    /// <remarks>
    /// <para>The plug-in must implement interface <see cref="ISequenceProvider"/> during its initialisation. The plug-in will get
    /// called by the framework each time the user activates the sequence tab provided by the sequence provider.</para>
    /// <para>Note that all the objects for the sequence plugin to integrate itself into the main application are provided
    /// by the framework.</para>
    /// <seealso cref="IPlugin"/>
    /// <seealso cref="WorkflowTopic"/>
    /// </remarks>
    public interface ISequenceProvider
    {
        /// <summary>
        /// Invoked when the sequence tab has been selected.
        /// </summary>
        /// <remarks>
        /// <para>This method is called when the user selects the sequence tab in the application.</para>
        /// <para>The sequence manager is provided with the parameter <em>seqMgr</em> only in this method.</para>
        /// </remarks>
        /// <param name="topic">workflow topic</param>
        /// <param name="seqMgr">interface to framework component to fill the ribbon tab</param>
        void TabPageActivated(WorkflowTopic topic, ISequenceManager seqMgr);

        /// <summary>
        /// Invoked when the sequence tab is deactivated
        /// </summary>
        void TabPageDeactivated(WorkflowTopic topic, ISequenceManager seqMgr);

        /// <summary>
        /// Called once when the application window is loaded and all initialisation in the framework are finished.
        /// </summary>
        /// <param name="seqMgr">interface to framework component to fill the tabs</param>
        void InitialiseSequence(ISequenceManager seqMgr);

        /// <summary>
        /// Image for the small icon (16x16 pixel).
        /// </summary>
        Image SmallIcon { get; }

        /// <summary>
        /// Image for the large icon (24x24 pixel).
        /// </summary>
        Image LargeIcon { get; }

        /// <summary>
        /// Tooltip
        /// </summary>
        string Tooltip { get; }
        
        /// <summary>
        /// Will be used, if the language-dependent displayname cannot be obtained from the onboard messages.
        /// </summary>
        string DisplayName { get; }

        /// <summary>
        /// Will be used, if the language-dependent description cannot be obtained from the ribbon messages.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Will be used, if the language-dependent tabtext cannot be obtained from the ribbon messages.
        /// </summary>
        string TabText { get; }

        /// <summary>
        /// The workflow topics which are needed so that an user activating the workflow would not be
        /// informed about the missing hardware. 
        /// </summary>
        WorkflowTopic[] RequiredWorkflowTopics { get; }

        /// <summary>
        /// Click event handler of the alrinor action button in the sequence tab
        /// </summary>
        EventHandler AlrinorActionButtonClick { get; }

        /// <summary>
        /// Shows the help system for the sequence
        /// </summary>
        void ShowHelp(WorkflowTopic topic, HelpEventArgs e);
    }
}
