namespace ZenlaRen.Standard
{
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.IO;
using System.Reflection;
using ZenlaRen.Utility;

[EditorBrowsable(EditorBrowsableState.Never)]
public class NLicenseBase : License
{
	// Data members
	private NLicenseProviderBase	m_Owner;
	private string					m_sLicenseKey;
	private bool					m_bDemoMode;

	// Construction
	public NLicenseBase(NLicenseProviderBase owner, string sLicenseKey, string sRealKey)
	{
		m_Owner = owner;
		m_sLicenseKey = sLicenseKey;
		
        sRealKey = NScrambleManager.UnScramble(sRealKey);

		// Demo mode holds whenever the given key differs from the unscrambled stored key. The !=
		// comparison is ordinal and case-sensitive.
		m_bDemoMode = sLicenseKey != sRealKey;
	}

	// License overrides
	public override string LicenseKey
	{
		get
		{
			return m_sLicenseKey;
		}
	}

	// Properties
	public bool DemoMode
	{
		get 
		{
			return m_bDemoMode;
		}
	}

	// License overrides
	public override void Dispose()
	{
	}
}

// The base license provider. Derived providers implement CreateLicense.
[EditorBrowsable(EditorBrowsableState.Never)]
public class NLicenseProviderBase : LicFileLicenseProvider
{
	// Construction
	public NLicenseProviderBase()
	{
	}

	// License Provider overrides
	protected override bool IsKeyValid(string key, Type type)
	{
		// Any non-null key is accepted here; the real comparison happens in the NLicenseBase
		// constructor.
		if (key == null)
			return false;

		return true;
	}

	public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
	{
		// First try to get the license from context. In case of run-time services we'll have one
		NLicenseBase license = null;
		// A null context yields no license at all.
		if (context == null)
			return license;

		// At runtime a key saved in the context is tried first, before any file lookup.
		if (context.UsageMode == LicenseUsageMode.Runtime)
		{
			string lictoken = context.GetSavedLicenseKey(type, null);
			if (lictoken != null && IsKeyValid(lictoken, type))
					license = CreateLicense(this, lictoken);
		}
		
		// Otherwise look for a license file next to the assembly that holds the type

		if (license == null)
		{
			try
			{
				string filepath = null;
				if (context != null)
				{
					System.ComponentModel.Design.ITypeResolutionService resolutionService = (System.ComponentModel.Design.ITypeResolutionService)context.GetService(typeof(System.ComponentModel.Design.ITypeResolutionService));
					if (resolutionService != null)
						filepath = resolutionService.GetPathOfAssembly(type.Assembly.GetName());
				}
				// Without a type resolution service, the path comes from the module of the
				// licensed type.
				if (filepath == null)
					filepath = type.Module.FullyQualifiedName;

				// The license file is located in the directory of the assembly
				string licfilepath = Path.GetDirectoryName(filepath)+"\\"+type.FullName+".lic";
	            
				// read the file
				if (File.Exists(licfilepath)) 
				{
					StreamReader filestream = new StreamReader(new FileStream(licfilepath, FileMode.Open, FileAccess.Read, FileShare.Read));
					string filecontent = filestream.ReadLine();
					filestream.Close();
                
					// see if it is valid 
					if (IsKeyValid(filecontent, type))
						license = CreateLicense(this, filecontent);
				}
			
			}
			catch 
			{
			}

			// if failed, try demo
			if (license == null)
			{
				// Any failure above, including an exception swallowed by the empty catch, ends in
				// a license created with an empty key.
				license = CreateLicense(this, "");
			}

			// save the key in the context
			if (license != null)
			{
				// Saving the key lets a later runtime call find it at the first step.
				context.SetSavedLicenseKey(type, license.LicenseKey);
			}
		}

		return license;
	}

	protected virtual NLicenseBase CreateLicense(NLicenseProviderBase owner, string sKey)
	{
		// This base returns null, so GetLicense returns null unless a derived provider overrides
		// this method.
		return null;
	}
}

} // namespace
