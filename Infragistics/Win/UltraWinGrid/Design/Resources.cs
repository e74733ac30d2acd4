/// <summary>
/// Declared outside any namespace so SR can reach it through global:: and strings share one
/// customizer.
/// </summary>
internal class ResourceCustomizerLocator
{
	internal static readonly Infragistics.Shared.ResourceCustomizer Customizer = new Infragistics.Shared.ResourceCustomizer();
}

namespace Infragistics.Win.UltraWinGrid.Design
{
	/// <summary>
	/// Exposes the resource customizer used to override the strings of this assembly.
	/// </summary>
	public class Resources
	{
		private Resources()
		{
		}

		/// <summary>
		/// Gets the resource customizer for this assembly.
		/// </summary>
		public static Infragistics.Shared.ResourceCustomizer Customizer
		{
			// Returns the same shared instance every time, so customizations made through it apply
			// to all strings in the assembly.
			get
			{
				return global::ResourceCustomizerLocator.Customizer;
			}
		}
	}
}
