/*
 * Reads the barcode product's machine-wide settings as text.
 */
using Microsoft.Win32;

namespace Pelmevia.Utility
{
	public class PelmeviaRegistry
	{
		const string gcs_HKLM_SOFTWARE = "SOFTWARE\\Pelmevia Technologies\\BarcodeMaker\\";

		// Value sName of HKLM\SOFTWARE\Pelmevia Technologies\BarcodeMaker\<sSection>, or sDefault when missing.
		public static string GetRegistryValueAsString(string sSection, string sName, string sDefault)
		{
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(gcs_HKLM_SOFTWARE + sSection))
			{
				object value = (key != null) ? key.GetValue(sName) : null;
				// A DWORD of 5 comes back as "5"; a multi-string value gives "System.String[]",
				// because ToString is used as is.
				return (value != null) ? value.ToString() : sDefault;
			}
		}
	}
}
