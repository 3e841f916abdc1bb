using System.Reflection;
using System.Runtime.CompilerServices;

// General Information about an assembly is controlled through the following
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.
[assembly: AssemblyTitle("PnXMLToExcelGui")]
[assembly: AssemblyDescription("PIPENET-TO-EXCEL Conversion Utility")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("Prirovio, Inc.")]
[assembly: AssemblyProduct("PnXmlToExcelGui")]
[assembly: AssemblyCopyright("Copyright © 2010 Prirovio, Inc.  All rights reserved.")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]		

// Version information for an assembly consists of the following four values:
//
// Major version
// Minor Version 
// Build Number
// Revision
//
[assembly: AssemblyVersion("1.11.0.0")]
