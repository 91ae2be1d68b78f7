/*
 * Custom installer actions for the control. Install registers a toolbox registry key pointing at
 * the folder of the installed assembly, and Rollback and Uninstall remove that key.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.ComponentModel;
using ZenlaRen.Utility;
	namespace ZenlaRen.Diagram
	{
	#region ZenlaRenControlInstaller

	///////////////////////////////////////////////////////////////////////
	// Class:		ZenlaRenControlInstaller
	// 
	// Purpose:		Serves as a custom actions installer for the diagram control.
	///////////////////////////////////////////////////////////////////////
	[EditorBrowsable(EditorBrowsableState.Never)]
	[ToolboxItem(false)]
	[RunInstaller(true)]
	public class ZenlaRenControlInstaller : Installer
	{
		/// <summary>
		/// Key name shared by all three actions, so removal targets the entry that Install created.
		/// </summary>
		private const string m_sVersionName	= "Nevron Diagram for .NET 3.0";

		public ZenlaRenControlInstaller()
		{
		}

		public override void Install(IDictionary savedState)
		{
			base.Install (savedState);

			String path = Context.Parameters["assemblypath"];
            // Cuts at the last backslash to keep only the folder: "D:\Lib\Diagram.dll" gives
            // "D:\Lib".
            path = path.Substring(0, path.LastIndexOf("\\"));
			NSystem.CreateNevronToolboxRegistryKey(m_sVersionName, path);
		}

		public override void Rollback (IDictionary savedState)
		{
			base.Rollback (savedState);
			NSystem.RemoveNevronRegistryKeyForAssembly(m_sVersionName);
		}

		public override void Uninstall (IDictionary savedState)
		{
			base.Uninstall (savedState);
			NSystem.RemoveNevronRegistryKeyForAssembly(m_sVersionName);
		}
	}
	#endregion
}
