#pragma warning disable 1591

/// <summary>
/// Field order is the unmanaged order: capacity, year, week, then two 16-character inline strings
/// whose sizes repeat BATTERY_SERIAL_SIZE and BATTERY_MANUFACTURER_SIZE as literals.
/// </summary>
struct BATTERY_INFO {
    public uint capacity;
    public ushort year;
    public ushort week;
    /// <summary>
    /// SizeConst counts the terminating null, so at most 15 characters of serial reach native code
    /// and a longer string is cut when marshaled.
    /// </summary>
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst=16)]
    public string serial;
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst=16)]
    public string manufacturer;
}

struct BATTERY_THRESHOLD {
    public ushort low;
    public ushort critical;
}

/// <summary>
/// Two 260-character inline buffers, 520 bytes in all with ANSI characters, so both the address and
/// the PIN travel as text rather than as numbers.
/// </summary>
struct BTPINCODEPARAM_T {
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst=260)]
    public string wcsBtAddress;
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst=260)]
    public string wcsPinCode;
}

/// <summary>
/// Holds the address twice, as the 8-byte number addr and as the text addrStr; the string sizes 14,
/// 256 and 7 repeat BT_ADDRESS_SIZE, BT_NAME_SIZE and BT_PORT_SIZE.
/// </summary>
struct BT_PAIRING_INFO {
    public ulong addr;
    public uint cod;
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst=14)]
    public string addrStr;
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst=256)]
    public string name;
    /// <summary>
    /// UnmanagedType.Bool marshals each bool as a 4-byte integer, nonzero meaning true, not as a
    /// single byte.
    /// </summary>
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Bool)]
    public bool auth;
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Bool)]
    public bool aencrypt;
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst=7)]
    public string port;
    public int portIndex;
    public int direction;
}

struct BUZZER_SOUND {
    public uint scale;
    public uint volume;
    public uint millisecond;
}

struct CSR_NVRam {
    private uint valid;
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    private byte[] btaddress;
    private byte btcountrycode;
}

/// <summary>
/// Each date and time part is a separate uint; there is no field finer than seconds.
/// </summary>
struct DATETIME {
    public uint dwYear;
    public uint dwMonth;
    public uint dwDay;
    public uint dwHour;
    public uint dwMinute;
    public uint dwSecond;
}

/// <summary>
/// Sixteen ushort fields, 32 bytes with no padding; because every field has the same type, a
/// reordering would still marshal without error but put values in the wrong fields.
/// </summary>
struct IMAGEINFO_T {
    public ushort Major;
    public ushort Minor;
    public ushort Distri;
    public ushort Year;
    public ushort Month;
    public ushort Day;
    public ushort Hour;
    public ushort Minute;
    public ushort Second;
    public ushort QfeYear;
    public ushort QfeMonth;
    public ushort AkuMajor;
    public ushort AkuMinor;
    public ushort AkuQfeLevel;
    public ushort ImageType;
    public ushort Locale;
}

/// <summary>
/// Three 20-character inline strings, 60 bytes in all, each holding at most 19 characters plus the
/// terminator.
/// </summary>
struct KEYBD_PROGRAMMABLE_KEY {
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst=20)]
    public string keyName;
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst=20)]
    public string userAssigned;
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst=20)]
    public string defaultAssigned;
}

/// <summary>
/// Four single-byte fields, so the struct occupies 4 bytes.
/// </summary>
public struct RADIO_DEVICE_VERSION {
    private byte WLAN;
    private byte BT;
    private byte WWAN;
    private byte reserved;
}

/// <summary>
/// Layout is Data1 at offset 0, Data2 at 4, Data3 at 6 and Data4 at 8, 16 bytes in all; Data4 is
/// one ulong, so its eight bytes come back as a number in the machine's byte order rather than as a
/// byte array.
/// </summary>
struct UUID {
    public uint Data1;
    public ushort Data2;
    public ushort Data3;
    public ulong Data4;
}

/// <summary>
/// Indices 1 to 5 name settings, LAST (6) is one past the last index, and each full code adds the
/// group base: 0x00080000 + 0x2 gives DEVICEAPI_BACKLIGHT_BRIGHTNESS (0x00080002).
/// </summary>
enum _BACKLIGHT {
    DEVICEAPI_BKLI_ENABLE = 0x00000001,
    DEVICEAPI_BKLI_BRIGHTNESS = 0x00000002,
    DEVICEAPI_BKLI_ALWAYS_ON = 0x00000003,
    DEVICEAPI_BKLI_BATTERY_TIMEOUT = 0x00000004,
    DEVICEAPI_BKLI_EXTERNAL_TIMEOUT = 0x00000005,
    DEVICEAPI_BKLI_LAST = 0x00000006,
    DEVICEAPI_BACKLIGHT = 0x00080000,
    DEVICEAPI_BACKLIGHT_ENABLE = 0x00080001,
    DEVICEAPI_BACKLIGHT_BRIGHTNESS = 0x00080002,
    DEVICEAPI_BACKLIGHT_ALWAYS_ON = 0x00080003,
    DEVICEAPI_BACKLIGHT_BATTERY_TIMEOUT = 0x00080004,
    DEVICEAPI_BACKLIGHT_EXTERNAL_TIMEOUT = 0x00080005,
}

