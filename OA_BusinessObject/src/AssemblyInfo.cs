using System.Reflection;
using System.Runtime.CompilerServices;
using System.Resources;

// General Information about an assembly is controlled through the following 
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.
[assembly:AssemblyTitle("OA_BusinessObject")]
[assembly:AssemblyDescription("")]
[assembly:AssemblyConfiguration("")]
[assembly:AssemblyCompany("Microsoft")]
[assembly:AssemblyProduct("OA_BusinessObject")]
[assembly:AssemblyCopyright("Copyright © Microsoft 2013")]
[assembly:AssemblyTrademark("")]
[assembly:AssemblyCulture("")]

// Version information for an assembly consists of the following four values:
//
//      Major Version
//      Minor Version 
//      Build Number
//      Revision
//
[assembly:AssemblyVersion("1.0.0.0")]
[assembly:NeutralResourcesLanguage("en-US")]
[assembly:AssemblyFileVersion("1.0.0.0")]
