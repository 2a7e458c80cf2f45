using System.Windows.Forms;
using SubControlsLib = VelmeTro.SubControls; 

namespace VelmeTro.Framework
{
    /// <summary>
    /// The ProviderButtonMap class maps Sequence Provider instances to the 
    /// buttons on the tool bar so that when the button is clicked, the corresponding
    /// change mode event handler can be fired with the correct ImageProvider attached to the event handler
    /// </summary>
    /// 
    public class ProviderButtonMap
    {
        private ISequenceProvider sequenceProvider;
        private SubControlsLib.ToolBarBtn button;
        public ProviderButtonMap(ISequenceProvider provider, VelmeTro.SubControls.ToolBarBtn button)
        {
            sequenceProvider = provider;
            this.button = button;
        }
        public ISequenceProvider SequenceProvider
        {
            get
            {
                return sequenceProvider;
            }
        }
        public VelmeTro.SubControls.ToolBarBtn Button
        {
            get
            {
                return button;
            }
        }
    }
}
