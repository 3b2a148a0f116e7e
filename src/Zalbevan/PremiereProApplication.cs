/*
 * Premiere Pro client: passes its identifier to the base constructor and accepts processes by a
 * platform-specific name prefix.
 */
using System;
using System.Net.Sockets;

namespace Zalbevan
{
	public class PremiereProApplication : AdobeClientApplication
	{
		#region Public Methods

		public override string GetDisplayName() => "Premiere Pro";

		public PremiereProApplication() : base("premierepro")
		{
		}

		protected override Boolean IsProcessNameSupported(String processName)
		{
			// Only one branch applies per platform, so the Windows prefix fails off Windows.
			var macNameSupported = Helpers.IsWindows() == false && processName.StartsWithNoCase(".Premiere Pro");
			var windowsNameSupported = Helpers.IsWindows() && processName.StartsWithNoCase("Adobe Premiere Pro");

			return macNameSupported || windowsNameSupported;
		}
		#endregion
	}
}
