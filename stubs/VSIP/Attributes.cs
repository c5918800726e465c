// Stand-in for the registration attributes of the Visual Studio .NET 2003 package SDK
// (Microsoft.VisualStudio.VSIP.Helper), which no registry serves. They only carry their values.
using System;

namespace Microsoft.VisualStudio.VSIP.Helper
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class DefaultRegistryRootAttribute : Attribute
	{
		private string root;
		public DefaultRegistryRootAttribute(string root) { this.root = root; }
		public string Root { get { return root; } }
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
		private int resourceId, version;
		public ProvideMenuResourceAttribute(int resourceId, int version) { this.resourceId = resourceId; this.version = version; }
		public int ResourceId { get { return resourceId; } }
		public int Version { get { return version; } }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class RegisterLoadKeyAttribute : Attribute
	{
		private string minEdition, productVersion, productName, companyName;
		private int resourceId;
		public RegisterLoadKeyAttribute(string minEdition, string productVersion, string productName, string companyName, int resourceId)
		{
			this.minEdition = minEdition;
			this.productVersion = productVersion;
			this.productName = productName;
			this.companyName = companyName;
			this.resourceId = resourceId;
		}
		public string ProductName { get { return productName; } }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RegisterAutoLoadAttribute : Attribute
	{
		private string context;
		public RegisterAutoLoadAttribute(string context) { this.context = context; }
		public string Context { get { return context; } }
	}
}
