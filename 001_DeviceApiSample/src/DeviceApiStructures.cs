using System;
using System.Runtime.InteropServices;

//sensor_apiの定義
//3D:加速度情報
public struct ACCELEROMETER {
    public UInt32 x;
    public UInt32 y;
    public UInt32 z;
}

//近接:照度情報
public struct LIGHT {
    public UInt32 lower;
    public UInt32 upper;
}


//3D:近接センサー
public struct PROXIMITY {
    public UInt32 lower;
    public UInt32 upper;
}


//センサ情報
public struct SENSOR_OPERATION_MODE_T
{
    public UInt32 mode;
    public UInt32[] pad;
    ACCELEROMETER accelerometer;
    LIGHT light;
    PROXIMITY proximity;
}

// ハードキーの設定項目
public struct KEYLIST
{
    //項目名
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
    public string keyname;
    // 値
    public UInt32 value;

    // ハードキー 設定・解除フラグ
    public UInt32 bEnable;
};

// ハードキー 設定・解除フラグ
public enum KEY_ENABLE
{
    /// <summary>
    /// KEY_FALSE is 0 and KEY_TRUE is 1, matching the bEnable flag in KEYLIST.
    /// </summary>
    KEY_FALSE, KEY_TRUE
};

/// <summary>
/// Numbering starts at 1: ACCELEROMETER is 1, LIGHT is 2 and PROXIMITY is 3.
/// </summary>
enum SENSOR_TYPE
{
    SENSOR_ACCELEROMETER = 0x01,
    SENSOR_LIGHT,
    SENSOR_PROXIMITY
}

/// <summary>
/// Unknown is 0. The listed CPUs follow as 1, 2 and 3, so inserting an entry shifts the later
/// codes.
/// </summary>
enum _CPU_TYPE_T
{
    CPU_TYPE_UNKNOWN = 0,
    CPU_TYPE_AM3703,
    CPU_TYPE_AM3715,
    CPU_TYPE_OMAP4470,
}


// BT PAIR構造体
internal struct BT_PAIR
{
	///デバイス名
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst=260)]
	public string szDeviceName;

	//[CAUTION!!]MAX_PATHはアンマネージドコードに合わせる!!

	///Bluetooth MACアドレス
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst=260)]
	public string szBTAddress;

	///ポート（16bit）
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst=260)]
	public string szPort;

	///ピンコード
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst=260)]
	public string szPinCode;

	///BlueToothアドレス（ライブラリで使用）
	public UInt64  BTAddress;
	///認証要求フラグ
	public int bAuth;
	///暗号化要求フラグ
	public int bEncrypt;
	///接続に使用するポートインデックス
	public int nPortIndex;
	///接続するデバイスのハンドル
	public UInt32 hDevice;
	///発見されたデバイスの数
	public int dwDeviceCount;
	///デバイス分類コード
	public int dwEnumCoD;
	///デバイス分類コード（生コード）
	public UInt32 uHexCoD;
};

/// <summary>
/// Values are implicit, so order defines the codes. COD_NONE is 0 and COD_HEADSETHANDSFREE is 15.
/// Adding an entry in the middle changes every code after it.
/// </summary>
enum ClassOfDevice{
	COD_NONE,				// なし（エラー）
	COD_DESKTOP,			// デスクトップ
	COD_LAPTOP,				// ラップトップ
	COD_PDA,				// PDA
	COD_CELLPHONE,			// 携帯電話
	COD_MISC,				// その他ハンドヘルド
	COD_PRINTER,			// プリンタ
	COD_HEADSET,			// ヘッドセット
	COD_HANDSFREE,			// ハンドフリー装置
	COD_SCANNER,			// 汎用スキャナ
	COD_KEYBOARD,			// キーボード
	COD_CAMERA,				// カメラ（ビデオ記録装置）
	COD_DISPLAY,			// ディスプレイ（ビデオ再生装置）
	COD_CARDREADER,			// カードリーダ
	COD_WEARABLECOMPUTER,	// 装着型コンピュータ 
	COD_HEADSETHANDSFREE,	// ヘッドセット＋ハンドフリー装置
};


