using System;
using System.Drawing;
using System.Reflection;

namespace VelmeTro.Framework
{
    /// <summary>
    /// The base class of every application plugin, the plugins listed in the application drop-down.
    /// </summary>
    public abstract class BaseApplication : BasePlugin, IBaseApplication
    {
        public BaseApplication()
        {
            // The derived application's assembly, whose version attributes GetProductVersionNumber reads.
            theAssembly = Assembly.GetCallingAssembly();
        }

        /// <summary>
        /// Called by the PluginManager once the application has been created and initialised.
        /// </summary>
        public virtual void Run()
        {
        }

        public bool IsRunning
        {
            get { return isRunning; }
            set { isRunning = value; }
        }

        public virtual Icon GetIcon()
        {
            return null;
        }

        public virtual string GetIconName()
        {
            return csName;
        }

        /// <summary>
        /// The product version, 'major.minor.servicepack', from the '[AssemblyInformationalVersion]' attribute.
        /// </summary>
        public virtual string GetProductVersionNumber()
        {
            short major = -1;
            short minor = -1;
            short servicePack = -1;
            GetProductVersionNumber(ref major, ref minor, ref servicePack);
            return major + "." + minor + "." + servicePack;
        }

        public virtual void GetProductVersionNumber(ref short sMajor, ref short sMinor, ref short sServicePack)
        {
            AssemblyInformationalVersionAttribute aiva = (AssemblyInformationalVersionAttribute)
                Attribute.GetCustomAttribute(theAssembly, typeof(AssemblyInformationalVersionAttribute));
            if (null == aiva)
            {
                throw new Exception("There is no product number available for this application!");
            }
            string[] pieces = aiva.InformationalVersion.Split('.');
            if (3 != pieces.Length)
            {
                throw new Exception("Wrong product version number specified in application!");
            }
            sMajor = Convert.ToInt16(pieces[0]);
            sMinor = Convert.ToInt16(pieces[1]);
            sServicePack = Convert.ToInt16(pieces[2]);
        }

        /// <summary>
        /// The additional plugins the application brings; none unless a derived application says so.
        /// </summary>
        public virtual void GetAllAdditionalPlugIns(ref IBaseModule[] lst)
        {
            lst = new IBaseModule[0];
        }

        private bool isRunning;
    }
}
