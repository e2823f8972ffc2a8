/* Stand-in for PelmeviaAct.dll, the activation library: no key is stored or activated, so it always refuses. */

#define KEY_NOT_SET (-1)   /* PelmeviaKeyRegError.PelmeviaKeyNotSet */
#define KEY_INVALID (-1)   /* PelmeviaKeyResultType.PelmeviaKeyInvalid */

int ProcessKey(void) { return KEY_INVALID; }
int ProcessKeyEx(int bForceActivation) { return KEY_INVALID; }
int GetProductIdFromKey(const char *key) { return 0; }
int SaveRegistryKey(void) { return KEY_INVALID; }
int UpdateTimeout(void) { return KEY_INVALID; }
int IsActivatedKey(const char *timeoutLocation) { return 0; }
int GetCurrentKey(char *buffer, int size) { return KEY_NOT_SET; }
int GetDemoDaysLeft(void) { return 0; }
int SetWarnDemo(int bWarnDemo) { return 0; }

void GetFirstStartDate(char *buffer) { buffer[0] = 0; }

void SetKey(const char *key) {}
void SetTimeoutLocation(const char *location) {}
void SetAlgorithmId(int id) {}
void SetValidProductIds(int id1, int id2) {}
void AddValidProductIds(int id1, int id2) {}
void SetWebPage(const char *page) {}
void SetLicRegKey(const char *key) {}
void AddLicRegKey(const char *key) {}
void GrantAllAccess(const char *key) {}
void RefreshDesktop(void) {}
void SetApplicationName(const char *name) {}
void SetRegKeyValueName(const char *name) {}
void SetAllowedDemoDays(int days) {}
