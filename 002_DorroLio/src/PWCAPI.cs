/*
 * Declares the managed mirrors of a native Wi-Fi configuration interface: size constants,
 * option-code enums, and structs whose fields are laid out in order for marshalling. Each string
 * field is marshalled as a fixed inline character buffer whose length comes from ALLOCSIZE, so a
 * struct's native size depends on those constants and on its character set. Option codes travel as
 * plain int or uint fields, so callers cast enum values in and out. Field order and sizes must
 * match the native side exactly, since reordering or resizing any field shifts every later offset.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Character counts for the fixed string buffers. With ByValTStr the last slot holds the
/// terminating null, so a buffer of N keeps at most N-1 characters, and longer strings are cut off.
/// </summary>
internal enum ALLOCSIZE
{
    STATE_SIZE = 64,
    SSID_SIZE = 64,
    /// <summary>
    /// 18 fits a colon-separated MAC of 17 characters plus the null. It is also reused for dotted
    /// IPv4 text, which is at most 15 characters.
    /// </summary>
    MAC_SIZE = 18,
    INFO_SIZE = 32,
    KEY_SIZE = 64,
    HASH_SIZE = 50,
    FLAG_SIZE = 128,
    /// <summary>
    /// Unlike the other members, this is a count of entries rather than a character length.
    /// </summary>
    MAX_SCAN_COUNT = 40,
};
/// <summary>
/// Authentication modes
/// </summary>
internal enum AUTH_MODES
{
    /// <summary>
    /// FIRST aliases the first real value and LAST sits one past the final one, giving the
    /// half-open range FIRST to LAST-1 (here 0 to 9) for looping or range checks. The other
    /// FIRST/LAST enums follow the same scheme.
    /// </summary>
    AUTH_MODE_FIRST = 0,
    AUTH_MODE_OPEN = 0,
    AUTH_MODE_SHARED = 1,
    AUTH_MODE_8021X = 2,
    AUTH_MODE_WPA_PSK = 3,
    AUTH_MODE_WPA_EAP = 4,
    AUTH_MODE_WPA_CCKM = 5,
    AUTH_MODE_WPA2_PSK = 6,
    AUTH_MODE_WPA2_EAP = 7,
    AUTH_MODE_WPA2_CCKM = 8,
    AUTH_MODE_IBSS = 9,
    AUTH_MODE_LAST = 10,
};
/// <summary>
/// Connection status
/// </summary>
internal enum CONFIG_STATE
{
    CONFIG_STATE_NONE = 0,
    CONFIG_STATE_ACTIVATED = 1,
    CONFIG_STATE_AVAILABLE = 2,
    CONFIG_STATE_UNAVAILABLE = 3,
};

/// <summary>
/// EAP infomation
/// </summary>
[StructLayoutAttribute(LayoutKind.Sequential), Serializable]
public struct EAPINFO
{
    public int EAPType;
    /// <summary>
    /// Half of SSID_SIZE, so identity and anonymous identity each hold up to 31 characters.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (int)ALLOCSIZE.SSID_SIZE / 2)]
    public String identity;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (int)ALLOCSIZE.SSID_SIZE / 2)]
    public String anonyId;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (int)ALLOCSIZE.KEY_SIZE)]
    public String Password;
    /// <summary>
    /// By default a bool in a marshalled struct becomes a 4-byte Win32 BOOL, not one byte.
    /// </summary>
    public bool CaVerify;
    public int CaCertType;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (int)ALLOCSIZE.FLAG_SIZE)]
    public String CaCertFilePath;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (int)ALLOCSIZE.KEY_SIZE)]
    public String CaCertMsStore;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (int)ALLOCSIZE.HASH_SIZE)]
    public String CaCertClient;
    /// <summary>
    /// Although private, it is still marshalled in its slot, so the PAC strings after it keep their
    /// offsets.
    /// </summary>
    private int Provisioning;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (int)ALLOCSIZE.KEY_SIZE)]
    public String TunnelPac;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (int)ALLOCSIZE.KEY_SIZE)]
    public String MachPac;
};
internal enum EAP_CERTIFICATE_TYPES
{
    EAP_CERT_FIRST = 0,
    EAP_CERT_NONE = 0,
    EAP_CERT_FILEPATH = 1,
    EAP_CERT_MS_ANY = 2,
    EAP_CERT_MS_SPECIFIC = 3,
    EAP_CERT_LAST = 4,
};
internal enum EAP_TYPES
{
    EAP_FIRST = 0,
    EAP_FAST_MSCHAPV2 = 0,
    EAP_FAST_GTC = 1,
    EAP_FAST_TLS = 2,
    EAP_LEAP = 3,
    EAP_PEAPV0_MSCHAPV2 = 4,
    EAP_PEAPV1_MSCHAPV2 = 5,
    EAP_PEAPV1_GTC = 6,
    EAP_PEAPV1_TLS = 7,
    EAP_TLS = 8,
    EAP_TTLS_MD5 = 9,
    EAP_TTLS_MSCHAPV2 = 10,
    EAP_TTLS_GTC = 11,
    EAP_LAST = 12,
};
internal enum ENCR_CCKMS
{
    ENCR_CCKM_FIRST = 0,
    ENCR_CCKM_WEP = 0,
    ENCR_CCKM_CKIP = 1,
    ENCR_CCKM_CMIC = 2,
    ENCR_CCKM_CKIP_CMIC = 3,
    ENCR_CCKM_TKIP = 4,
    ENCR_CCKM_CCMP = 5,
    ENCR_CCKM_TKIP_CCMP = 6,
    ENCR_CCKM_LAST = 7,
};
internal enum ENCR_WEPS
{
    ENCR_WEP_FIRST = 0,
    ENCR_WEP_NONE = 0,
    ENCR_WEP_WEP = 1,
    ENCR_WEP_LAST = 2,
};
internal enum ENCR_WPAS
{
    ENCR_WPA_FIRST = 0,
    ENCR_WPA_TKIP = 0,
    ENCR_WPA_CCMP = 1,
    ENCR_WPA_TKIP_CCMP = 2,
    ENCR_WPA_LAST = 3,
};
internal enum KEY_LENGTHS
{
    KEY_LENGTH_FIRST = 0,
    KEY_LENGTH_128_BIT = 0,
    KEY_LENGTH_64_BIT = 1,
    KEY_LENGTH_LAST = 2,
};
internal enum KEY_TYPES
{
    KEY_TYPE_FIRST = 0,
    KEY_TYPE_ASCII = 0,
    KEY_TYPE_HEX = 1,
    KEY_TYPE_LAST = 2,
};
internal enum PROVISIONINGS
{
    PROVISIONING_FIRST = 0,
    PROVISIONING_NONE = 0,
    PROVISIONING_ANONYMOUS = 1,
    PROVISIONING_AUTHENTICATED = 2,
    PROVISIONING_ANON_AUTH = 3,
    PROVISIONING_LAST = 4,
};
/// <summary>
/// Configure user
/// </summary>
public struct DORBENOR_CONFIG
{
    /// <summary>
    /// There is no StructLayout CharSet here, so these strings use the default ANSI marshalling of
    /// one byte per character, unlike the Unicode IP and status structs below.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (int)ALLOCSIZE.SSID_SIZE)]
    public String SSID;
    /// <summary>
    /// These are plain ints, and nothing in the type ties them to AUTH_MODES or the ENCR enums, so
    /// the caller's cast decides their meaning.
    /// </summary>
    public int authentication;
    public int encryption;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (int)ALLOCSIZE.KEY_SIZE)]
    public String WEP_Key1;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (int)ALLOCSIZE.KEY_SIZE)]
    public String WEP_Key2;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (int)ALLOCSIZE.KEY_SIZE)]
    public String WEP_Key3;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (int)ALLOCSIZE.KEY_SIZE)]
    public String WEP_Key4;
    public int WEP_index;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (int)ALLOCSIZE.KEY_SIZE)]
    public String psk;
    /// <summary>
    /// EAPINFO is nested inline, so its whole layout counts toward this struct's native size.
    /// </summary>
    public EAPINFO eapinfo;
};
/// <summary>
/// IP Address Info
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
struct DORBENOR_IPADDRESS
{
    /// <summary>
    /// CharSet.Unicode makes every buffer here two bytes per character, so each 18-character field
    /// takes 36 bytes.
    /// </summary>
    public int dhcpenable;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (int)ALLOCSIZE.MAC_SIZE)]
    public String ipaddress;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (int)ALLOCSIZE.MAC_SIZE)]
    public String subnetmask;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (int)ALLOCSIZE.MAC_SIZE)]
    public String gateway;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (int)ALLOCSIZE.MAC_SIZE)]
    public String dns;
};
/// <summary>
/// Scan result
/// </summary>
public struct DORBENOR_SCAN_RESULTS
{
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (int)ALLOCSIZE.KEY_SIZE)]
    public String SSID;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (int)ALLOCSIZE.MAC_SIZE)]
    public String BSSID;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (int)ALLOCSIZE.FLAG_SIZE)]
    public String flags;
    /// <summary>
    /// These are numeric values, whereas the status struct below reports rssi and channel as text.
    /// </summary>
    public int frequency;
    public int channel;
    public int rssi;
};
/// <summary>
/// Driver system config
/// </summary>
struct DORBENOR_SETTINGS
{
    /// <summary>
    /// All fields are uint, so the SETTINGS_ enum values must be cast. The struct has no explicit
    /// layout attribute and relies on C#'s default sequential layout for structs.
    /// </summary>
    public uint eRoamingTrigger;
    public uint eBGScanTrigger;
    public uint eRoamingInterval;
    public uint eCCXEnable;
    public uint ePowerMode;
    public uint eControl80211d;
    public uint eControl80211h;
    public uint ePreventAutoSuspend;
    public uint eTxPower;
};
/// <summary>
/// Version info
/// </summary>
struct DORBENOR_VERSION_INFO
{
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (int)ALLOCSIZE.INFO_SIZE)]
    public String DriverVersion;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (int)ALLOCSIZE.INFO_SIZE)]
    public String FirmwareVersion;
};
/// <summary>
/// Wi-Fi status
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
struct DORBENOR_WIFI_STATUS
{
    /// <summary>
    /// As in the IP struct, these are Unicode buffers of two bytes per character. Rate and txpower
    /// are the only numeric fields.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (int)ALLOCSIZE.KEY_SIZE)]
    public String status;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (int)ALLOCSIZE.KEY_SIZE)]
    public String ssid;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (int)ALLOCSIZE.MAC_SIZE)]
    public String bssid;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (int)ALLOCSIZE.INFO_SIZE)]
    public String authentication;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (int)ALLOCSIZE.INFO_SIZE)]
    public String encryption;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (int)ALLOCSIZE.INFO_SIZE)]
    public String ipaddress;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (int)ALLOCSIZE.INFO_SIZE)]
    public String rssi;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (int)ALLOCSIZE.INFO_SIZE)]
    public String channel;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (int)ALLOCSIZE.INFO_SIZE)]
    public String band;
    public int rate;
    public int txpower;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (int)ALLOCSIZE.MAC_SIZE)]
    public String MACAddress;
};
internal enum SETTINGS_BGSCANTRIGGER
{
    /// <summary>
    /// Zero means no trigger, and each later step moves the named level by 5 dBm, so value n names
    /// 45+5n dBm; for example, 3 gives 60DBM.
    /// </summary>
    SETTINGS_BGSCANTRIGGER_NONE = 0,
    SETTINGS_BGSCANTRIGGER_50DBM = 1,
    SETTINGS_BGSCANTRIGGER_55DBM = 2,
    SETTINGS_BGSCANTRIGGER_60DBM = 3,
    SETTINGS_BGSCANTRIGGER_65DBM = 4,
    SETTINGS_BGSCANTRIGGER_70DBM = 5,
    SETTINGS_BGSCANTRIGGER_75DBM = 6,
    SETTINGS_BGSCANTRIGGER_80DBM = 7,
    SETTINGS_BGSCANTRIGGER_85DBM = 8,
    SETTINGS_BGSCANTRIGGER_90DBM = 9,
};
internal enum SETTINGS_CCXENABLE
{
    /// <summary>
    /// Zero is NONE, distinct from DISABLE at 1, so a zeroed settings struct holds NONE rather than
    /// an explicit off. The other on/off settings enums use the same 0/1/2 pattern.
    /// </summary>
    SETTINGS_CCXENABLE_NONE = 0,
    SETTINGS_CCXENABLE_DISABLE = 1,
    SETTINGS_CCXENABLE_ENABLE = 2,
};
internal enum SETTINGS_CONTROL80211D
{
    SETTINGS_CONTROL80211D_NONE = 0,
    SETTINGS_CONTROL80211D_DISABLE = 1,
    SETTINGS_CONTROL80211D_ENABLE = 2,
};
internal enum SETTINGS_CONTROL80211H
{
    SETTINGS_CONTROL80211H_NONE = 0,
    SETTINGS_CONTROL80211H_DISABLE = 1,
    SETTINGS_CONTROL80211H_ENABLE = 2,
};
internal enum SETTINGS_POWERMODE
{
    /// <summary>
    /// NONE stays at 0 here too, with NORMAL and MAXPOWER as the two real choices.
    /// </summary>
    SETTINGS_POWERMODE_NONE = 0,
    SETTINGS_POWERMODE_NORMAL = 1,
    SETTINGS_POWERMODE_MAXPOWER = 2,
};
internal enum SETTINGS_PREAUTOSUSPEND
{
    SETTINGS_PREAUTOSUSPEND_NONE = 0,
    SETTINGS_PREAUTOSUSPEND_DISABLE = 1,
    SETTINGS_PREAUTOSUSPEND_ENABLE = 2,
};
