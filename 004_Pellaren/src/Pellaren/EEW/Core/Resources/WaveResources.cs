/*
 * Exposes two binary blobs embedded in the assembly through a ResourceManager that is created on
 * first use and then reused, with lookups using an optional culture override.
 */
namespace Pellaren.EEW.Core.Resources
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	internal class WaveResources
	{
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;
		
		internal WaveResources()
		{
		}
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				// The manager is built on first access and cached in the static field, so later
				// calls reuse the same instance.
				if (object.ReferenceEquals(resourceMan, null))
				{
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Pellaren.EEW.Core.Resources.R", typeof(WaveResources).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}
			set
			{
				// A null culture, which is the default here, makes ResourceManager look up entries
				// under the current UI culture.
				resourceCulture = value;
			}
		}
		
		internal static byte[] StaticBytes
		{
			get
			{
				// GetObject returns null for a missing entry and the cast then yields null, while
				// an entry of another type throws InvalidCastException.
				object obj = ResourceManager.GetObject("_static", resourceCulture);
				return ((byte[])(obj));
			}
		}
		
		internal static byte[] WaveTableBytes
		{
			get
			{
				object obj = ResourceManager.GetObject("wave_table", resourceCulture);
				return ((byte[])(obj));
			}
		}
	}
}
