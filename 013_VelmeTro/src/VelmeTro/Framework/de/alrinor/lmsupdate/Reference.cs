#pragma warning disable 1591

namespace VelmeTro.Framework.de.alrinor.lmsupdate {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void GetMainVersionCompletedEventHandler(object sender, GetMainVersionCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void GetEnvCompletedEventHandler(object sender, GetEnvCompletedEventArgs e);
}

#pragma warning restore 1591
