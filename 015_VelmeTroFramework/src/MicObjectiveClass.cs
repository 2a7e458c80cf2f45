/*
 * Represents one objective position, read from its property indexer. The values are magnification,
 * type, article number, parfocality, step width, the combi and auto-lower-Z flags, the TIRF flag,
 * the supported methods and the DIC and condenser prism lists. The constructor reads them without
 * refreshing the indexer, and Update refreshes and reads again. The setters for combi,
 * auto-lower-Z, article number, parfocality and step width write the value to the indexer property
 * when it exists, and to the cached field. The prism lookups find a method name in a list text and
 * take the single character that follows it after one separator character.
 */
using System;
using System.Diagnostics;

using VelmeTro.Framework;
using VelmeTro.Framework.Diagnostics;

namespace VelmeTro.Framework
{
    /// <summary>
    /// MicObjectiveClass
    /// </summary>
    public class MicObjectiveClass : MicItemBaseClass
    {
        /// <summary>
        /// Both flags are set from integers: 0 gives false, and any other value gives true.
        /// </summary>
        protected bool _fCombi = false;
        protected bool _fAutoLowerZ = false;
        /// <summary>
        /// True only when the specialties text equals "TIRF" exactly, unlike the substring test in
        /// MicFCubeClass.
        /// </summary>
        protected bool _IsTirf = false;
        /// <summary>
        /// These start at 0, not -1, so a missing property cannot be told apart from a stored 0.
        /// </summary>
        protected Int32 _iParfocality = 0;
        protected Int32 _iStepWidth = 0;
        /// <summary>
        /// Stay "?" until the magnification or type property is found.
        /// </summary>
        protected string _sMag = "?";
        protected string _sType = "?";
        protected string _sMethods = "";
        protected string _sArticleNo = "";
        /// <summary>
        /// Texts searched by the two prism lookups. An empty list gives -1 for every method.
        /// </summary>
        protected string _sDICPrismList = "";
        protected string _sCondenserPrismList = "";
        public MicObjectiveClass(Int32 iPos, ComponentPropertyIndexer cpi)
        {
            theTraceSwitcher = new TraceSwitch("MicObjectiveClass", "The Alrinor 'MicObjectiveClass' Tracer");
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "MicObjectiveClass.MicObjectiveClass()");
            IxleNor.Trace(theTraceSwitcher.TraceVerbose, "$Header: /RALVONO/Models/HWModelWrp/MicItemClass.cs 42    10/03/05 11:19 Devuser-a $");

            _iPosition = iPos;
            _CPI = cpi;
            ReadInitialSettings(false);

            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "MicObjectiveClass.MicObjectiveClass()");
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

                // MagStepWidth
                cpp = _CPI.GetByPID((Int32)Properties.ILObjectiveMagazineDepth);
                if (cpp != null)
                {
                    _iStepWidth = cpp.ValueInt;
                }

                // SingleParfocal
                cpp = _CPI.GetByPID((Int32)Properties.ILObjectiveParfocality);
                if (cpp != null)
                {
                    _iParfocality = cpp.ValueInt;
                }

                // Article No
                cpp = _CPI.GetByPID((Int32)Properties.ILObjectiveArticleNumber);
                if (cpp != null)
                {
                    _sArticleNo = cpp.ValueString;
                }

                // Mag
                cpp = _CPI.GetByPID((Int32)Properties.ILObjectiveMagnification);
                if (cpp != null)
                {
                    _sMag = cpp.ValueString;
                }

                // Type (HC PLAN U)
                cpp = _CPI.GetByPID((Int32)Properties.ILObjectiveBrand);
                if (cpp != null)
                {
                    _sType = cpp.ValueString;
                }

                // Combi 
                cpp = _CPI.GetByPID((Int32)Properties.ILObjectiveCombi);
                if (cpp != null)
                {
                    if (0 == cpp.ValueInt)
                    {
                        _fCombi = false;
                    }
                    else
                    {
                        _fCombi = true;
                    }
                }

                // Supported Methods
                cpp = _CPI.GetByPID((Int32)Properties.ILObjectiveSupportedImagingMethodNo);
                if (cpp != null)
                {
                    _sMethods = cpp.ValueString;
                }

                cpp = _CPI.GetByPID((Int32)Properties.ILObjectiveDICPrismList);
                if (cpp != null)
                {
                    _sDICPrismList = cpp.ValueString;
                }

                cpp = _CPI.GetByPID((Int32)Properties.ILObjectiveCondenserPrismList);
                if (cpp != null)
                {
                    _sCondenserPrismList = cpp.ValueString;
                }

                cpp = _CPI.GetByPID((Int32)Properties.ILObjectiveAdditionalData);
                if (cpp != null)
                {
                    _IsTirf = "TIRF" == cpp.ValueString;
                }

