namespace Pelmevia.Utility
{
	public class PelmeviaMembers
	{
		// The licence key being checked; WtBcKey reads it.
		public static string LicenseKey = "";
		public static WtMIProductType strMIProductType = WtMIProductType.miLight;

		public enum WtMIProductType
		{
			miLight,
			miStandard,
			icStandard,
			icLight
		}

		// bckey_Supports_Feat_A answers 1 (WTFT_PDA_PRODUCT) when the key has the feature asked for.
		public enum WT_FEATURE
		{
			WTFT_PC_COMPLETE = 0,
			WTFT_PDA_PRODUCT = 1
		}
	}
}