/// <summary>
/// These sizes equal the SizeConst literals in BATTERY_INFO; the attributes do not read them, so
/// both must be edited together.
/// </summary>
enum _BATTERY {
    BATTERY_SERIAL_SIZE = 16,
    BATTERY_MANUFACTURER_SIZE = 16,
}

enum _BOOT_TYPE {
    BOOT_TYPE_GPIO_RESET = 0,
    BOOT_TYPE_HW_RESET = 1,
    BOOT_TYPE_LPMR_RESET = 2,
    BOOT_TYPE_WDOC_RESET = 3,
    BOOT_TYPE_UNKNOWN_RESET = 4,
    BOOT_TYPE_FACTORY_MODE = 5,
    BOOT_TYPE_BY_UPDATE = 6,
    BOOT_TYPE_BY_LAUNCH = 7,
}

/// <summary>
/// Same index-plus-base scheme as _BACKLIGHT with base 0x000C0000: indices run from 0x01 to 0x0B
/// and LAST is 0x0C.
/// </summary>
enum _BT {
    DEVICEAPI_BTI_INIT = 0x00000001,
    DEVICEAPI_BTI_TERMINATE = 0x00000002,
    DEVICEAPI_BTI_POWER_ON = 0x00000003,
    DEVICEAPI_BTI_PARING_COUNT = 0x00000004,
    DEVICEAPI_BTI_PARING_INFO = 0x00000005,
    DEVICEAPI_BTI_CREATE_SERIAL_PAIRING = 0x00000006,
    DEVICEAPI_BTI_CLEAR_SERIAL_PAIRING = 0x00000007,
    DEVICEAPI_BTI_CLEAR_ALL_PAIRINGS = 0x00000008,
    DEVICEAPI_BTI_PIN_CODE = 0x00000009,
    DEVICEAPI_BTI_MODULE_NAME = 0x0000000A,
    DEVICEAPI_BTI_MAC_ADDRESS = 0x0000000B,
    DEVICEAPI_BTI_LAST = 0x0000000C,
    DEVICEAPI_BT = 0x000C0000,
    DEVICEAPI_BT_INIT = 0x000C0001,
    DEVICEAPI_BT_TERMINATE = 0x000C0002,
    DEVICEAPI_BT_POWER_ON = 0x000C0003,
    DEVICEAPI_BT_PARING_COUNT = 0x000C0004,
    DEVICEAPI_BT_PARING_INFO = 0x000C0005,
    DEVICEAPI_BT_CREATE_SERIAL_PAIRING = 0x000C0006,
    DEVICEAPI_BT_CLEAR_SERIAL_PAIRING = 0x000C0007,
    DEVICEAPI_BT_CLEAR_ALL_PAIRINGS = 0x000C0008,
    DEVICEAPI_BT_PIN_CODE = 0x000C0009,
    DEVICEAPI_BT_MODULE_NAME = 0x000C000A,
    DEVICEAPI_BT_MAC_ADDRESS = 0x000C000B,
}

enum _BT_DIRECTION {
    BT_DIRECTION_INCOMING = 0,
    BT_DIRECTION_OUTGOING = 1,
}

/// <summary>
/// Counts include the terminating null, so BT_ADDRESS_SIZE 14 leaves room for 13 characters in
/// BT_PAIRING_INFO.addrStr.
/// </summary>
enum _BT_SIZE {
    BT_ADDRESS_SIZE = 14,
    BT_NAME_SIZE = 256,
    BT_PORT_SIZE = 7,
}

/// <summary>
/// Base 0x000E0000 with indices 1 to 3 and LAST (4) one past the end, e.g. 0x000E0000 + 0x3 gives
/// DEVICEAPI_BUZZER_PLAY.
/// </summary>
enum _BUZZER {
    DEVICEAPI_BUZZERI_SYSTEM_VOLUME = 0x00000001,
    DEVICEAPI_BUZZERI_DECODE_VOLUME = 0x00000002,
    DEVICEAPI_BUZZERI_PLAY = 0x00000003,
    DEVICEAPI_BUZZERI_LAST = 0x00000004,
    DEVICEAPI_BUZZER = 0x000E0000,
    DEVICEAPI_BUZZER_SYSTEM_VOLUME = 0x000E0001,
    DEVICEAPI_BUZZER_DECODE_VOLUME = 0x000E0002,
    DEVICEAPI_BUZZER_PLAY = 0x000E0003,
}