                cpp = _CPI.GetByPID((Int32)Properties.ILObjectiveLowerZ);
                // Only this read is wrapped in a try. A hardware exception while reading the value
                // sets auto-lower-Z to false.
                try
                {
                    if (cpp != null)
                    {
                        if (0 == cpp.ValueInt)
                        {
                            _fAutoLowerZ = false;

                        }
                        else
                        {
                            _fAutoLowerZ = true;
                        }
                    }
                }
                catch (HardwareModel.Exception)
                {
                    _fAutoLowerZ = false;
                }
            }
        }

        public override void Update()
        {
            ReadInitialSettings(true);
        }
        /// <summary>
        /// An empty or null methods text accepts every method, unlike MicFCubeClass. Otherwise this
        /// is a substring test, so "A" matches "AB".
        /// </summary>
        public bool IsValidMethod(string sMethod)
        {
            if (string.IsNullOrEmpty(_sMethods) || _sMethods.IndexOf(sMethod) >= 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Finds the first occurrence of sMethod and reads the one character after a single
        /// separator. With a list such as "BF:1;DIC:2" and method "DIC", the match is at index 5
        /// and the length is 3, so index 9 is read, giving 2. Only one digit is read, so no
        /// position above 9 can be returned. Returns -1 when the list is empty or the method is
        /// absent.
        /// </summary>
        public Int32 GetDICPrismPosForMethod(string sMethod)
        {
            Int32 iIndex = -1;
            Int32 iRetValue = -1;
            string sDICPp = "";

            if (_sDICPrismList != "")
            {
                iIndex = _sDICPrismList.IndexOf(sMethod);
                if (iIndex > -1)
                {
                    sDICPp = _sDICPrismList.Substring(iIndex + sMethod.Length + 1, 1);
                    try
                    {
                        iRetValue = Convert.ToInt32(sDICPp);
                    }
                    catch (HardwareModel.Exception ee)
                    {
                        IxleNor.Trace(true, "Exception Message: {0}; Source: {1}; StackTrace: {2}", ee.GetErrorText(), ee.Source, ee.StackTrace);
                        return (-1);
                    }
                }
            }
            return (iRetValue);
        }

        /// <summary>
        /// Same lookup as GetDICPrismPosForMethod, on the condenser prism list: one digit at the
        /// match index plus the method length plus one. Returns -1 when the list is empty or the
        /// method is absent.
        /// </summary>
        public Int32 GetCondenserPrismPosForMethod(string sMethod)
        {
            Int32 iIndex = -1;
            Int32 iRetValue = -1;
            string sCPp = "";

            if (_sCondenserPrismList != "")
            {
                iIndex = _sCondenserPrismList.IndexOf(sMethod);
                if (iIndex > -1)
                {
                    sCPp = _sCondenserPrismList.Substring(iIndex + sMethod.Length + 1, 1);
                    try
                    {
                        iRetValue = Convert.ToInt32(sCPp);
                    }
                    catch (HardwareModel.Exception ee)
                    {
                        IxleNor.Trace(true, "Exception Message: {0}; Source: {1}; StackTrace: {2}", ee.GetErrorText(), ee.Source, ee.StackTrace);
                        return (-1);
                    }
                }
            }
            return (iRetValue);
        }

        public string Magnification
        {
            get
            {
                return (_sMag);
            }
        }
        public string ModeType
        {
            get
            {
                return (_sType);
            }
        }
        public bool Combi
        {
            get
            {
                return (_fCombi);
            }
            set
            {
                // Writes 1 or 0 to the indexer property when it exists. The cached flag takes the
                // new value even when the property is missing.
                MicPropertyBaseClass cpp = _CPI.GetByPID((Int32)Properties.ILObjectiveCombi);
                if (cpp != null)
                {
                    if (value == true)
                        cpp.ValueInt = 1;
                    else
                        cpp.ValueInt = 0;
                }
                _fCombi = value;
            }
        }
        public Boolean IsTirf
        {
            get
            {
                return _IsTirf;
            }
        }
        public Boolean AutoLowerZ
        {
            get
            {
                return (_fAutoLowerZ);
            }
            set
            {
                // Hardware exceptions from the write are dropped, and the cached flag still takes
                // the new value.
                try
                {
                    MicPropertyBaseClass cpp = _CPI.GetByPID((Int32)Properties.ILObjectiveLowerZ);
                    if (cpp != null)
                    {
                        if (value == true)
                            cpp.ValueInt = 1;
                        else
                            cpp.ValueInt = 0;
                    }
                }
                catch (HardwareModel.Exception)
                {
                }
                _fAutoLowerZ = value;
            }
        }
        public string Methods
        {
            get
            {
                return (_sMethods);
            }
        }
        public string ArticleNumber
        {
            get
            {
                return _sArticleNo;
            }
            set
            {
                // The text goes to the indexer property when it exists, and then to the cache that
                // the getter returns.
                MicPropertyBaseClass cpp = _CPI.GetByPID((Int32)Properties.ILObjectiveArticleNumber);
                if (cpp != null)
                {
                    cpp.ValueString = value;
                }
                _sArticleNo = value;
            }
        }
        public Int32 Parfocality
        {
            get
            {
                return _iParfocality;
            }
            set
            {
                // Same write-through as ArticleNumber: the indexer property is written if present,
                // and the cache is written in any case.
                MicPropertyBaseClass cpp = _CPI.GetByPID((Int32)Properties.ILObjectiveParfocality);
                if (cpp != null)
                {
                    cpp.ValueInt = value;
                }
                _iParfocality = value;
            }
        }
        public Int32 StepWidth
        {
            get
            {
                return _iStepWidth;
            }
            set
            {
                // Step width is written through the magazine-depth property id, which is the one
                // the read above uses.
                MicPropertyBaseClass cpp = _CPI.GetByPID((Int32)Properties.ILObjectiveMagazineDepth);
                if (cpp != null)
                {
                    cpp.ValueInt = value;
                }
                _iStepWidth = value;
            }
        }
    }
}
