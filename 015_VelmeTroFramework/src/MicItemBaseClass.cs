/*
 * Common base for the microscope item wrappers. It holds the trace switch, the property indexer
 * the item reads from and the item's position, and maps the item property names to hardware
 * property ids. Each derived item sets _iPosition and _CPI in its own constructor and then calls
 * ReadInitialSettings(false). Its Update override calls ReadInitialSettings(true), so the indexer
 * is refreshed before the values are read again. The base versions of both methods do nothing.
 */
using System;
using System.Diagnostics;

using VelmeTro.Framework;
using VelmeTro.Framework.Diagnostics;

using Path = System.IO.Path;

namespace VelmeTro.Framework
{
    /// <summary>
    /// Summary description for MicItemBaseClass.
    /// </summary>
    public class MicItemBaseClass
    {
        /// <summary>
        /// Each derived constructor replaces this switch after the base constructor has run, so
        /// item tracing ends up under the derived switch name.
        /// </summary>
        protected TraceSwitch				theTraceSwitcher = null;

        /// <summary>
        /// Null in the base class; the derived constructors assign it. Every ReadInitialSettings
        /// override reads nothing while it is null.
        /// </summary>
        protected ComponentPropertyIndexer _CPI = null;

        /// <summary>
        /// The ids of the item properties under the names the item classes read them by; the values are
        /// those of MICPROPID (objectives, filter cubes, memory slots, DIC prisms).
        /// </summary>
        protected enum Properties
        {
            ILObjectiveMagnification = (int)VelmeTro.HardwareModel.MICPROPID.PROP_MAGNIFICATION,
            ILObjectiveArticleNumber = (int)VelmeTro.HardwareModel.MICPROPID.PROP_ARTICLE_NO,
            ILObjectiveParfocality = (int)VelmeTro.HardwareModel.MICPROPID.PROP_PARFOCALITY,
            ILObjectiveMagazineDepth = (int)VelmeTro.HardwareModel.MICPROPID.PROP_STEPWIDTH,
            ILObjectiveBrand = (int)VelmeTro.HardwareModel.MICPROPID.PROP_OBJECTIVE_TYPE,
            ILObjectiveCombi = (int)VelmeTro.HardwareModel.MICPROPID.PROP_OBJECTIVE_TYPE_COMBI_FLAG,
            ILObjectiveSupportedImagingMethodNo = (int)VelmeTro.HardwareModel.MICPROPID.PROP_METHODS,
            /// <summary>
            /// MicObjectiveClass reads these two prism entries as texts and searches them for a
            /// method name.
            /// </summary>
            ILObjectiveDICPrismList = (int)VelmeTro.HardwareModel.MICPROPID.PROP_DIC_TURRET_POSITION,
            ILObjectiveCondenserPrismList = (int)VelmeTro.HardwareModel.MICPROPID.PROP_CONDENSER_TURRET_POSITION,
            ILObjectiveAdditionalData = (int)VelmeTro.HardwareModel.MICPROPID.PROP_OBJECTIVE_SPECIALTIES,
            ILObjectiveLowerZ = (int)VelmeTro.HardwareModel.MICPROPID.PROP_OBJECTIVE_FORCE_AUTO_LOWERZ,
            ILFluoName = (int)VelmeTro.HardwareModel.MICPROPID.PROP_ILTURRET_CUBE_NAME,
            ILFluoSupportedImagingMethodName = (int)VelmeTro.HardwareModel.MICPROPID.PROP_ILTURRET_CUBE_METHODS,
            ILDazzleProtect = (int)VelmeTro.HardwareModel.MICPROPID.PROP_ILTURRET_CUBE_DAZZLEPROTECTION,
            ILFluoExciterWavelengthMin = (int)VelmeTro.HardwareModel.MICPROPID.PROP_ILTURRET_CUBE_EXCITER_WAVELENGTH_MIN,
            ILFluoExciterWavelengthMax = (int)VelmeTro.HardwareModel.MICPROPID.PROP_ILTURRET_CUBE_EXCITER_WAVELENGTH_MAX,
            ILFluoEmitterWavelengthMin = (int)VelmeTro.HardwareModel.MICPROPID.PROP_ILTURRET_CUBE_EMITTER_WAVELENGTH_MIN,
            ILFluoEmitterWavelengthMax = (int)VelmeTro.HardwareModel.MICPROPID.PROP_ILTURRET_CUBE_EMITTER_WAVELENGTH_MAX,
            ILFluoBeamsplitterWavelength = (int)VelmeTro.HardwareModel.MICPROPID.PROP_ILTURRET_CUBE_BEAMSPLITTER_WAVELENGTH,
            ILFluoEmitterBands = (int)VelmeTro.HardwareModel.MICPROPID.PROP_ILTURRET_CUBE_EMITTER_BANDS,
            ILFluoAdditionalData = (int)VelmeTro.HardwareModel.MICPROPID.PROP_ILTURRET_CUBE_SPECIALTIES,
            ILFluoBaseName = (int)VelmeTro.HardwareModel.MICPROPID.PROP_ILTURRET_CUBE_FILTERSET,
            ILMemorySlotImagingMethodNo = (int)VelmeTro.HardwareModel.MICPROPID.PROP_MEM_METHOD,
            ILMemorySlotObjectiveSlot = (int)VelmeTro.HardwareModel.MICPROPID.PROP_MEM_OBJECTIVE_NO,
            ILMemorySlotIlTurretSlot = (int)VelmeTro.HardwareModel.MICPROPID.PROP_MEM_CUBE_NO,
            /// <summary>
            /// The member name does not match the property it maps to: MicDICPrismClass reads its
            /// prism name through this entry.
            /// </summary>
            ILDefinedFloatFeature1Value = (int)VelmeTro.HardwareModel.MICPROPID.PROP_DICTURRET_PRISM_NAME
        }
        /// <summary>
        /// Stays -1 until a derived constructor stores the position it was given.
        /// </summary>
        protected Int32 _iPosition = -1;
        public MicItemBaseClass()
        {
            theTraceSwitcher = new TraceSwitch("MicItemBaseClass", "The Alrinor 'MicItemBaseClass' Tracer");
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "MicItemBaseClass.MicBaseItemClass()");
            IxleNor.Trace(theTraceSwitcher.TraceVerbose, "$Header: /RALVONO/Models/HWModelWrp/MicItemClass.cs 42    10/03/05 11:19 Devuser-a $");

            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "MicItemBaseClass.MicItemBaseClass()");
        }
        public Int32 Position
        {
            get { return _iPosition; }
        }
        /// <summary>
        /// For the overrides, true means call _CPI.Update() before reading, and false means read
        /// what the indexer already holds.
        /// </summary>
        protected virtual void ReadInitialSettings(bool bNativeRead)
        {
        }
        /// <summary>
        /// Builds the path Libraries\HWModel under the folder the running Windows Forms application
        /// started from; MicFCubeClass passes it to FluoInfo. Whether the folder exists is not
        /// checked.
        /// </summary>
        protected string GetRALVONORootDirectory()
        {
            string appStartDir = System.Windows.Forms.Application.StartupPath;
            return System.IO.Path.Combine(appStartDir, @"Libraries\HWModel");
        }
        /// <summary>
        /// Does nothing here; the derived items override it to re-read their properties with a
        /// refresh.
        /// </summary>
        public virtual void Update()
        {
        }
    }
}
