/*
 * Validates license keys through bckey32.dll and records the licensed feature set in static
 * fields, which are read through properties. Most methods normalize a key by removing dashes and
 * spaces and trimming it. A leading "03" or "04" selects algorithm 3 or 4; otherwise the caller's
 * id or the default 5 applies. Lot and reservation ids are decoded from the digits at positions
 * 5/7 and 11/9. ValidateKey reads PelmeviaMembers.LicenseKey, maps the native result code to demo,
 * 1776, mobility, tracking, edition and user-count flags, and logs failures through
 * InvalidKeyError. The state is process-wide, so properties show the latest ValidateKey result, or
 * their initial values before any call.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Runtime.InteropServices;

namespace Pelmevia.Utility
{
	public class WtBcKey
	{
		/// <summary>
		/// ValidateKey sets this to 1 first. The matched case then may change it to 0, to 1 or to
		/// the GetMobileUsers result.
		/// </summary>
		public static int WtMobileUsers
		{
			get { return g_nMobileUsers; }
		}

		/// <summary>
		/// ValidateKey treats a non-negative return as a PelmeviaKeyLetterCodeType value and a
		/// negative one as an error code for InvalidKeyError.
		/// </summary>
		[DllImport("bckey32.dll")]
		public static extern int bckey_ValKey_A(UInt32 nAlgorId, [MarshalAs(UnmanagedType.LPArray)] byte[] lpBuffer);

		/// <summary>
		/// Returns the user code that TranslateUserCode turns into a user count. ValidateKey reads
		/// 0 as enterprise and 5 as professional.
		/// </summary>
		[DllImport("bckey32.dll")]
		public static extern int bckey_GetNumLicenses_A(UInt32 nAlgorId, [MarshalAs(UnmanagedType.LPArray)] byte[] lpBuffer);

		[DllImport("bckey32.dll")]
		public static extern int bckey_GetAlgoId_A();

		[DllImport("bckey32.dll")]
		public static extern int bckey_Supports_Feat_A(UInt32 nAlgorId, UInt32 nFeat, [MarshalAs(UnmanagedType.LPArray)] byte[] lpBuffer);
			
		/// <summary>
		/// The bckey_Rsrv_* and bckey_Lot_* queries take a reservation id or lot id decoded from
		/// the key. Callers here treat only a return of exactly 1 as the feature being present.
		/// </summary>
		[DllImport("bckey32.dll")]
		public static extern int bckey_Rsrv_bAdvancedTracking_A(UInt32 nRsrv);

		[DllImport("bckey32.dll")]
		public static extern int bckey_Rsrv_bInternet_A(UInt32 nRsrv);

		[DllImport("bckey32.dll")]
		public static extern int bckey_Lot_bMobility_A(UInt32 nLotId);

		[DllImport("bckey32.dll")]
		public static extern int bckey_Lot_nUPG_Product_A(UInt32 nLotId);

		[DllImport("bckey32.dll")]
		public static extern int bckey_ValidateKey_A(UInt32 nInAlgoId, [MarshalAs(UnmanagedType.LPArray)] byte[] lpBuffer,
			ref UInt32 nRetRsrv, ref UInt32 nRetLotID, ref UInt32 nRetLicID, ref UInt32 lRetSerNo);
			
		[DllImport("bckey32.dll")]
		public static extern int bckey_Rsrv_bNonWin_A(UInt32 nRsrv);

		[DllImport("bckey32.dll")]
		public static extern int bckey_Rsrv_bCOMM_A(UInt32 nRsrv); 

		[DllImport("bckey32.dll")]
		public static extern int bckey_Rsrv_b2D_A(UInt32 nRsrv); 

		[DllImport("bckey32.dll")]
		public static extern int bckey_GetForcedActivationKey([MarshalAs(UnmanagedType.LPArray)] byte[] lpBuffer);

		[DllImport("bckey32.dll")]
		public static extern bool bckey_IsValidActivationKey([MarshalAs(UnmanagedType.LPArray)] byte[] lpBuffer1, [MarshalAs(UnmanagedType.LPArray)] byte[] lpBuffer2);

		[DllImport("bckey32.dll")]
		public static extern bool bckey_IsKeyActivated(UInt32 nInAlgoId, [MarshalAs(UnmanagedType.LPArray)] byte[] lpBuffer1);
		

		/// <summary>
		/// Algorithm ids. Keys starting "03" or "04" use 3 or 4 wherever the prefix check applies,
		/// and most overloads otherwise default to ALGO_ID5.
		/// </summary>
		public const int ALGO_ID5 = 5;
		public const int ALGO_ID4 = 4;
		public const int ALGO_ID3 = 3;
		// constants
		public const int MAX_DEMO_ITEM_COUNT = 10;  // 10 items
		public const int MAX_DEMO_ASSET_COUNT = 50; // 50 assets
		
		/// <summary>
		/// The initializers apply until ValidateKey runs. ValidateKey resets demo mode, mobile
		/// users and QuickBooks at its start; the other flags keep earlier values unless the
		/// matched case or SetFeatures writes them.
		/// </summary>
		private static int g_nMobileUsers = 0;
		private static bool g_bDemoMode = true;
		private static bool g_b1776Mode = true;
		private static bool g_bAdvancedTracking = false;
		private static bool g_bInventoryRequest = false;
		private static bool g_bEnterprise = false;
		private static bool g_bProfessional = false;
		private static bool g_bMobility = true;
		private static bool g_bNest = false;
		private static int  g_nUpgradeProduct = 0;
		private static bool g_bQuickBooks = true;

		// mobility device types
		public enum WtMobileDevices
		{
			/// <summary>
			/// Later members number upward from 1 in declaration order. GetMobileUsers grants users
			/// only for NO_MOBILE_DEVICE, PDA_PALM_OS and PPC_Generic.
			/// </summary>
			NO_MOBILE_DEVICE = 0,
			PDA_PALM_OS,
			PDT_WDT2200,
			PDT_FALCON_3xx,
			PDT_PT_2000,
			PPC_Symbol_PocketPC,
			PPC_Symbol_Win_CE,
			PPC_Symbol_Unknown,
			PPC_Unitech_Win_CE,
			PPC_PSC_Win_CE,
			// use for all other PocketPC devices
			// that don't map to a symbol
			// PocketPC or other device.
			PPC_Generic,
		}

		/// <summary>
		/// The setter lets other code override the computed value, but ValidateKey sets it back to
		/// true at the start of every call.
		/// </summary>
		public static bool WtDemoMode
		{						   
			get { return g_bDemoMode; }
			set { g_bDemoMode = value; }
		}

		public static bool Wt1776Mode
		{						   
			get { return g_b1776Mode; }
			set { g_b1776Mode = value; }
		}

		public static bool WtAdvancedTracking
		{
			get	{ return g_bAdvancedTracking; }
		}

		public static bool WtEnterprise
		{
			get	{ return g_bEnterprise; }
		}
		
		public static bool WtProfessional
		{
			get	{ return g_bProfessional; }
		}
		
		/// <summary>
		/// True when the last validation set neither enterprise (user code 0) nor professional
		/// (user code 5).
		/// </summary>
		public static bool WtStandard
		{
			get	{ return (!g_bProfessional && !g_bEnterprise); }
		}

		public static bool WtMobility
		{
			get	{ return g_bMobility; }
		}

		public static bool WtNest
		{
			get	{ return g_bNest; }
			set { g_bNest = value; }
		}

		public static int WtUpgradeProduct
		{
			get	{ return g_nUpgradeProduct; }
		}

		/// <summary>
		/// ValidateKey sets this to false at its start, so a value set earlier does not survive the
		/// next validation.
		/// </summary>
		public static bool WtQuickBooks
		{
			get { return g_bQuickBooks; }
			set { g_bQuickBooks = value; }
		}

		private enum WtEnumUpgradeProduct
		{
			NotAnUpgrade			= 0,
			Nest					= 1,
			Pro						= 2,
			MobileInventory2		= 3,
			InventoryControlv3		= 4,
			InventoryControlv3Lite	= 5
		}


		/// <summary>
		/// Uses the given algorithm as is, because the prefix override is off.
		/// </summary>
		public static int GetKeyNumber(int nAlgoId, string sLicenseKey)
		{
			return GetKeyNumber(nAlgoId, sLicenseKey, false);
		}

		/// <summary>
		/// Returns the raw bckey_ValKey_A code, or 0 for an empty key without calling the library.
		/// Only Trim is applied here, so dashes and spaces stay in the bytes passed. With
		/// bConsiderOlderVersionOK set, a "03" or "04" prefix replaces nAlgoId.
		/// </summary>
		public static int GetKeyNumber(int nAlgoId, string sLicenseKey, bool bConsiderOlderVersionOK)
		{
			int nError = 0;
			if (sLicenseKey.Length > 0) 
			{		

				if (bConsiderOlderVersionOK == true)
				{
					if (sLicenseKey.StartsWith("03"))
						nAlgoId = 3;
					else if (sLicenseKey.StartsWith("04"))
						nAlgoId = 4;
				}

				byte[] byteLicenseKey = System.Text.Encoding.ASCII.GetBytes( sLicenseKey.Trim() );
				nError = bckey_ValKey_A( (UInt32)nAlgoId, byteLicenseKey );
			}
			return nError;
		}


		public static int GetKeyNumber(string sLicenseKey)
		{
			return GetKeyNumber( sLicenseKey, false);
		}

		/// <summary>
		/// Starts from ALGO_ID5. The single-argument overload passes false, so a "03" or "04" key
		/// is still checked with algorithm 5.
		/// </summary>
		public static int GetKeyNumber(string sLicenseKey, bool bConsiderOlderVersionOK)
		{
			int nAlgoId = ALGO_ID5;

			int nError = GetKeyNumber( nAlgoId, sLicenseKey, bConsiderOlderVersionOK );
			return nError;
		}


		public static int GetNumLicensesCode(int nAlgoId, string sLicenseKey)
		{
			return GetNumLicensesCode(nAlgoId, sLicenseKey, false);
		}

		/// <summary>
		/// Strips dashes and spaces and trims the key before encoding it, then returns the
		/// library's raw user code. An empty key returns 0 without a native call.
		/// </summary>
		public static int GetNumLicensesCode(int nAlgoId, string sLicenseKey, bool bConsiderOlderVersionOK)
		{
			int nUserCode = 0;
		    byte[] byteLicenseKey = new byte[200];

			if (sLicenseKey.Length > 0)
			{
				sLicenseKey = sLicenseKey.Replace("-", ""); 
				sLicenseKey = sLicenseKey.Replace(" ", ""); 
				sLicenseKey = sLicenseKey.Trim();

				byteLicenseKey = System.Text.Encoding.ASCII.GetBytes( sLicenseKey );
				if (bConsiderOlderVersionOK == true)
				{
					if (sLicenseKey.StartsWith("03"))
						nAlgoId = 3;
					else if (sLicenseKey.StartsWith("04"))
						nAlgoId = 4;
				}
				nUserCode = bckey_GetNumLicenses_A( (UInt32)nAlgoId, byteLicenseKey );
			}
			return nUserCode;
		}

		/// <summary>
		/// Unlike GetKeyNumber(string), this overload turns the prefix override on. As a result,
		/// "03…" and "04…" keys are read with algorithms 3 and 4.
		/// </summary>
		public static int GetNumLicensesCode(string sLicenseKey)
		{			
			int nAlgoId = ALGO_ID5;
			int nUserCode = GetNumLicensesCode( nAlgoId, sLicenseKey, true );
			return nUserCode;
		}
		

		public static int GetPCLicenseNo(string sLicenseKey)
		{
			return GetPCLicenseNo(sLicenseKey, false);
		}

		/// <summary>
		/// Returns a user count from TranslateUserCode, -1 as a marker for a non-"05" key when the
		/// override is off, or 0 for an empty key.
		/// </summary>
		public static int GetPCLicenseNo(string sLicenseKey, bool bConsiderOlderVersionOK)
		{
			int nAlgoId = ALGO_ID5;
			int nPCLicenseNo = 0;
		    byte[] byteLicenseKey = new byte[200];

			if (sLicenseKey.Length > 0)
			{
				sLicenseKey = sLicenseKey.Replace("-", "");
				sLicenseKey = sLicenseKey.Replace(" ", "");
				sLicenseKey = sLicenseKey.Trim();
				
				byteLicenseKey = System.Text.Encoding.ASCII.GetBytes( sLicenseKey );
				if (bConsiderOlderVersionOK == true)
				{
					if (sLicenseKey.StartsWith("03"))
						nAlgoId = ALGO_ID3;
					else if (sLicenseKey.StartsWith("04"))
						nAlgoId = ALGO_ID4;
				}
				int nUserCode = bckey_GetNumLicenses_A( (UInt32)nAlgoId, byteLicenseKey );

				// With the override on, the user code is translated whatever the key's prefix.
				if (bConsiderOlderVersionOK == true)
					nPCLicenseNo = TranslateUserCode( nUserCode );
				else
				{
					// nPCLicenseNo is still 0 here, so the outcome depends only on whether the key
					// starts with "05" (ALGO_ID5 padded to two digits). For example, "04…" gives
					// -1, while "05…" with user code 7 gives 15.
					if ( (sLicenseKey.StartsWith(ALGO_ID5.ToString().PadLeft(2, '0'))==false) && (nPCLicenseNo == 0)  )
						nPCLicenseNo = -1;  // null value to check outside of the function
					else
						nPCLicenseNo = TranslateUserCode( nUserCode );
				}
			}
			return nPCLicenseNo;
		}


		/// <summary>
		/// After normalization the key needs at least 12 characters, because bytes 5, 7, 9 and 11
		/// are read; a shorter non-empty key throws IndexOutOfRangeException. An empty key returns
		/// miLight.
		/// </summary>
		public static PelmeviaMembers.WtMIProductType GetProductType(string sLicenseKey)
		{
			PelmeviaMembers.WtMIProductType productType = PelmeviaMembers.WtMIProductType.miLight;
		    byte[] byteLicenseKey = new byte[200];

			sLicenseKey = sLicenseKey.Replace("-", "");
			sLicenseKey = sLicenseKey.Replace(" ", "");
			sLicenseKey = sLicenseKey.Trim();
			
			if (sLicenseKey.Length > 0)
			{
				byteLicenseKey = System.Text.Encoding.ASCII.GetBytes( sLicenseKey );

				int nLotId, nResId;
				// Each byte minus 48 gives a digit's value, and the two values are joined as text
				// before parsing. For "051234567890", bytes 5 and 7 give "46", so nLotId is 46,
				// and bytes 11 then 9 give "08", so nResId is 8. A non-digit byte yields a value
				// outside 0–9; 'A', for example, gives 17.
				nLotId = Convert.ToInt32( (byteLicenseKey[5]-48).ToString() + (byteLicenseKey[7]-48).ToString() );
				nResId = Convert.ToInt32( (byteLicenseKey[11]-48).ToString() + (byteLicenseKey[9]-48).ToString() );

				// A lot with mobility selects the mi types and any other lot the ic types.
				// Advanced tracking on the reservation then picks Standard over Light.
				if ( bckey_Lot_bMobility_A( (UInt32) nLotId ) == 1 )
				{
					// mobile
					if ( bckey_Rsrv_bAdvancedTracking_A( (UInt32)nResId ) == 1 )
					{
						// standard
						productType = PelmeviaMembers.WtMIProductType.miStandard;
					}
					else
					{
						// light
						productType = PelmeviaMembers.WtMIProductType.miLight;
					}
				}
				else
				{
					// activity checker
					if ( bckey_Rsrv_bAdvancedTracking_A( (UInt32)nResId ) == 1 )
					{
						// standard
						productType = PelmeviaMembers.WtMIProductType.icStandard;
					}
					else
					{
						// light
						productType = PelmeviaMembers.WtMIProductType.icLight;
					}
				}
			}
			return productType;
		}

		/// <summary>
		/// Returns a count from 0 to 2: one for advanced tracking on the reservation id and one for
		/// mobility on the lot id. It has the same 12-character requirement as GetProductType, and
		/// an empty key gives 0.
		/// </summary>
		public static int GetFeatures(string sLicenseKey)
		{
			int nCount = 0;
			byte[] byteLicenseKey = new byte[200] ;

			sLicenseKey = sLicenseKey.Replace("-", "");
			sLicenseKey = sLicenseKey.Replace(" ", "");
			sLicenseKey = sLicenseKey.Trim();

			if (sLicenseKey.Length > 0)
			{
				byteLicenseKey = System.Text.Encoding.ASCII.GetBytes( sLicenseKey );
				int  nLotId, nResId, nNetwork, nMobility;
				nLotId = Convert.ToInt32( (byteLicenseKey[5]-48).ToString()+(byteLicenseKey[7]-48).ToString() );
				nResId = Convert.ToInt32( (byteLicenseKey[11]-48).ToString()+(byteLicenseKey[9]-48).ToString() );
	
				nNetwork = bckey_Rsrv_bAdvancedTracking_A( (UInt32)nResId );
				if ( nNetwork == 1 )
					nCount ++;
	
				nMobility = bckey_Lot_bMobility_A( (UInt32) nLotId );
				if ( nMobility == 1 )
					nCount ++;
			}
			return nCount;
		}



		

		
		/// <summary>
		/// Validates with ALGO_ID4 unless the key's "03" or "04" prefix overrides it.
		/// </summary>
		public static bool ValidateKey()
		{
			return ValidateKey( ALGO_ID4 );
		}

		public static bool ValidateKey(int nAlgoId)
		{
			// Passes PPC_Generic, one of the device types for which GetMobileUsers can grant
			// users.
			return ValidateKey( false, WtMobileDevices.PPC_Generic, nAlgoId );
		}
		
		
		/// <param name="bAllowOldProductUseDemo">
		///  If set to true, expired V2 key (Algo ID 3) will be set to DEMO mode.
		///  The real platinum key will be used to calculate V2 (Algo ID 3) key.
		///  Set to false to return false for expired V2 key (Algo ID 3).
		/// </param>
		public static bool ValidateKey( bool bAllowOldProductUseDemo, WtMobileDevices mdDeviceType, int nAlgoId )
		{
			bool bValidate = false;
			// Demo mode on, one mobile user and QuickBooks off are what callers see if no case
			// below changes them.
			g_bDemoMode = true;
			g_nMobileUsers = 1;  // default 1 user
			g_bQuickBooks = false;  //default no quickbooks

			try
			{			
				byte[] byteLicenseKey = new byte[200] ;		   // license key 
				int nError;				   // store the errors from generating keys
				

				// GetProductType normalizes its own copy, so it receives the raw text before the
				// normalization below.
				string sKey = PelmeviaMembers.LicenseKey;
				PelmeviaMembers.strMIProductType =  GetProductType(sKey);
				sKey = sKey.Replace("-", ""); 
				sKey = sKey.Replace(" ", ""); 
				sKey = sKey.Trim();				
				
				// The prefix always overrides nAlgoId here, whatever the caller passed.
				if (sKey.StartsWith("03"))
					nAlgoId = 3;
				else if (sKey.StartsWith("04"))
					nAlgoId = 4;

				if (sKey.Length > 0)
				{
					// get the real key from license text box
					byteLicenseKey = System.Text.Encoding.ASCII.GetBytes( sKey );
					nError = bckey_ValKey_A( (UInt32)nAlgoId, byteLicenseKey );
					// Negative codes leave bValidate false and go to InvalidKeyError. Non-negative
					// codes are matched against PelmeviaKeyLetterCodeType values below.
					if ( nError >= 0 )
					{
						int nUserCode = bckey_GetNumLicenses_A( (UInt32)nAlgoId, byteLicenseKey );
						// User code 0, which TranslateUserCode maps to 999 users, marks
						// enterprise, and 5 marks professional. When the code is 0,
						// g_bProfessional keeps its earlier value.
						if (nUserCode == 0)
							g_bEnterprise = true;
						else
						{
							g_bEnterprise = false;
							if (nUserCode == 5)
								g_bProfessional = true;
							else
								g_bProfessional = false;
						}
						
						int nLotId, nResId;
						// Uses the same digit decoding as GetProductType. A key too short for
						// these indexes throws here and ends in the catch block.
						nLotId = Convert.ToInt32( (byteLicenseKey[5]-48).ToString()+(byteLicenseKey[7]-48).ToString() );
						nResId = Convert.ToInt32( (byteLicenseKey[11]-48).ToString()+(byteLicenseKey[9]-48).ToString() );

						// Codes in the first group match but leave bValidate false, so those keys
						// fail validation.
						switch ( nError )
						{
								// Artificial Ids
							case (int)PelmeviaKeyLetterCodeType.wkltPrefix:
							case (int)PelmeviaKeyLetterCodeType.wkltAffiliate:
							case (int)PelmeviaKeyLetterCodeType.wkltSpot:
							case (int)PelmeviaKeyLetterCodeType.wkltRedSeal:
							case (int)PelmeviaKeyLetterCodeType.wkltTelephone:
							case (int)PelmeviaKeyLetterCodeType.wkltMySoftware:
							case (int)PelmeviaKeyLetterCodeType.wkltFAImex:
							case (int)PelmeviaKeyLetterCodeType.wkltNantucktel:
							case (int)PelmeviaKeyLetterCodeType.wkltKBPrint:
							case (int)PelmeviaKeyLetterCodeType.wkltYermo:
							case (int)PelmeviaKeyLetterCodeType.wkltVendorNetwork:
								break;

							// Valid keys
							case (int)PelmeviaKeyLetterCodeType.wkltQuickBooks:

								bValidate = true;
								g_bDemoMode =true;
								g_b1776Mode = false;
								// A case-sensitive suffix test on the normalized key: 1776 mode is
								// on only for keys ending in "01776".
								if (( sKey.EndsWith("01776") == true ) )
								{
									g_b1776Mode = true;
								}
								g_nMobileUsers = 0;
								SetFeatures(nLotId, nResId);

								g_bNest = true;
								break;

							//
							// WINDOWS
							//

							case (int)PelmeviaKeyLetterCodeType.wkltDemoNoMobility:
								// This case turns demo mode off and gives zero mobile users.
								// Features still come from the decoded lot and reservation ids.
								bValidate = true;
								g_bDemoMode = false;
								g_b1776Mode = false;
								g_nMobileUsers = 0;
								SetFeatures(nLotId, nResId);
								
								g_bNest = true;
								break;
								
							case (int)PelmeviaKeyLetterCodeType.wkltDemo:	
								bValidate = true;
								g_bDemoMode =true;
								g_b1776Mode = false;
								if (( sKey.EndsWith("01776") == true ) )
								{
									g_b1776Mode = true;
								}
								g_nMobileUsers = GetMobileUsers( mdDeviceType );
								// SetFeatures overwrites the advanced tracking, inventory request
								// and mobility flags from the decoded ids.
								SetFeatures(nLotId, nResId);
								break;
								
							case (int)PelmeviaKeyLetterCodeType.wkltNoMobility:
								bValidate = true;
								g_bDemoMode = false;
								g_b1776Mode = false;
								g_nMobileUsers = GetMobileUsers( mdDeviceType );
								SetFeatures(nLotId, nResId);
								break;

							//
							// AQB WINDOWS
							//
							case (int)PelmeviaKeyLetterCodeType.wkltDemoActiveRadioAppMobility:
							{
								if ( g_bQuickBooks == false )
									break;

								bValidate = true;
								g_bDemoMode = true;
								g_b1776Mode = Check1776(sKey);
								g_nMobileUsers = 1;
								PelmeviaMembers.strMIProductType = PelmeviaMembers.WtMIProductType.miStandard;
								g_bAdvancedTracking = true;
								g_bMobility = true;
								break;
							}
							case (int)PelmeviaKeyLetterCodeType.wkltNoDemoActiveRadioAppMobility:
							{
								if ( g_bQuickBooks == false )
									break;

								bValidate = true;
								g_bDemoMode = false;
								g_b1776Mode = false;
								g_nMobileUsers = GetMobileUsers( mdDeviceType );
								g_bAdvancedTracking = true;
								g_bMobility = true;
								break;
							}
							
							//
							// MICR WINDOWS
							//
							case (int)PelmeviaKeyLetterCodeType.wkltDemoActiveRadio:
							{
								bValidate = true;
								g_bDemoMode =true;
								g_b1776Mode = Check1776(sKey);
								g_nMobileUsers = 1;
								g_bAdvancedTracking = true;
								g_bMobility = true;
								break;
							}
							
							case (int)PelmeviaKeyLetterCodeType.wkltNoDemoActiveRadio:
							{
								bValidate = true;
								g_bDemoMode =false;
								g_b1776Mode = false;
								g_nMobileUsers = GetMobileUsers( mdDeviceType );
								g_bAdvancedTracking = true;
								g_bMobility = true;
								break;
							}
							
							//
							// MICR MOBILITY WINDOWS
							//
							case (int)PelmeviaKeyLetterCodeType.wkltWinMoarNoActiveRadio:
								// Neither case here calls SetFeatures, so advanced tracking and
								// inventory request keep their earlier values.
								bValidate = true;
								g_bDemoMode =false;
								g_bMobility = true;
								break;
							
							case (int)PelmeviaKeyLetterCodeType.wkltWinNoMoarActiveRadio:
								bValidate = true;
								g_bDemoMode = false;
								break;

							// Validates the key but keeps demo mode on.
							case (int)PelmeviaKeyLetterCodeType.wkltOldV2Products:
								g_bDemoMode = true;
								bValidate = true;
								break;
							case (int)PelmeviaKeyLetterCodeType.wkltActivated:
								bValidate = true;
								g_bDemoMode = false;
								break;

							default:
								break;
						}
					}
					else
					{
						InvalidKeyError( nError );
					}
				}
				else	//empty string
				{
					InvalidKeyError( 0 );
				}
			}
			catch (Exception e)
			{
				// Any exception, including decoding failures, is shown in a message box. The
				// method then returns whatever bValidate held at that point, which is false if the
				// failure came before a case matched.
				MessageBox.Show( e.ToString(), "** License Validatation Error");
			}
			return bValidate;
		}



		/// <summary>
		/// Each flag is true only when its native query returns exactly 1; any other value,
		/// including an error, clears it.
		/// </summary>
		public static void SetFeatures(int nLotId, int nResId)
		{
			int nRetVal = bckey_Rsrv_bAdvancedTracking_A( (UInt32)nResId );
			if ( nRetVal == 1 )
				g_bAdvancedTracking = true;
			else
				g_bAdvancedTracking = false;

			nRetVal = bckey_Rsrv_bInternet_A( (UInt32)nResId );
			if ( nRetVal == 1 )
				g_bInventoryRequest = true;
			else
				g_bInventoryRequest = false;
				
			nRetVal = bckey_Lot_bMobility_A( (UInt32) nLotId );
			if ( nRetVal == 1 )
				g_bMobility = true;
			else
				g_bMobility = false;	
		}

				
		public static int TranslateUserCode(int nUserCode)
		{
			///     User Code	True Value		# of Users		   
			///		0			999				Unlimited
			///		1			1				1   (No Mobility)
			///		2			2				2   (No Mobility)
			///		3			3				3   (No Mobility)
			///		4			4				4   (No Mobility)
			///		5			5				5   (No Mobility)
			///		6			DEMO_MAX_ASSETS	(10)   Demo
			///		7			15				15
			///
			int nTrueValue = 0;

			switch (nUserCode)
			{
				case 0:
					nTrueValue = 999;
					break;
				case 1:
					nTrueValue = 1;
					break;
				case 2:
					nTrueValue = 2;
					break;
				case 3:
					nTrueValue = 3;
					break;
				case 4:
					nTrueValue = 4;
					break;
				case 5:
					nTrueValue = 5;
					break;
				case 6:
					nTrueValue = MAX_DEMO_ITEM_COUNT;	// 10
					break;
				case 7:
					nTrueValue = 15;
					break;
				// Codes outside 0–7, negative error codes included, map to 0.
				default:
					nTrueValue = 0;
					break;
			}
			return nTrueValue;
		}
		
		/// <summary>
		/// Stores the native upgrade-product code for the lot, which WtUpgradeProduct returns.
		/// </summary>
		private static void SetUpgradeProduct(int nLotId)
		{
			g_nUpgradeProduct = bckey_Lot_nUPG_Product_A( (UInt32) nLotId );
		}


		/// <summary>
		/// Reads PelmeviaMembers.LicenseKey and, for the three device types in the switch, returns
		/// 5 for enterprise, 1 when g_bMobility is on, otherwise 0. Other device types and an empty
		/// key give 0.
		/// </summary>
		public static int GetMobileUsers( WtMobileDevices mdDeviceType )
		{
			int nReturnUsers = 0;
			int nAlgoId = ALGO_ID5;
			byte[] byteLicenseKey = new byte[200] ;
			string sKey = "";

			sKey = PelmeviaMembers.LicenseKey;
			sKey = sKey.Replace("-", ""); 
			sKey = sKey.Replace(" ", ""); 
			sKey = sKey.Trim();
				
			if (sKey.Length > 0)
			{
				byteLicenseKey = System.Text.Encoding.ASCII.GetBytes( sKey );

				if (sKey.StartsWith("03"))
					nAlgoId = ALGO_ID3;
				else if (sKey.StartsWith("04"))
					nAlgoId = ALGO_ID4;

				switch ( mdDeviceType )
				{
					case WtMobileDevices.NO_MOBILE_DEVICE:
					case WtMobileDevices.PDA_PALM_OS:
					case WtMobileDevices.PPC_Generic:
						if ( g_bEnterprise )
							nReturnUsers = 5;
						else if (WtMobility)
							nReturnUsers = 1;
					break;

					default:
					break;
				}
					
				System.Collections.Hashtable hashLicenses = new System.Collections.Hashtable();
				int nIndex = 1;

				// Reads the values License1, License2 and so on from "Options" until one comes
				// back empty (the "" default). The hashtable sends each distinct normalized key to
				// bckey_ValKey_A only once. The count returned is already fixed by the switch
				// above.
				while ( true )
				{
					sKey = PelmeviaRegistry.GetRegistryValueAsString( "Options", "License" + nIndex, "");
					sKey = sKey.Replace("-", ""); 
					sKey = sKey.Replace(" ", ""); 
					sKey = sKey.Trim();
					
					nAlgoId = ALGO_ID5;

					if (sKey.StartsWith("03"))
						nAlgoId = ALGO_ID3;
					else if (sKey.StartsWith("04"))
						nAlgoId = ALGO_ID4;

					if (sKey.Length == 0)
						break;

					if ( hashLicenses.ContainsKey( sKey ) == false )
					{
						byteLicenseKey = System.Text.Encoding.ASCII.GetBytes( sKey );
						bckey_ValKey_A( (UInt32)nAlgoId, byteLicenseKey );

						hashLicenses.Add( sKey, sKey );
					}
					nIndex ++;
				}
			}
			return nReturnUsers;
		}
		
		/// <summary>
		/// The key is used as given, without removing dashes or spaces. Returns false for an empty
		/// key or when the WTFT_PC_COMPLETE query returns the WTFT_PDA_PRODUCT value, and true for
		/// any other result.
		/// </summary>
		public static bool IsPDA( string sLicenseKey )
		{
			int nAlgoId = ALGO_ID5;

			if (sLicenseKey.StartsWith("03"))
				nAlgoId = ALGO_ID3;
			else if (sLicenseKey.StartsWith("04"))
				nAlgoId = ALGO_ID4;


			if (sLicenseKey.Length > 0)
			{
				byte[] byteLicenseKey = System.Text.Encoding.ASCII.GetBytes( sLicenseKey );

				if ( bckey_Supports_Feat_A( (UInt32)nAlgoId, (UInt32)PelmeviaMembers.WT_FEATURE.WTFT_PC_COMPLETE, byteLicenseKey ) == (int)PelmeviaMembers.WT_FEATURE.WTFT_PDA_PRODUCT )
					return false;
				else
					return true;
			}
			return false;
		}

		/// <summary>
		/// Lowercasing leaves the all-digit suffix unchanged, so this gives the same answer as the
		/// EndsWith("01776") checks in ValidateKey.
		/// </summary>
		private static bool Check1776(string sKey)
		{
			bool bCheck1776 = true;
			sKey = sKey.ToLower();
						
			if ( ( sKey.EndsWith("01776") == true ) )
				bCheck1776 = true;
			else
				bCheck1776 = false;
			
			return bCheck1776;
		}


		/// <summary>
		/// ValidateKey passes 0 for an empty key and the negative bckey_ValKey_A code otherwise.
		/// Every message is logged at FATAL level.
		/// </summary>
		private static void InvalidKeyError(int nError)
		{
			switch( nError )
			{
				case 0:
					PelmeviaLogger.Log( WtLogLevel.FATAL, "bcKeyError: 0 blank key" );
					break;
				case -1:
					PelmeviaLogger.Log( WtLogLevel.FATAL, "bcKeyError: -1 invalid input string length" );
					break;
				case -2:
					PelmeviaLogger.Log( WtLogLevel.FATAL, "bcKeyError: -2 invalid algorithm ID" );
					break;
				case -3:
					PelmeviaLogger.Log( WtLogLevel.FATAL, "bcKeyError: -3 error generating key" );
					break;
				case -4:
					PelmeviaLogger.Log( WtLogLevel.FATAL, "bcKeyError: -4 invalid product id" );
					break;
				case -5:
					PelmeviaLogger.Log( WtLogLevel.FATAL, "bcKeyError: -5 invalid verification key" );
					break;
				default:
					PelmeviaLogger.Log( WtLogLevel.FATAL, "Unknown bcKey ErrorMsg: " + nError.ToString() );
					break;
			}
		}
	} // class bcKey
}  // namespace
