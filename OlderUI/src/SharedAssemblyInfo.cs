using System.Reflection;


[assembly: AssemblyProduct("Book Cataloger")]
[assembly: AssemblyCompany("Lorsavia, Inc.")]
[assembly: AssemblyCopyright("(c) 2011-2012, Lorsavia, Inc.")]
[assembly: AssemblyInformationalVersion("2012.1.0 Beta 1")]
[assembly: AssemblyVersion("1.0.0.0")] // DO NOT modify this line
[assembly: AssemblyFileVersion("1.0.1.4")] // This can be something different that AssemblyVersion
