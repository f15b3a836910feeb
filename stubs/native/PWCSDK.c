/* Stand-in for PWCSDK.dll, the handheld's Wi-Fi radio and its SDK, built as libPWCSDK.so beside
 * DorroLio.exe. It keeps for the life of the process the profiles (by SSID), the active profile,
 * the power state, the IP settings and the advanced settings, and "sees" the access points of air[].
 * Layouts are those Mono marshals from PWCAPI.cs: DORBENOR_CONFIG 912 bytes with UTF-8 (Ansi)
 * strings, DORBENOR_WIFI_STATUS 720 and DORBENOR_IPADDRESS 148 with UTF-16 strings,
 * DORBENOR_SCAN_RESULTS 224 (UTF-8), the settings nine 4-byte values. Names and paths come as BSTRs
 * (UTF-16, byte length in the 4 bytes before the pointer); BOOL is a 4-byte int.
 * ExportConfig with a null path writes $HOME/<SSID>.pro (./<SSID>.pro when HOME is unset): the
 * file holds the 912 bytes of the profile, and ImportConfig reads such a file back as a profile. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdint.h>

typedef uint16_t wchar;

typedef struct { char SSID[64]; int authentication; int encryption; char rest[840]; } CONFIG;
typedef struct {
	wchar status[64], ssid[64], bssid[18], authentication[32], encryption[32], ipaddress[32], rssi[32],
		channel[32], band[32];
	int rate, txpower;
	wchar MACAddress[18];
} WIFI_STATUS;
typedef struct { int dhcpenable; wchar ipaddress[18], subnetmask[18], gateway[18], dns[18]; } IPADDRESS;
typedef struct { char SSID[64]; char BSSID[18]; char flags[128]; int frequency, channel, rssi; } SCAN_RESULT;

_Static_assert(sizeof(CONFIG) == 912 && sizeof(WIFI_STATUS) == 720 && sizeof(IPADDRESS) == 148 &&
	sizeof(SCAN_RESULT) == 224, "layout differs from the managed side");

/* The access points the stand-in radio sees, with the subnet their DHCP server leases from. */
static const struct ap { const char *ssid, *bssid, *flags; int channel, rssi; const char *net; } air[] = {
	{ "Warehouse", "00:1a:2b:3c:4d:01", "[WPA2-PSK-CCMP][ESS]", 1, -48, "192.168.10" },
	{ "Office", "00:1a:2b:3c:4d:02", "[WPA2-EAP-CCMP][ESS]", 6, -61, "10.0.6" },
	{ "Guest", "00:1a:2b:3c:4d:03", "[ESS]", 11, -70, "192.168.50" },
	{ "Dock", "00:1a:2b:3c:4d:04", "[WPA-PSK-TKIP+CCMP][ESS]", 36, -66, "172.16.4" },
	{ "Legacy", "00:1a:2b:3c:4d:05", "[WEP][ESS]", 3, -82, "192.168.3" },
};
#define NAIR (int)(sizeof air / sizeof air[0])

static const char *auths[] = { "Open", "Shared", "802.1X", "WPA-PSK", "WPA-EAP", "WPA-CCKM", "WPA2-PSK",
	"WPA2-EAP", "WPA2-CCKM", "IBSS" };
static const char *weps[] = { "None", "WEP" }, *wpas[] = { "TKIP", "CCMP", "TKIP+CCMP" },
	*cckms[] = { "WEP", "CKIP", "CMIC", "CKIP+CMIC", "TKIP", "CCMP", "TKIP+CCMP" };

#define MAXPROF 32
static struct { CONFIG cfg; int autoen; } prof[MAXPROF];
static int nprof, active = -1, power = 1;
static IPADDRESS ipcfg = { 1 };
static uint32_t settings[9];

static void narrow(char *dst, int cap, const wchar *src, int n)
{
	int i, j = 0;
	for (i = 0; i < n && src[i]; i++) {
		unsigned c = src[i];
		int len = c < 0x80 ? 1 : c < 0x800 ? 2 : 3;
		if (j + len >= cap)
			break;
		if (len == 1)
			dst[j++] = c;
		else if (len == 2)
			dst[j++] = 0xC0 | c >> 6;
		else {
			dst[j++] = 0xE0 | c >> 12;
			dst[j++] = 0x80 | (c >> 6 & 63);
		}
		if (len > 1)
			dst[j++] = 0x80 | (c & 63);
	}
	dst[j] = 0;
}

