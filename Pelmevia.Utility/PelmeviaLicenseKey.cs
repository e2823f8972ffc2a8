using System;
using System.Text;
using Microsoft.Win32;

namespace Pelmevia.Utility
{
	public class PelmeviaLicenseKey
	{
		public class PelmeviaKey
		{
			public enum FeatureGroup
			{
				GroupRsrv
			}

			private string m_sKey;
			private int m_nAlgoId = WtBcKey.ALGO_ID5;

			// The stored key is value License1 of root\subkey, the first of the License<n> values WtBcKey reads.
			public PelmeviaKey(RegistryKey root, string subkey)
			{
				using (RegistryKey key = root.OpenSubKey(subkey))
				{
					object value = (key != null) ? key.GetValue("License1") : null;
					m_sKey = (value != null) ? value.ToString() : "";
				}
			}

			public bool Validate(int algorithmId)
			{
				m_nAlgoId = algorithmId;
				PelmeviaMembers.LicenseKey = m_sKey;
				return WtBcKey.ValidateKey(algorithmId);
			}

			// Feature n of the reserved group is bit n of the reserved field the key library reads from the key.
			public bool QueryFeature(FeatureGroup group, int feature)
			{
				UInt32 nRsrv = 0, nLotId = 0, nLicId = 0, nSerNo = 0;
				string sKey = m_sKey.Replace("-", "").Replace(" ", "").Trim();
				if (sKey.Length == 0)
					return false;
				if (WtBcKey.bckey_ValidateKey_A((UInt32)m_nAlgoId, Encoding.ASCII.GetBytes(sKey), ref nRsrv, ref nLotId, ref nLicId, ref nSerNo) < 0)
					return false;
				return ((nRsrv >> feature) & 1) != 0;
			}
		}
	}
}
