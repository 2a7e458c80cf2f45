/*
 * Wraps one DIC prism position. The constructor stores the position and the property indexer, then
 * reads the prism name once from the indexer's current values. Update refreshes the indexer first
 * and then reads the name again. The name stays "-" when no indexer was given or the prism-name
 * property is missing.
 */
using System;
using System.Diagnostics;

using VelmeTro.Framework;
using VelmeTro.Framework.Diagnostics;

namespace VelmeTro.Framework
{
    /// <summary>
    /// MicDICPrismClass
    /// </summary>
    public class MicDICPrismClass : MicItemBaseClass
    {
        /// <summary>
        /// Holds "-" until a prism-name property is found. A later read that finds no such property
        /// keeps the name read before.
        /// </summary>
        protected string _sName = "-";

        public MicDICPrismClass(Int32 iPos, ComponentPropertyIndexer cpi)
        {
            theTraceSwitcher = new TraceSwitch("MicDICPrismClass", "The Alrinor 'MicDICPrismClass' Tracer");
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "MicDICPrismClass.MicDICPrismClass()");
            IxleNor.Trace(theTraceSwitcher.TraceVerbose, "$Header: /RALVONO/Models/HWModelWrp/MicItemClass.cs 42    10/03/05 11:19 Devuser-a $");

            _iPosition = iPos;
            _CPI = cpi;
            // Passing false makes the first read use what the indexer already holds, without
            // calling its Update.
            ReadInitialSettings(false);

            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "MicDICPrismClass.MicDICPrismClass()");
        }
        protected override void ReadInitialSettings(bool bNativeRead)
        {
            MicPropertyBaseClass cpp = null;
            if (_CPI != null)
            {
                if (bNativeRead == true)
                {
                    _CPI.Update();
                }

                cpp = _CPI.GetByPID((Int32)Properties.ILDefinedFloatFeature1Value);
                if (cpp != null)
                {
                    _sName = cpp.ValueString;
                }
            }
        }
        public override void Update()
        {
            ReadInitialSettings(true);
        }
        public string Name
        {
            get
            {
                return (_sName);
            }
        }
    }
}
