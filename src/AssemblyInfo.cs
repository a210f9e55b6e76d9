using System;
using System.Reflection;
using System.Runtime.InteropServices;

// General Information about an assembly is controlled through the following 
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.
[assembly: AssemblyTitle("BRIVOZO Add Take Away / Dine In products")]

// The following GUID is for the ID of the typelib if this project is exposed to COM
[assembly: Guid("a8d3b510-248f-4806-9778-c263f9361859")]
