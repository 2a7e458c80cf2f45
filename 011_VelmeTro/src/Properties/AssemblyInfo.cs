using System.Reflection;

// Company and product name the data folders (AppData\<Company>\<Product>) and the window titles.
[assembly: AssemblyTitle("Framework")]
[assembly: AssemblyCompany("VelmeTro")]
[assembly: AssemblyProduct("LAS")]
[assembly: AssemblyCopyright("Copyright \u00A9 2016 VelmeTro (Switzerland) Limited")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyInformationalVersion("1.0.0")]
