/*
 * Describes one port, read by position from the property list of the first entry of the given
 * indexer. Entry 0 is the port name, entry 1 its magnification, entry 2 its article number and,
 * when present, entry 3 a camera text. The name is turned into a display name and a short name
 * through the assembly's HWModelWrpStrings resources. The magnification text is parsed into a
 * double with en-US number formatting. The constructor reads once without refreshing, and Update
 * refreshes first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;

using VelmeTro.Framework;
using VelmeTro.Framework.Diagnostics;
using System.Resources;
using System.Reflection;

namespace VelmeTro.Framework
{
    /// <summary>
    /// Summary description for MicPortsClass
    /// </summary>
    public class MicPortsClass : MicItemBaseClass
    {
        protected string _sName = "-";
        protected string _sMagnification = "0.0";
        protected string _sCamera = "";
        protected Int32 _iArticleNo = -1;
        /// <summary>
        /// 1.0 means no magnification. Empty, "-" and "0" texts also map to 1.0, and a text that
        /// fails to parse keeps the last value.
        /// </summary>
        protected double _dMagnification = 1.0f;
        /// <summary>
        /// Both names stay null until a name property has been read.
        /// </summary>
        protected string _DisplayName = null;
        protected string _ShortName = null;
        protected ResourceManager theResouceManager = null;

        public MicPortsClass(Int32 iPos, ComponentPropertyIndexer cpi)
        {
            theTraceSwitcher = new TraceSwitch("MicPortsClass", "The Alrinor 'MicPortsClass' Tracer");
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "MicPortsClass.MicPortsClass()");
            IxleNor.Trace(theTraceSwitcher.TraceVerbose, "$Header: /RALVONO/Models/HWModelWrp/MicItemClass.cs 42    10/03/05 11:19 Devuser-a $");

            // Created before the first read, because the name mapping needs it.
            theResouceManager = new ResourceManager("VelmeTro.Framework.Resources.HWModelWrpStrings", Assembly.GetExecutingAssembly());

            _iPosition = iPos;

            // Only the property list of the indexer's first entry is kept, not the indexer itself.
            // The reads below address that list by index.
            _CPI = cpi[0].theProperties;
            ReadInitialSettings(false);

            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "MicPortsClass.MicPortsClass()");
        }
        protected override void ReadInitialSettings(bool bNativeRead)
        {
            MicPropertyBaseClass cpp = null;
            string portStr = "";

            if (_CPI != null)
            {
                if (bNativeRead == true)
                {
                    _CPI.Update();
                }
                // Port Id
                cpp = _CPI[0];
                if (cpp != null)
                {
                    _sName = cpp.ValueString;
                    // Names that begin with "DOC-" carry the port kind after the four-character
                    // prefix. For example, "DOC-TOP" gives "TOP", which is looked up as "Top-Port"
                    // and "Top". An unknown suffix is shown as it is.
                    if (_sName.StartsWith("DOC-"))
                    {
                        portStr = _sName.Remove(0, 4);
                        if (portStr == "VISUAL")
                        {
                            _DisplayName = theResouceManager.GetString("Eyepieces");
                            _ShortName = theResouceManager.GetString("Eyepieces");
                        }
                        else if (portStr == "REAR")
                        {
                            _DisplayName = theResouceManager.GetString("Rear-Port");
                            _ShortName = theResouceManager.GetString("Rear");
                        }
                        else if (portStr == "TOP")
                        {
                            _DisplayName = theResouceManager.GetString("Top-Port");
                            _ShortName = theResouceManager.GetString("Top");
                        }
                        else if (portStr == "BOTTOM")
                        {
                            _DisplayName = theResouceManager.GetString("Bottom-Port");
                            _ShortName = theResouceManager.GetString("Bottom");
                        }
                        else if (portStr == "LEFT")
                        {
                            _DisplayName = theResouceManager.GetString("Left Side-Port");
                            _ShortName = theResouceManager.GetString("Left");
                        }
                        else if (portStr == "RIGHT")
                        {
                            _DisplayName = theResouceManager.GetString("Right Side-Port");
                            _ShortName = theResouceManager.GetString("Right");
                        }
                        else
                        {
                            _DisplayName = portStr;
                            _ShortName = portStr;
                        }
                    }
                    else if (_sName.StartsWith("DOC1"))
                    {
                        // Reached for names that start with "DOC1" (not "DOC-"). The match is on
                        // the prefix only, so anything after "DOC1" gets the same names.
                        _DisplayName = theResouceManager.GetString("Docu-Port1");
                        _ShortName = theResouceManager.GetString("DocuPort1");
                    }
                    else if (_sName.StartsWith("DOC2"))
                    {
                        _DisplayName = theResouceManager.GetString("Docu-Port2");
                        _ShortName = theResouceManager.GetString("DocuPort2");
                    }
                    else if (_sName.StartsWith("VISUAL"))
                    {
                        _DisplayName = theResouceManager.GetString("Eyepieces");
                        _ShortName = theResouceManager.GetString("Eyepieces");
                    }
                    else
                    {
                        // Any other name is used unchanged as both the display name and the short
                        // name.
                        _DisplayName = _sName;
                        _ShortName = _sName;
                    }

                }
                // Port Magnification
                cpp = _CPI[1];
                if (cpp != null)
                {
                    _sMagnification = cpp.ValueString;
                    try
                    {
                        // The culture is fixed, so a text such as "1.25" parses as 1.25 whatever
                        // the machine's culture.
                        System.Globalization.NumberFormatInfo nfi = new System.Globalization.CultureInfo(@"en-US", false).NumberFormat;
                        if (_sMagnification != "" && _sMagnification != "-" && _sMagnification != "0")
                        {
                            _dMagnification = System.Convert.ToDouble(_sMagnification, nfi);
                        }
                        else
                        {
                            _dMagnification = 1.0;
                        }
                    }
                    catch (Exception ee)
                    {
                        // A parse failure is only traced. _dMagnification keeps its previous value
                        // while _sMagnification already holds the new text.
                        IxleNor.Trace(true, "Exception Message: {0}; Source: {1}; StackTrace: {2}", ee.Message, ee.Source, ee.StackTrace);
                    }
                }
                // Article No
                cpp = _CPI[2];
                if (cpp != null)
                {
                    // Read as an integer here; the objective's article number is a text.
                    _iArticleNo = cpp.ValueInt;
                }
                // Camera Button
                if (_CPI.Count >= 4)
                {
                    // Index 3 is read only when the list has at least four entries. Indices 0 to 2
                    // are read without a count check.
                    cpp = _CPI[3];
                    if (cpp != null)
                    {
                        _sCamera = cpp.ValueString;
                    }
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

        public string DisplayName
        {
            get
            {
                return (_DisplayName);
            }
        }

        public string ShortName
        {
            get
            {
                return (_ShortName);
            }
        }

        public double Magnification
        {
            get
            {
                return (_dMagnification);
            }
        }
        public Int32 ArticleNo
        {
            get
            {
                return (_iArticleNo);
            }
        }
        public string Camera
        {
            get
            {
                return (_sCamera);
            }
        }
    }
}
