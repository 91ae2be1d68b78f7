/*
 * Supplies licenses for the control: LicenseManager calls this provider, named in the control's
 * LicenseProvider attribute, and CreateLicense wraps the owner and key in a ZenlaRenLicense. That
 * license passes both on, with a fixed string, to NLicenseBase, whose DemoMode the control reads.
 */
using System.ComponentModel;
using ZenlaRen.Standard;
 
namespace ZenlaRen.Diagram.WinForm
{
	// License Provider
	internal class ZenlaRenLicenseProvider : NLicenseProviderBase 
	{
		// Constructors

		public  ZenlaRenLicenseProvider() : base()
		{}
         
		// Create License
		protected override NLicenseBase CreateLicense(NLicenseProviderBase owner, 
        											  string sKey)
		{
			return new ZenlaRenLicense(owner, sKey);
		}
	}

	// License
	internal class ZenlaRenLicense : NLicenseBase
	{
        public ZenlaRenLicense(NLicenseProviderBase owner, string key) : 
				   base(owner, key, "004F007A007E004C0086007300920047008600480067004900680079003F008C006100C8003D009B0035005A005B0062008E004E009700730098005300900036005400470065007F")
        {
        }
	}
}