static void widen(wchar *dst, int cap, const char *src)
{
	const unsigned char *s = (const unsigned char *)src;
	int j = 0;
	while (*s && j < cap - 1) {
		unsigned c = *s++;
		if (c >= 0xC0) {
			c &= c >= 0xE0 ? 15 : 31;
			while ((*s & 0xC0) == 0x80)
				c = c << 6 | (*s++ & 63);
		}
		dst[j++] = c;
	}
	dst[j] = 0;
}

static char *bstr(char *dst, int cap, const wchar *b)
{
	narrow(dst, cap, b, ((const uint32_t *)b)[-1] / 2);
	return dst;
}

static int find(const wchar *name)
{
	char s[64];
	int i;
	bstr(s, sizeof s, name);
	for (i = 0; i < nprof; i++)
		if (!strcmp(prof[i].cfg.SSID, s))
			return i;
	return -1;
}

/* Stores a profile under its SSID, replacing one of the same name. */
static int put(const CONFIG *in)
{
	CONFIG c = *in;
	int i;
	c.SSID[63] = 0;
	for (i = 0; i < nprof && strcmp(prof[i].cfg.SSID, c.SSID); i++)
		;
	if (!c.SSID[0] || i == MAXPROF)
		return 0;
	if (i == nprof)
		prof[nprof++].autoen = 0;
	prof[i].cfg = c;
	return 1;
}

static const struct ap *seen(const char *ssid)
{
	int i;
	for (i = 0; i < NAIR; i++)
		if (!strcmp(air[i].ssid, ssid))
			return &air[i];
	return NULL;
}

static int frequency(int ch)
{
	return ch == 14 ? 2484 : ch < 14 ? 2407 + 5 * ch : 5000 + 5 * ch;
}

int DORBENOR_Init(void) { return 1; }
int DORBENOR_Deinit(void) { return 1; }

int DORBENOR_CreateConfig(const CONFIG *c) { return put(c); }

int DORBENOR_GetConfig(const wchar *name, CONFIG *c)
{
	int i = find(name);
	if (i < 0)
		return 0;
	*c = prof[i].cfg;
	return 1;
}

int DORBENOR_ModifyConfig(const wchar *name, const CONFIG *c)
{
	int i = find(name);
	if (i < 0)
		return 0;
	prof[i].cfg = *c;
	prof[i].cfg.SSID[63] = 0;
	return 1;
}

int DORBENOR_DeleteConfig(const wchar *name)
{
	int i = find(name);
	if (i < 0)
		return 0;
	memmove(&prof[i], &prof[i + 1], (nprof - i - 1) * sizeof prof[0]);
	nprof--;
	active = active == i ? -1 : active > i ? active - 1 : active;
	return 1;
}

int DORBENOR_GetConfigCount(int *num)
{
	*num = nprof;
	return 1;
}

/* Writes the name (31 UTF-16 characters at most) into the caller's 64-byte buffer; returns 0 past
 * the end, 1 for the active profile, 2 for an auto-enabled one and 3 for any other. */
int DORBENOR_GetConfigByIndex(wchar *name, int index)
{
	if (index < 0 || index >= nprof)
		return 0;
	widen(name, 32, prof[index].cfg.SSID);
	return index == active ? 1 : prof[index].autoen ? 2 : 3;
}

int DORBENOR_AutoProfileEnableConfig(const wchar *name, int enable)
{
	int i = find(name);
	if (i < 0)
		return 0;
	prof[i].autoen = enable != 0;
	return 1;
}

int DORBENOR_ActivateConfig(const wchar *name)
{
	int i = find(name);
	if (i < 0)
		return 0;
	active = i;
	return 1;
}

int DORBENOR_DeactivateConfig(void)
{
	active = -1;
	return 1;
}

