// Stand-in for the registration attributes of the Visual Studio .NET 2003 package SDK
// (Microsoft.VisualStudio.VSIP.Helper), which no registry serves. The stand-in RegPkg reads none
// of them, so they only mark the package class.
using System;

namespace Microsoft.VisualStudio.VSIP.Helper
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class DefaultRegistryRootAttribute : Attribute
	{
		public DefaultRegistryRootAttribute(string root) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class InstalledProductRegistrationAttribute : Attribute
	{
		private bool useInterface;
		public bool UseInterface { get { return useInterface; } set { useInterface = value; } }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ProvideMenuResourceAttribute : Attribute
	{
		public ProvideMenuResourceAttribute(int resourceId, int version) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class RegisterLoadKeyAttribute : Attribute
	{
		public RegisterLoadKeyAttribute(string minEdition, string productVersion, string productName, string companyName, int resourceId) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RegisterAutoLoadAttribute : Attribute
	{
		public RegisterAutoLoadAttribute(string context) { }
	}
}