// API:DeviceAPI
internal enum _HWKEYENABLETABLE_T
{
	/// <summary>
	/// Entries are implicit indexes, so their order must match the native key table. SC_WIN lands
	/// on 45, leaving 46 and 47 unused before SC_ESC.
	/// </summary>
	SC_T0,			// 0
	SC_T1,			// 1
	SC_T2,			// 2
	SC_T3,			// 3
	SC_T4,			// 4
	SC_T5,			// 5
	SC_T6,			// 6
	SC_T7,			// 7
	SC_T8,			// 8
	SC_T9,			// 9

	SC_PERIOD,		// .
	SC_SP,			// space(EXT+NL)

	SC_EXT_COMMA,		// EXT code
	SC_OEM_FUNCBLUE,	// FUNC
	SC_OEM_CTRLRED,		// CTRL
	SC_OEM_ALPHA,		// EXT+T024
	SC_EXT_A,			// A
	SC_EXT_B,			// B
	SC_EXT_C,			// C
	SC_EXT_D,			// D
	SC_EXT_E,			// E
	SC_EXT_F,			// F
	SC_EXT_G,			// G
	SC_EXT_H,			// H
	SC_EXT_I,			// I
	SC_EXT_J,			// J
	SC_EXT_K,			// K
	SC_EXT_L,			// L
	SC_EXT_M,			// M
	SC_EXT_N,			// N
	SC_EXT_O,			// O
	SC_EXT_P,			// P
	SC_EXT_Q,			// Q
	SC_EXT_R,			// R
	SC_EXT_S,			// S
	SC_EXT_T,			// T
	SC_EXT_U,			// U
	SC_EXT_V,			// V
	SC_EXT_W,			// W
	SC_EXT_X,			// X
	SC_EXT_Y,			// Y
	SC_EXT_Z,			// Z
	SC_EXT_SFT,			// SFT
	SC_EXT_CTRL,		// CTRL
	SC_EXT_ALT,			// ALT
	SC_WIN,				// EXT+4

	/// <summary>
	/// Pinned to 48. Entries from here run on to SC_SOFT2 at 69.
	/// </summary>
	SC_ESC = 48,		// ESC
	SC_BKSP,			// BACKSPACE
	SC_TAB,				// TAB
	SC_ENT,				// ENTER

	SC_TLEFT,			// <- (ex.' in scan report)
	SC_TRIGHT,			// -> (ex.( in scan report)
	SC_TUP,				// ^ (ex. & in scan report)
	SC_TDOWN,			// down (ex.% in scan report)

	SC_F1,				// VK_F1
	SC_F2,				// VK_F2
	SC_F3,				// VK_F3
	SC_F4,				// VK_F4
	SC_FRONTSCAN,		//FrontScanKey フロントスキャン
	SC_LEFTSCAN,		//LeftScanKey スキャン
	SC_RIGHTSCAN,		//RightScanKey スキャン
	SC_REARSCAN,		//RearScanKey リアスキャン

	SC_TTALK,			// phone
	SC_END,				// hang up

	SC_VOLUMEUP,		//=DeviceApi::VOLUME_UP,
	SC_VOLUMEDOWN,		//=DeviceApi::VOLUME_DOWN,
	SC_SOFT1,			//=DeviceApi::SOFT_KEY1,
	SC_SOFT2,			//=DeviceApi::SOFT_KEY2,

	/// <summary>
	/// Pinned to 79, leaving 70 to 78 unused. SC_POUND is 80 and SC_F5 is 81.
	/// </summary>
	SC_STAR = 79,		//* 
	SC_POUND,			//#
	SC_F5,
	SC_F6,
	SC_F7,
	SC_F8,
	SC_F9,
	SC_F10,
	SC_F11,
	SC_F12,
	SC_F13,
	SC_F14,
	SC_F15,
	SC_F16,
	SC_F17,
	SC_F18,
	SC_F19,
	SC_F20,
	SC_CAPITAL,			// CAPS

	SC_TBACK,			// back
	SC_THOME,			// start
	SC_TPOUND,			// abc
	SC_TSTAR,			// 12_
	SC_OFF,				// off

