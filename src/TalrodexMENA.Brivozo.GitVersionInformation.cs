using System;
using System.Diagnostics.CodeAnalysis;
using System.CodeDom.Compiler;

[GeneratedCode("Nerdbank.GitVersioning.Tasks", "3.7.115.8147")]
[ExcludeFromCodeCoverage]
[System.Runtime.CompilerServices.CompilerGenerated]
internal static class ThisAssembly
{
	internal const string AssemblyInformationalVersion = "1.0.5+3204bd2fe8";
	internal const string AssemblyFileVersion = "1.0.5.12804";
	internal const string AssemblyVersion = "1.0.0.0";
    internal const string AssemblyTitle = "Resto.Front.Api.MENA.Brivozo";
    internal const string RootNamespace = "Resto.Front.Api.MENA.BrivozoPlugin";
    internal const string AssemblyName = AssemblyTitle;

	internal const string GitCommitId = "3204bd2fe8f6b4eb3175cf87993dee12fc7001bf";
	internal const bool IsPrerelease = false;
	internal const bool IsPublicRelease = true;
	internal const string AssemblyConfiguration = "Release";
	internal static readonly DateTime GitCommitDate = new DateTime(639292103690000000, DateTimeKind.Utc);
	internal static readonly DateTime GitCommitAuthorDate = new DateTime(639292103690000000, DateTimeKind.Utc);
}
