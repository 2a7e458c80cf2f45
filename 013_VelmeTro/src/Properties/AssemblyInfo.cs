using System.Reflection;

// VelmeTro.dll holds the plugins; BasePlugin/BaseApplication read these versions.
[assembly: AssemblyTitle("VelmeTro")]
[assembly: AssemblyCompany("VelmeTro")]
[assembly: AssemblyProduct("LAS")]
[assembly: AssemblyCopyright("Copyright \u00A9 2016 VelmeTro (Switzerland) Limited")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyInformationalVersion("1.0.0")]
