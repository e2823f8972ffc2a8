namespace Pelmevia.Utility
{
	// The kinds of key bckey_ValKey_A reports for a valid key (it returns negative codes for errors).
	public enum PelmeviaKeyLetterCodeType
	{
		wkltPrefix,
		wkltAffiliate,
		wkltSpot,
		wkltRedSeal,
		wkltTelephone,
		wkltMySoftware,
		wkltFAImex,
		wkltNantucktel,
		wkltKBPrint,
		wkltYermo,
		wkltVendorNetwork,
		wkltQuickBooks,
		wkltDemoNoMobility,
		wkltDemo,
		wkltNoMobility,
		wkltDemoActiveRadioAppMobility,
		wkltNoDemoActiveRadioAppMobility,
		wkltDemoActiveRadio,
		wkltNoDemoActiveRadio,
		wkltWinMoarNoActiveRadio,
		wkltWinNoMoarActiveRadio,
		wkltOldV2Products,
		wkltActivated
	}
}
