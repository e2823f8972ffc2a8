/*
 * Declares P/Invoke bindings to PelmeviaAct.dll for key processing, activation, demo-period and
 * registry settings, and adds two managed helpers that read 50-byte ASCII buffers filled by
 * private imports. String arguments go to the library as null-terminated ANSI strings.
 * GetCurrentKeyInReg turns the library's non-positive status codes into exceptions using
 * PelmeviaKeyRegError. Its own error text requires SetLicRegKey to have been called first, so the
 * library knows which registry value to read. GetFirstDateRun returns whatever the library writes,
 * with no status check.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Pelmevia.Utility
{
	public class PelmeviaActivation
	{
		/// <summary>
		/// Status codes returned by GetCurrentKey. GetCurrentKeyInReg maps -1 and -2 to specific
		/// exceptions. It sends -3 (PelmeviaKeyNotRead), 0 and any other non-positive value to its
		/// generic exception.
		/// </summary>
		public enum PelmeviaKeyRegError
		{
			/// <summary>
			/// Registry key value isn't set
			/// </summary>
			PelmeviaKeyNotSet = -1,
			/// <summary>
			/// Registry key value wasn't found
			/// </summary>
			PelmeviaKeyNotFound = -2,
			/// <summary>
			/// Reg key value exists, but unable to read from the registry
			/// </summary>
			PelmeviaKeyNotRead = -3,
			/// <summary>
			/// No error
			/// </summary>
			PelmeviaKeyNoError = 1
		}

		
		/// <summary>
		///  The result type of the license key
		///	PelmeviaKeyValid = 1
		///	PelmeviaKeyInvalid = -1
		/// </summary>
		public enum PelmeviaKeyResultType
		{
			/// <summary>
			/// Pelmevia License Key was valid
			/// </summary>
			PelmeviaKeyValid = 1,
			/// <summary>
			/// Pelmevia License Key was invalid
			/// </summary>
			PelmeviaKeyInvalid = -1
		}
		
		
		/// <summary>
		/// Each entry point binds by method name in PelmeviaAct.dll. No calling convention is
		/// given, so the DllImport default, Winapi, applies, which is stdcall on Windows.
		/// </summary>
		[DllImport("PelmeviaAct.dll")]
		public static extern int ProcessKey();
		
		[DllImport("PelmeviaAct.dll")]
		public static extern int GetProductIdFromKey( [MarshalAs(UnmanagedType.LPStr)]string sKey);

		[DllImport("PelmeviaAct.dll")]
		public static extern int SaveRegistryKey();

		[DllImport("PelmeviaAct.dll")]
		public static extern int UpdateTimeout();

		[DllImport("PelmeviaAct.dll")]
		public static extern void SetKey([MarshalAs(UnmanagedType.LPStr)] string sKey);
		
		[DllImport("PelmeviaAct.dll")]
		public static extern void SetTimeoutLocation([MarshalAs(UnmanagedType.LPStr)] string szTimeoutLocation);
		
		[DllImport("PelmeviaAct.dll")]
		public static extern void SetAlgorithmId( [MarshalAs(UnmanagedType.I4)] int nId );

		/// <summary>
		/// The bool return uses default marshalling as a 4-byte Win32 BOOL, so any nonzero value
		/// becomes true.
		/// </summary>
		[DllImport("PelmeviaAct.dll")]
		public static extern bool IsActivatedKey( [MarshalAs(UnmanagedType.LPStr)] string szTimeoutLocation );

		[DllImport("PelmeviaAct.dll")]
		public static extern void SetValidProductIds( [MarshalAs(UnmanagedType.I4)] int nId1, [MarshalAs(UnmanagedType.I4)] int nId2 );
		
		[DllImport("PelmeviaAct.dll")]
		public static extern void AddValidProductIds( [MarshalAs(UnmanagedType.I4)] int nId1, [MarshalAs(UnmanagedType.I4)] int nId2 );
		
		[DllImport("PelmeviaAct.dll")]
		public static extern void SetWebPage( [MarshalAs(UnmanagedType.LPStr)] string sWebPage );

		[DllImport("PelmeviaAct.dll", EntryPoint="SetLicRegKey")]
		public static extern void SetLicRegKey([MarshalAs(UnmanagedType.LPStr)] string sLicKey);

		[DllImport("PelmeviaAct.dll", EntryPoint="AddLicRegKey")]
		public static extern void AddLicRegKey([MarshalAs(UnmanagedType.LPStr)] string sLicKey);

		[DllImport("PelmeviaAct.dll", EntryPoint="GrantAllAccess")]
		public static extern void GrantAllAccess([MarshalAs(UnmanagedType.LPStr)] string sLicKey);

		/// <summary>
		/// Only a pointer is passed, with no length, so the buffer the caller supplies must hold
		/// everything the library writes; GetFirstDateRun uses 50 bytes.
		/// </summary>
		[DllImport("PelmeviaAct.dll", EntryPoint="GetFirstStartDate")]
		static private extern void GetFirstStartDate( [MarshalAs(UnmanagedType.LPArray)] byte[] lpBuffer );

		[DllImport("PelmeviaAct.dll")]
		public static extern void RefreshDesktop();

		[DllImport("PelmeviaAct.dll")]
		public static extern void SetApplicationName([MarshalAs(UnmanagedType.LPStr)] string sAppName);

		[DllImport("PelmeviaAct.dll")]
		public static extern void SetRegKeyValueName([MarshalAs(UnmanagedType.LPStr)] string sValueName);
		
		/// <summary>
		/// Takes the buffer and its size. GetCurrentKeyInReg treats any positive return as success
		/// and anything else as a PelmeviaKeyRegError code.
		/// </summary>
		[DllImport("PelmeviaAct.dll", EntryPoint="GetCurrentKey")]
		static private extern int GetCurrentKey( [MarshalAs(UnmanagedType.LPArray)] byte[] lpBuffer, int nSize );

		[DllImport("PelmeviaAct.dll")]
		public static extern int ProcessKeyEx([MarshalAs(UnmanagedType.Bool)] bool bForceActivation );

		[DllImport("PelmeviaAct.dll")]
		public static extern int SetWarnDemo([MarshalAs(UnmanagedType.Bool)] bool bWarnDemo );

		[DllImport("PelmeviaAct.dll")]
		public static extern int GetDemoDaysLeft();

		[DllImport("PelmeviaAct.dll")]
		public static extern void SetAllowedDemoDays([MarshalAs(UnmanagedType.I4)] int nAllowedDemoDays);

		/// <summary>
		/// Fills a 50-byte buffer and decodes all of it as ASCII. A successful result is therefore
		/// always 50 characters long, with any unused bytes appearing as '\0' characters after the
		/// key.
		/// </summary>
		public static string GetCurrentKeyInReg()
		{
			int nError = 0;
			byte[] byteBuffer = new byte[50];
			nError = GetCurrentKey( byteBuffer, 50 );
			if ( nError == (int)PelmeviaKeyRegError.PelmeviaKeyNotSet )
			{
				throw new Exception("(-1): Registry key value is not set. Call SetLicRegKey first");
			}
			else if ( nError == (int)PelmeviaKeyRegError.PelmeviaKeyNotFound )
			{
				throw new Exception("(-2): Error getting current key from the registry");
			}
			else if (nError <= 0)
			{
				// Reached for 0, for -3 and for any other negative code not matched above.
				throw new Exception("(0): Unknow error returned from GetCurrentKey");
			}
			else
			{
				return System.Text.Encoding.ASCII.GetString(byteBuffer);
			}
		}

		/// <summary>
		/// No status is returned by the native call, so this always yields a 50-character string.
		/// Unwritten bytes stay zero and appear as '\0' characters.
		/// </summary>
		public static string GetFirstDateRun()
		{
			byte[] byteBuffer = new byte[50];
			GetFirstStartDate( byteBuffer );
			return System.Text.Encoding.ASCII.GetString(byteBuffer);
		}
	}
}