	SC_OEM_BLUE,
	SC_OEM_RED,
	SC_OEM_STAR,
	SC_OEM_POUND,
	SC_OEM_OK,
	SC_OEM_CAMERA,

	SC_APP1,
	SC_APP2,
	SC_APP3,
	SC_APP4,

	SC_OEM_SYMBOL,
	SC_OEM_BACKLIGHT,
	SC_OEM_SHIFT,
	SC_OEM_RETURN,

	/// <summary>
	/// SC_MAX follows the last real key, and SC_NOTUSED comes after it.
	/// </summary>
	SC_MAX,
	SC_NOTUSED
};

enum _AUDIO {
	/// <summary>
	/// Entries 1 to 6 are sub-indexes. Each one is combined with DEVICEAPI_AUDIO below.
	/// </summary>
	DEVICEAPI_AUDIOI_SPK_VOLUME		= 1,		// for i.MX51 SPK音量
	DEVICEAPI_AUDIOI_SPK_MIC_VOLUME	= 2,		// for i.MX51 SPK+MIC音量
	DEVICEAPI_AUDIOI_RCV_VOLUME		= 3,		// for i.MX51 REC音量
	DEVICEAPI_AUDIOI_RCV_MIC_VOLUME	= 4,		// for i.MX51 REC+MIC音量
	DEVICEAPI_AUDIOI_HS_VOLUME		= 5,		// for i.MX51 HEADSET音量
	DEVICEAPI_AUDIOI_HS_MIC_VOLUME	= 6,		// for i.MX51 HEADSET+MIC音量
	DEVICEAPI_AUDIOI_LAST			= 7,		// Max

	DEVICEAPI_AUDIO					= 0x140000,
	/// <summary>
	/// The base and the sub-index are OR'ed together. For example, 0x140000 | 1 gives 0x140001, and
	/// HS_MIC gives 0x140006.
	/// </summary>
	DEVICEAPI_AUDIO_SPK_VOLUME		= (DEVICEAPI_AUDIO | DEVICEAPI_AUDIOI_SPK_VOLUME),
	DEVICEAPI_AUDIO_SPK_MIC_VOLUME	= (DEVICEAPI_AUDIO | DEVICEAPI_AUDIOI_SPK_MIC_VOLUME),
	DEVICEAPI_AUDIO_RCV_VOLUME		= (DEVICEAPI_AUDIO | DEVICEAPI_AUDIOI_RCV_VOLUME),
	DEVICEAPI_AUDIO_RCV_MIC_VOLUME	= (DEVICEAPI_AUDIO | DEVICEAPI_AUDIOI_RCV_MIC_VOLUME),
	DEVICEAPI_AUDIO_HS_VOLUME		= (DEVICEAPI_AUDIO | DEVICEAPI_AUDIOI_HS_VOLUME),
	DEVICEAPI_AUDIO_HS_MIC_VOLUME	= (DEVICEAPI_AUDIO | DEVICEAPI_AUDIOI_HS_MIC_VOLUME),
};


// API:DeviceApi
internal enum _CAMFLASH_MODE_T
{
	/// <summary>
	/// OFF is 0, TORCH is 1 and FLASH is 2.
	/// </summary>
	CAMFLASH_MODE_OFF=0,
	CAMFLASH_MODE_TORCH,
	CAMFLASH_MODE_FLASH,
};

internal enum _KEYINPUTMODE_T {
	/// <summary>
	/// Codes run from 0 (NORMAL) to 6 (HANGUL) in the order listed.
	/// </summary>
	INPUTMODE_NORMAL=0,
	INPUTMODE_NUMERIC,
	INPUTMODE_UPPER,
	INPUTMODE_LOWER,
	INPUTMODE_FUNCBLUE,
	INPUTMODE_CTRLRED,
	INPUTMODE_HANGUL
};

internal enum _FLASHLED_TYPE_T
{
	/// <summary>
	/// NONE is 0. The listed LED parts follow as 1 and 2.
	/// </summary>
	FLASHLED_TYPE_NONE=0,
	FLASHLED_TYPE_AP2061,
	FLASHLED_TYPE_LM3559,
};
