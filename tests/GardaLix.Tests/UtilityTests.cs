/*
 * Tests the licence-key and helper code: validation of a stored key and of a blank key, a key read
 * from a test registry subkey, the error for a missing registry value, an encrypt/decrypt round
 * trip and the user-code table. Logged attaches a trace listener around an action and returns what
 * was written, so tests can check the logged reason for a refusal.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using Pelmevia.Utility;
using Xunit;

namespace GardaLix.Tests
{
	// The licence code keeps its state in statics, so these tests run apart from every other class.
	[CollectionDefinition("Licence", DisableParallelization = true)]
	public class LicenceCollection { }

	[Collection("Licence")]
	public class UtilityTests
	{
		const string TestOptions = "SOFTWARE\\GardaLix.Tests\\Options";
		const string StoredKey = "05-1234-5678-9012-3456";

		static string Logged(Action action)
		{
			StringWriter writer = new StringWriter();
			TextWriterTraceListener listener = new TextWriterTraceListener(writer);
			Trace.Listeners.Add(listener);
			try { action(); }
			finally { Trace.Listeners.Remove(listener); listener.Flush(); }
			return writer.ToString();
		}

		[Fact]
		public void ValidateKeyRefusesAStoredKeyAndLogsWhy()
		{
			// LicenseKey is static, so each test sets it first; the collection keeps these tests
			// from running alongside others.
			PelmeviaMembers.LicenseKey = StoredKey;
			string log = Logged(() => Assert.False(WtBcKey.ValidateKey(WtBcKey.ALGO_ID5)));
			Assert.Contains("bcKeyError: -5 invalid verification key", log);
		}

		[Fact]
		public void ValidateKeyLogsABlankKey()
		{
			PelmeviaMembers.LicenseKey = "";
			string log = Logged(() => Assert.False(WtBcKey.ValidateKey(WtBcKey.ALGO_ID5)));
			Assert.Contains("bcKeyError: 0 blank key", log);
		}

		[Fact]
		public void PelmeviaKeyRefusesTheKeyStoredInTheRegistry()
		{
			// The value is written under HKLM, which needs the rights to write there, and the
			// whole test subtree is deleted in finally.
			using (RegistryKey options = Registry.LocalMachine.CreateSubKey(TestOptions))
				options.SetValue("License1", StoredKey);
			try
			{
				PelmeviaLicenseKey.PelmeviaKey key = new PelmeviaLicenseKey.PelmeviaKey(Registry.LocalMachine, TestOptions);
				string log = Logged(() => Assert.False(key.Validate(5)));
				Assert.Contains("-5 invalid verification key", log);
			}
			finally
			{
				Registry.LocalMachine.DeleteSubKeyTree("SOFTWARE\\GardaLix.Tests");
			}
		}

		[Fact]
		public void PelmeviaKeyRefusesWhenNoKeyIsStored()
		{
			// Relies on the test subtree being absent, as the registry test removes it when it
			// finishes.
			Assert.False(new PelmeviaLicenseKey.PelmeviaKey(Registry.LocalMachine, TestOptions).Validate(5));
		}

		[Fact]
		public void GetCurrentKeyInRegSaysTheKeyIsNotSet()
		{
			// A missing value surfaces as a plain Exception whose message starts with code -1.
			Exception e = Assert.Throws<Exception>(() => PelmeviaActivation.GetCurrentKeyInReg());
			Assert.StartsWith("(-1): Registry key value is not set", e.Message);
		}

		[Fact]
		public void CryptDecryptGivesBackWhatEncryptHid()
		{
			const string text = "Key 42 of AZ az 09 ~!@#$%^&*()_+-=[]{}|<>?:;.,";
			string secret = PelmeviaCrypt.Encrypt(text);
			Assert.NotEqual(text, secret);
			Assert.Equal(text, PelmeviaCrypt.Decrypt(secret));
		}

		[Fact]
		public void TranslateUserCodeFollowsItsTable()
		{
			// Codes -1 to 8 are read as expected[code + 1]; for example, code 6 reads expected[7],
			// which is MAX_DEMO_ITEM_COUNT, and both ends, -1 and 8, give 0.
			int[] expected = { 0, 999, 1, 2, 3, 4, 5, WtBcKey.MAX_DEMO_ITEM_COUNT, 15, 0 };
			for (int code = -1; code <= 8; code++)
				Assert.Equal(expected[code + 1], WtBcKey.TranslateUserCode(code));
		}
	}
}