/// <summary>
/// One constant per note from C7 down to C4; the values grow as the note falls, from 0x7B for C7 to
/// 0x3E1 for C4.
/// </summary>
enum _BUZZER_SCALE {
    BUZZER_SCALE_C7 = 0x7B,
    BUZZER_SCALE_B6 = 0x82,
    BUZZER_SCALE_A6 = 0x92,
    BUZZER_SCALE_G6 = 0xA5,
    BUZZER_SCALE_F6 = 0xB9,
    BUZZER_SCALE_E6 = 0xC4,
    BUZZER_SCALE_D6 = 0xDD,
    BUZZER_SCALE_C6 = 0xF7,
    BUZZER_SCALE_B5 = 0x106,
    BUZZER_SCALE_A5 = 0x126,
    BUZZER_SCALE_G5 = 0x14B,
    BUZZER_SCALE_F5 = 0x174,
    BUZZER_SCALE_E5 = 0x18A,
    BUZZER_SCALE_D5 = 0x1BA,
    BUZZER_SCALE_C5 = 0x1F0,
    BUZZER_SCALE_B4 = 0x20E,
    BUZZER_SCALE_A4 = 0x24E,
    BUZZER_SCALE_G4 = 0x297,
    BUZZER_SCALE_F4 = 0x2E7,
    BUZZER_SCALE_E4 = 0x314,
    BUZZER_SCALE_D4 = 0x374,
    BUZZER_SCALE_C4 = 0x3E1,
}

enum _BUZZER_VOLUME {
    BUZZER_VOLUME_MUTE = 0,
    BUZZER_VOLUME_SOFT = 1,
    BUZZER_VOLUME_LOUD = 2,
}

/// <summary>
/// NONE is 0 in each hardware-type enum in this file, so a zeroed value reads as the NONE member.
/// </summary>
enum _CAMERA_TYPE_T {
    CAMERA_TYPE_NONE = 0,
    CAMERA_TYPE_OV3640 = 0x01,
    CAMERA_TYPE_MT9T111 = 0x02,
    CAMERA_TYPE_S5K4ECGX = 0x03,
}

/// <summary>
/// Each value is one bit in the upper word (bits 16 to 19), so several triggers ORed together stay
/// separable, e.g. SCAN | SIDE_LEFT = 0x00050000.
/// </summary>
enum _DCD_TRIG {
    DCD_TRIG_SCAN = 0x00010000,
    DCD_TRIG_PISTOL = 0x00020000,
    DCD_TRIG_SIDE_LEFT = 0x00040000,
    DCD_TRIG_SIDE_RIGHT = 0x00080000,
}

enum _DISPLAY_ORIENTATION {
    DISPLAY_ORIENTATION_0 = 0x00000000,
    DISPLAY_ORIENTATION_90 = 0x00000001,
    DISPLAY_ORIENTATION_180 = 0x00000002,
    /// <summary>
    /// 270 degrees is 4, not 3: the nonzero values are single bits, and 0 means no rotation.
    /// </summary>
    DISPLAY_ORIENTATION_270 = 0x00000004,
}

enum _DISPPLAYTYPE_T {
    DISPLAY_TYPE_NONE = 0x00,
    DISPLAY_TYPE_TRULY_PM60 = 0x01,
    DISPLAY_TYPE_TRULY_OCTANT = 0x02,
    DISPLAY_TYPE_TRULY_PM450_QVGA = 0x03,
    DISPLAY_TYPE_TRULY_PM450_VGA = 0x04,
    DISPLAY_TYPE_TOPOLY_D6100 = 0x05,
    DISPLAY_TYPE_TRULY_D6100 = 0x06,
    DISPLAY_TYPE_TRULY_D6100_28_HX8347_I = 0x07,
    DISPLAY_TYPE_TOPOLY_D6500 = 0x08,
    DISPLAY_TYPE_LG_D6500 = 0x09,
    DISPLAY_TYPE_TRULY_D6500 = 0x0A,
    DISPLAY_TYPE_FINETECH_D6500 = 0x0B,
    DISPLAY_TYPE_ITUS_D6100 = 0x0C,
    DISPLAY_TYPE_PDS_D6100 = 0x0D,
    DISPLAY_TYPE_CASIO_27H2N25XTC = 0x0E,
    DISPLAY_TYPE_TRULY_PM255 = 0x0F,
    DISPLAY_TYPE_TRULY_D6510_VGA = 0x10,
    DISPLAY_TYPE_TRULY_D6510_QVGA = 0x11,
    DISPLAY_TYPE_ITS_PM200_OTM3225C_ILI9341V = 0x12,
    DISPLAY_TYPE_ITS_PM200_OTM3225C_ILI9325C = 0x13,
}

