using System.Reflection;

// Company, product and version name the folder of the ini file (Application.UserAppDataPath).
[assembly: AssemblyCompany("SpecEvaluation")]
[assembly: AssemblyProduct("u_ApsSpecEvaluation")]
[assembly: AssemblyVersion("1.0.0.0")]
// The Version dialog shows this file version.
[assembly: AssemblyFileVersion("1.0.0.0")]
// The tests reach the internal graph helpers (CUtility, CRoi).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Spectrometer.Tests")]