int DORBENOR_ExportConfig(const wchar *name, const wchar *path)
{
	char file[512];
	const char *home = getenv("HOME");
	int i = find(name), ok;
	FILE *f;
	if (i < 0)
		return 0;
	if (path)
		bstr(file, sizeof file, path);
	else
		snprintf(file, sizeof file, "%s/%s.pro", home ? home : ".", prof[i].cfg.SSID);
	if (!(f = fopen(file, "wb")))
		return 0;
	ok = fwrite(&prof[i].cfg, sizeof(CONFIG), 1, f) == 1;
	return fclose(f) == 0 && ok;
}

int DORBENOR_ImportConfig(const wchar *path)
{
	char file[512];
	CONFIG c;
	FILE *f = fopen(bstr(file, sizeof file, path), "rb");
	int ok;
	if (!f)
		return 0;
	ok = fread(&c, sizeof c, 1, f) == 1;
	fclose(f);
	return ok && put(&c);
}

int DORBENOR_GetScanResults(int ScanTime, int *count, SCAN_RESULT *r)
{
	int n;
	if (!power)
		return 0;
	for (n = 0; n < *count && n < NAIR; n++) {
		memset(&r[n], 0, sizeof r[n]);
		strcpy(r[n].SSID, air[n].ssid);
		strcpy(r[n].BSSID, air[n].bssid);
		strcpy(r[n].flags, air[n].flags);
		r[n].channel = air[n].channel;
		r[n].frequency = frequency(air[n].channel);
		r[n].rssi = air[n].rssi;
	}
	*count = n;
	return 1;
}

int DORBENOR_GetCurrentState(WIFI_STATUS *s)
{
	static const int percent[] = { 100, 100, 100, 75, 50, 25 };
	const struct ap *a;
	const CONFIG *c;
	char text[32];
	int e;
	memset(s, 0, sizeof *s);
	widen(s->MACAddress, 18, "00:0e:35:a1:b2:c3");
	s->txpower = settings[8] < 6 ? percent[settings[8]] : 100;
	if (!power || active < 0) {
		widen(s->status, 64, power ? "Disconnected" : "Radio Off");
		return 1;
	}
	c = &prof[active].cfg;
	e = c->encryption;
	widen(s->ssid, 64, c->SSID);
	widen(s->authentication, 32, c->authentication >= 0 && c->authentication < 10 ? auths[c->authentication] : "");
	switch (c->authentication) {
	case 3: case 4: case 6: case 7:
		widen(s->encryption, 32, e >= 0 && e < 3 ? wpas[e] : "");
		break;
	case 5: case 8:
		widen(s->encryption, 32, e >= 0 && e < 7 ? cckms[e] : "");
		break;
	default:
		widen(s->encryption, 32, e >= 0 && e < 2 ? weps[e] : "");
	}
	if (!(a = seen(c->SSID))) {
		widen(s->status, 64, "Scanning");
		return 1;
	}
	widen(s->status, 64, "Connected");
	widen(s->bssid, 18, a->bssid);
	widen(s->band, 32, a->channel > 14 ? "5GHz" : "2.4GHz");
	s->rate = 54;
	snprintf(text, sizeof text, "%d", a->rssi);
	widen(s->rssi, 32, text);
	snprintf(text, sizeof text, "%d", a->channel);
	widen(s->channel, 32, text);
	if (ipcfg.dhcpenable) {
		snprintf(text, sizeof text, "%s.100", a->net);
		widen(s->ipaddress, 32, text);
	} else
		memcpy(s->ipaddress, ipcfg.ipaddress, sizeof ipcfg.ipaddress);
	return 1;
}

int DORBENOR_GetPowerState(int *state)
{
	*state = power;
	return 1;
}

int DORBENOR_SetPowerState(int state)
{
	power = state != 0;
	return 1;
}

int DORBENOR_GetSpecificIPAddress(IPADDRESS *ip)
{
	*ip = ipcfg;
	return 1;
}

int DORBENOR_SetSpecificIPAddress(const IPADDRESS *ip)
{
	ipcfg = *ip;
	return 1;
}

/* Keeps each nonzero field (0 means no choice); returns 0 for success. */
uint32_t DORBENOR_SetAdvancedSettings(const uint32_t *s)
{
	int i;
	for (i = 0; i < 9; i++)
		if (s[i])
			settings[i] = s[i];
	return 0;
}
