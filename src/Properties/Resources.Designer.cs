using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace PongReseau.Properties
{
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[DebuggerNonUserCode]
	internal class Resources
	{
		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;

		internal Resources()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (PongReseau.Properties.Resources.resourceMan == null)
				{
					ResourceManager resourceManager = new ResourceManager("PongReseau.Properties.Resources", typeof(PongReseau.Properties.Resources).Assembly);
					PongReseau.Properties.Resources.resourceMan = resourceManager;
				}
				return PongReseau.Properties.Resources.resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get
			{
				return PongReseau.Properties.Resources.resourceCulture;
			}
			set
			{
				PongReseau.Properties.Resources.resourceCulture = value;
			}
		}
	}
}
