using System.Reflection;

// Company and product as in Framework.exe: both programs find ListOfPlugins.bin by them
// (Application.CommonAppDataPath is <CommonAppData>\<Company>\<Product>\<Version>).
[assembly: AssemblyTitle("DetectPlugins")]
[assembly: AssemblyCompany("VelmeTro")]
[assembly: AssemblyProduct("LAS")]
[assembly: AssemblyVersion("1.0.0.0")]