/// <summary>
/// Key codes are the key's index in _HWKEYENABLETABLE_T, e.g. ESC is SC_ESC (48). NOKEY marks
/// the end of a key list and names no key.
/// </summary>
enum _KEYCODE_T {
    KEY0 = 0,
    KEY1 = 1,
    KEY2 = 2,
    KEY3 = 3,
    KEY4 = 4,
    KEY5 = 5,
    KEY6 = 6,
    KEY7 = 7,
    KEY8 = 8,
    KEY9 = 9,
    KEYPERIOD = 10,
    KEYSPACE = 11,
    /// <summary>
    /// Value 12 has no key name here.
    /// </summary>
    KEYBLUE = 13,
    KEYRED = 14,
    KEYALPHA = 15,
    /// <summary>
    /// Values 16 to 47 have no name; the navigation and function keys start at 48.
    /// </summary>
    KEYESC = 48,
    KEYBKSP = 49,
    KEYTAB = 50,
    KEYENT = 51,
    KEYLEFT = 52,
    KEYRIGHT = 53,
    KEYUP = 54,
    KEYDOWN = 55,
    KEYF1 = 56,
    KEYF2 = 57,
    KEYF3 = 58,
    KEYF4 = 59,
    FRONTSCAN = 60,
    LEFTSCAN = 61,
    RIGHTSCAN = 62,
    NOKEY = 0xFF,
}

enum _NAND_TYPE_T {
    NAND_TYPE_NONE = 0x00,
    NAND_TYPE_K9F1G08 = 0x01,
    NAND_TYPE_K9F2G08 = 0x02,
    NAND_TYPE_NAND01GR3B2B = 0x03,
    NAND_TYPE_NAND02GR3B2C = 0x04,
    NAND_TYPE_NAND01GR4B2B = 0x05,
    NAND_TYPE_NAND02GR4B2C = 0x06,
    NAND_TYPE_NAND04GW3B2D = 0x07,
    NAND_TYPE_TC58NYG0S3EBAI4 = 0x08,
    NAND_TYPE_MT29F4G16 = 0x09,
    NAND_TYPE_MT29F8G16 = 0x0A,
    NAND_TYPE_MT29F1G16 = 0x0B,
    NAND_TYPE_MT29F2G16 = 0x0C,
    NAND_TYPE_TOSHIBA2GX16 = 0x0D,
    NAND_TYPE_TC58NYG1S3EBAI5 = 0x0E,
    NAND_TYPE_TC58NYG2S3EBAI5 = 0x0F,
    NAND_TYPE_TC58NVG2S3EBAI5 = 0x10,
}

enum _RADIO_BLUETOOTH_T {
    RADIO_BLUETOOTH_NONE = 0x00,
    RADIO_BLUETOOTH_CSR_BlueCore4ROM = 0x01,
    RADIO_BLUETOOTH_TI = 0x02,
}

enum _RADIO_GPS_T {
    RADIO_GPS_NONE = 0x00,
    RADIO_GPS_HC25 = 0x01,
    RADIO_GPS_PH8 = 0x02,
    RADIO_GPS_UBLOX7 = 0x03,
    RADIO_GPS_OEM615 = 0x04,
}

enum _RADIO_GSM_T {
    RADIO_GSM_NONE = 0x00,
    RADIO_GSM_HC25 = 0x01,
    RADIO_GSM_PH8 = 0x02,
}

enum _RADIO_WIFI_T {
    RADIO_WIFI_NONE = 0x00,
    RADIO_WIFI_USI_SD8686_SDIO = 0x01,
    RADIO_WIFI_SUMMIT = 0x02,
    RADIO_WIFI_JORJIN = 0x03,
}

enum _RFID_TYPE_T {
    RFID_TYPE_NONE = 0x00,
    RFID_TYPE_ARCONTIA_ARC1300 = 0x01,
    RFID_TYPE_NFC_PM663 = 0x02,
}

enum _TOUCH_TYPE_T {
    TOUCH_TYPE_NONE = 0x00,
    TOUCH_TYPE_INSTALLED = 0x01,
}

/// <summary>
/// Sensor numbers passed to the aSensor calls, the same numbers SensorEnable uses (1 to 8).
/// </summary>
enum eSensor {
    /// <summary>
    /// Numbering starts at 1, so 0 names no sensor.
    /// </summary>
    SENSOR_ACCELEROMETER = 1,
    SENSOR_LIGHT = 2,
    SENSOR_PROXIMITY = 3,
    SENSOR_GYROSCOPE = 4,
    SENSOR_TEMPERATURE = 5,
    SENSOR_CPU_TEMPERATURE = 6,
    SENSOR_PRESSURE = 7,
    SENSOR_COMPASS = 8,
}
