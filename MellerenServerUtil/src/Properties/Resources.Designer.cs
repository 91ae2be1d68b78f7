namespace Melleren.ServerUtil.Properties
{
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	internal class Resources
	{
		private static global::System.Resources.ResourceManager resourceMan;

		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
					resourceMan = new global::System.Resources.ResourceManager("Melleren.ServerUtil.Properties.Resources", typeof(Resources).Assembly);
				return resourceMan;
			}
		}

		internal static global::System.Globalization.CultureInfo Culture { get; set; }

		internal static global::System.Drawing.Bitmap arrow_refresh
		{
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("arrow_refresh", Culture))); }
		}

		/// <summary>Format string; {0} is the service name.</summary>
		internal static string ExSqlServiceNotInstalled
		{
			get { return ResourceManager.GetString("ExSqlServiceNotInstalled", Culture); }
		}

		/// <summary>Format string; {0} is the service name.</summary>
		internal static string ExStartingService
		{
			get { return ResourceManager.GetString("ExStartingService", Culture); }
		}
	}
}
