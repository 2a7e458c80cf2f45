/*
 * Resolves a device identifier to an Icon read from resources embedded in this assembly. GetIcon
 * turns its argument into an int, either directly for a boxed int or through ToString and
 * GetObjectId for anything else. A switch then picks an .ico file name, and GetResourceIcon opens
 * the matching manifest stream. The constructor loads one fallback icon that UnKnowIcon exposes,
 * but GetIcon never returns it, so callers must substitute it themselves when they get null. A
 * TraceSwitch created first in the constructor supplies the flag passed with each IxleNor call.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;

using VelmeTro.Framework;
using VelmeTro.Framework.Diagnostics;

namespace VelmeTro.Framework 
{
    public class AhmResources
    {
        /// <summary>
        /// Built in the constructor; its TraceVerbose and TraceError levels are passed as the first
        /// argument of every IxleNor call in this class.
        /// </summary>
        protected TraceSwitch theTraceSwitcher;
        /// <summary>
        /// Fallback icon loaded once in the constructor and never replaced; it stays null when
        /// UnKnowDevice.ico is not embedded.
        /// </summary>
        protected Icon theUnKnowIcon;


        public AhmResources() 
        {
            theTraceSwitcher = new TraceSwitch("AhmResources", "The Alrinor 'AhmResources' Tracer");
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "AhmResources::AhmResources()");
            IxleNor.Trace(theTraceSwitcher.TraceVerbose, "$Header: /RALVONO/Libraries/HWResources/AhmResources.cs 13    7/12/04 11:42 Smith-a $");
		    
            // A missing resource does not throw here; it only leaves the field null, and the next
            // line traces that only when TraceError is on.
            theUnKnowIcon = GetResourceIcon("UnKnowDevice.ico");
            IxleNor.Trace(theTraceSwitcher.TraceError && (theUnKnowIcon == null), "AhmResources::AhmResources() : Load of 'UnKnowDevice.ico' failed!");
            
            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "AhmResources::AhmResources()");
        }

        /// <summary>
        /// Returns null both for IDs listed without an icon and for unmatched IDs, and only the
        /// unmatched ones are traced as errors. Nothing is cached, so each successful call builds a
        /// new Icon from the resource stream, and repeated calls for the same ID yield separate
        /// objects.
        /// </summary>
        public Icon GetIcon(object deviceID) 
        {
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "AhmResources::GetIcon( deviceID{0} )",deviceID);

            int theID;
            // Only a boxed int takes the direct path, and a null deviceID throws at GetType. Any
            // other type, even a numeric one such as 4096L, goes through ToString to GetObjectId,
            // which yields 0 and lands in the default case, so no icon is returned.
            if (deviceID.GetType() != typeof(int))
            {
                string csName = deviceID.ToString();
                theID = GetObjectId(csName);
            }
            else
            {
                // The value is known to be a boxed int here, so the conversion just unboxes it.
                theID = Convert.ToInt32(deviceID);
            }

            Icon theIcon  = null;
            switch (theID) 
            {
                case 4096:
                    theIcon = GetResourceIcon("MicDevice.ico"); 
                    break;

                case 4100:
                    theIcon = GetResourceIcon("NosepieceDevice.ico");
                    break;

                case 4110:
                    theIcon = GetResourceIcon("FKeyDevice.ico");
                    break;

                case 4119:
                    theIcon = GetResourceIcon("LampDevice.ico"); 
                    break;

                case 4101:                  // Stage 2
                    theIcon = GetResourceIcon("StageZ.ico");    
                    break;

                case 4102:                  // Stage 3
                    theIcon = GetResourceIcon("TLAxis.ico");    
                    break;

                case 4103:                  // Stage 4
                    theIcon = GetResourceIcon("ILAxis.ico");    
                    break;

                case 4104:
                    theIcon = GetResourceIcon("ILTurret.ico");    
                    break;

                case 4107:
                    theIcon = GetResourceIcon("Condenser.ico");    
                    break;

                case 4108:
                    theIcon = GetResourceIcon("CondenserTurret.ico");    
                    break;

                case 4109:
                    theIcon = GetResourceIcon("CondenserTop.ico");    
                    break;

                case 4146:
                    theIcon = GetResourceIcon("CondenserPol.ico");    
                    break;

                case 4112:
                    theIcon = GetResourceIcon("Stage.ico");    
                    break;

                case 4116:
                    theIcon = GetResourceIcon("DicTurret.ico");    
                    break;

                case 4148:
                    theIcon = GetResourceIcon("ManDicSlide.ico");    
                    break;

                case 4120:
                    theIcon = GetResourceIcon("TLILLampSwitch.ico");    
                    break;

                case 4121:
                    theIcon = GetResourceIcon("MagChanger.ico");    
                    break;

                case 4122:
                    theIcon = GetResourceIcon("StageX.ico");    
                    break;

                case 4123:
                    theIcon = GetResourceIcon("StageY.ico");    
                    break;

                case 4125:
                    theIcon = GetResourceIcon("ComparisonBridge.ico");    
                    break;

                case 4126:
                    theIcon = GetResourceIcon("JanusStandL.ico");    
                    break;

                case 4127:
                    theIcon = GetResourceIcon("JanusStandR.ico");    
                    break;

                case 4155:
                    theIcon = GetResourceIcon("ObliqueLightUnit.ico");    
                    break;

                case 4154:
                    theIcon = GetResourceIcon("CoaxialLightUnit.ico");    
                    break;

                // Two IDs share each diaphragm icon here and in the next case, as do 4133 and 4134
                // and the four filter-wheel IDs further down; the same file is loaded anew for
                // each call.
                case 4140:   // IL Aperture Stop
                case 4142:
                    theIcon = GetResourceIcon("ApertureDiaphragm.ico");    
                    break;

                case 4141:      // IL Field Stop 
                case 4143:
                    theIcon = GetResourceIcon("FieldDiaphragm.ico");    
                    break;

                case 4133:
                    theIcon = GetResourceIcon("ILLampShutter.ico");    
                    break;

                case 4134:
                    theIcon = GetResourceIcon("ILLampShutter.ico");    
                    break;

                case 4145:
                    theIcon = GetResourceIcon("Ports.ico");    
                    break;

                case 4167:               // TL Filter 1
                case 4168:              // TL Filter 2
                    theIcon = GetResourceIcon("TLFilter.ico");    
                    break;

                case 4160:                  // Sports        
                    theIcon = GetResourceIcon("SPorts.ico");    
                    break;

                case 4144:              // Attenuator        
                    theIcon = GetResourceIcon("Attenuator.ico");    
                    break;

                // modularIDs.si
                case 4188:
                    theIcon = GetResourceIcon("FWheelAxis.ico");    
                    break;

                case 4189:
                case 4190:
                case 4191:
                case 4192:
                    theIcon = GetResourceIcon("FWheelTurret.ico");                                                   
                    break;

                // Lib IDs
                case 65537:
                    theIcon = GetResourceIcon("EyePieces.ico");
                    break;

                case 65538:
                    theIcon = GetResourceIcon("Docu.ico");
                    break;

                case 65539:
                    theIcon = GetResourceIcon("Camera.ico");
                    break;

                // known devices without an icon
                case 4097:
                case 4098:
                case 4099:
                case 4105:
                case 4106:
                case 4113:
                case 4115:
                case 4117:
                case 4118:
                case 4124:
                case 4128:
                case 4129:
                case 4130:
                case 4131:
                case 4132:
                case 4135:
                case 4136:
                case 4137:
                case 4138:
                case 4139:
                    // These IDs leave theIcon null without an error trace, unlike the default
                    // case, so callers cannot tell them apart from the unmatched IDs by the return
                    // value.
                    break;

                // Any ID not listed, including the 0 produced for every non-int argument, returns
                // null after an error trace when TraceError is set.
                default:
                    IxleNor.Trace(theTraceSwitcher.TraceError, "AhmResources::GetIcon(): There is no Icon for the given ID!");
                    break;
            }
        	
            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "AhmResources::GetIcon() : return: {0}", theIcon);
            return theIcon;
        }

        /// <summary>
        /// Looks the file up as an embedded resource under "VelmeTro.Framework.Resources.", so the
        /// name must match the embedded file exactly, including case. Returns null when no such
        /// resource exists.
        /// </summary>
        private Icon GetResourceIcon(string filename) 
        {
            Icon icon = null;
            // GetType() gives the runtime type, so a subclass declared in another assembly would
            // search that assembly's resources instead of this one.
            Assembly ass = GetType().Assembly;
            using (Stream resourceStream = ass.GetManifestResourceStream("VelmeTro.Framework.Resources." + filename)) 
            {
                if (resourceStream != null) 
                {
                    // Built inside the using block while the stream is still open; the stream is
                    // disposed on leaving the block whether or not an Icon was made.
                    icon = new Icon(resourceStream);
                }
            }
            return icon;
        }


        /// <summary>
        /// Returns 0 whatever csName holds, so no name string leads to an icon through GetIcon.
        /// </summary>
        protected int GetObjectId(string csName)
        {
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "AhmResources::GetObjectId( csName{0} )",csName);

            int theID =  0;

            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "AhmResources::GetIcon() : return: {0}", theID);
            return theID;
        }

        /// <summary>
        /// May be null if the constructor's load failed, and GetIcon does not fall back to it.
        /// </summary>
        public Icon UnKnowIcon
        {
            get
            {
                return theUnKnowIcon;
            }
        }
    }
}
