/* Stand-in for bckey32.dll, the licence key library: it knows no key, so every check refuses. */
#include <stdint.h>

#define BCKEY_INVALID_KEY (-5) /* "invalid verification key" in WtBcKey.InvalidKeyError */

int bckey_ValKey_A(uint32_t algo, const char *key) { return BCKEY_INVALID_KEY; }
int bckey_GetNumLicenses_A(uint32_t algo, const char *key) { return BCKEY_INVALID_KEY; }
int bckey_GetAlgoId_A(void) { return -2; }
int bckey_Supports_Feat_A(uint32_t algo, uint32_t feat, const char *key) { return 0; }
int bckey_Rsrv_bAdvancedTracking_A(uint32_t rsrv) { return 0; }
int bckey_Rsrv_bInternet_A(uint32_t rsrv) { return 0; }
int bckey_Rsrv_bNonWin_A(uint32_t rsrv) { return 0; }
int bckey_Rsrv_bCOMM_A(uint32_t rsrv) { return 0; }
int bckey_Rsrv_b2D_A(uint32_t rsrv) { return 0; }
int bckey_Lot_bMobility_A(uint32_t lot) { return 0; }
int bckey_Lot_nUPG_Product_A(uint32_t lot) { return 0; }

int bckey_ValidateKey_A(uint32_t algo, const char *key, uint32_t *rsrv, uint32_t *lot, uint32_t *lic, uint32_t *serial)
{
	*rsrv = *lot = *lic = *serial = 0;
	return BCKEY_INVALID_KEY;
}

int bckey_GetForcedActivationKey(char *key) { return BCKEY_INVALID_KEY; }
int bckey_IsValidActivationKey(const char *key, const char *activation) { return 0; }
int bckey_IsKeyActivated(uint32_t algo, const char *key) { return 0; }
