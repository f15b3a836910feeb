// Stand-in for the device vendor's DeviceApi library (class CDeviceApi): a simulated handheld with
// the calls DeviceApiSample makes, in the forms its panels use. Settings are held for the process
// (every CDeviceApi shares them), sensor readings move with time, and after aGyroscopeSetIntTarget
// the gyroscope interrupt (message 32121) is posted to the given window every half second.
// Like the device, a call fails (returns false) on a null buffer or an argument out of range.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Microsoft.WindowsCE.Forms;

namespace DeviceApi
{
	public class CDeviceApi
	{
		#region What the device reports about itself
		const string ModelNumber = "DEV-6000";
		const string LicenseKey = "7KQ2-M9XH-4T8W-PC3R";
		const string ScannerSN = "S2K0417003512";
		const int ScannerFocus = 1;
		const string BtMacAddress = "02:1A:2B:00:60:01";
		const string WiFiModuleName = "WLAN SDIO 802.11b/g/n";
		const string KeymapName = "NUMERIC-30KEY";
		const int KeymapID = 0x0201;
		// Type codes as the sample's enums number them.
		const int CameraType = 2, DisplayType = 0x10, GpsType = 3, NandType = 0x10, RfidType = 2, TouchType = 1;
		const int BluetoothType = 2, WlanType = 2, WwanType = 2;
		const int CpldVersion = 3, CpldMinorVersion = 2;
		// IMAGEINFO_T: Major, Minor, Distri, Year, Month, Day, Hour, Minute, Second, QfeYear, QfeMonth,
		// AkuMajor, AkuMinor, AkuQfeLevel, ImageType, Locale.
		static readonly ushort[] OsInfo = { 7, 0, 0, 2015, 3, 12, 10, 24, 0, 2015, 2, 5, 2, 29, 1, 0x0409 };
		static readonly ushort[] IplInfo = { 1, 12, 'R' | ('C' << 8), 2014, 11, 4, 16, 5, 0, 0, 0, 0, 0, 0, 2, 0x0409 };
		static readonly ushort[] SbootInfo = { 2, 3, 0, 2014, 10, 21, 9, 40, 0, 0, 0, 0, 0, 0, 3, 0x0409 };
		static readonly ushort[] XldrInfo = { 1, 8, 0, 2014, 9, 30, 11, 15, 0, 0, 0, 0, 0, 0, 4, 0x0409 };
		static readonly DateTime ManufactureDate = new DateTime(2015, 4, 17, 14, 32, 5);
		#endregion

		#region Settings held for the process
		static int systemVolume = 2, decodeVolume = 1;		// _BUZZER_VOLUME 0..2
		static int[] lastSound;								// scale index, volume, milliseconds
		static int backlightOnBattery = 6, backlightOnExternal = 10;	// 0..10
		static int displayBrightness = 70, keybdBrightness = 50;		// 0..100
		static int batterySuspendTime = 180, externalSuspendTime = 600;	// seconds, 0 = always on
		static int gpsPoweredTime = 30;						// seconds kept powered in suspend, 0 = off
		static int inputMode = 1;							// _KEYINPUTMODE_T 0..6
		const int KeyCount = 117;							// key table SC_T0 .. SC_OEM_RETURN
		static readonly bool[] keyEnabled = NewKeyTable();
		static int keyInputState;							// modifier-key bits within 0x3FFF
		static readonly int[] led = { 3, 3, 3 };			// red, green, blue: 1 on, 3 off
		static int displayRotation = 1, displayOff;
		static int phonePower;
		static bool btPower;
		static readonly Dictionary<string, int> paired = new Dictionary<string, int>();	// address -> class code
		static readonly Dictionary<string, string> pinCodes = new Dictionary<string, string>();
		static string a2dpAddress;
		#endregion

		static bool[] NewKeyTable()
		{
			bool[] keys = new bool[KeyCount];
			for (int i = 0; i < KeyCount; i++)
				keys[i] = true;
			return keys;
		}

		#region Buffers
		static bool WriteInt(IntPtr p, int value)
		{
			if (p == IntPtr.Zero)
				return false;
			Marshal.WriteInt32(p, value);
			return true;
		}

		// Single-byte text, zero-padded to size bytes.
		static bool WriteAnsi(IntPtr p, int size, string text)
		{
			if (p == IntPtr.Zero || size <= text.Length)
				return false;
			byte[] bytes = new byte[size];
			Encoding.ASCII.GetBytes(text, 0, text.Length, bytes, 0);
			Marshal.Copy(bytes, 0, p, size);
			return true;
		}

		// UTF-16 text with its terminator; returns the bytes written, 0 for a null buffer.
		static int WriteUni(IntPtr p, string text)
		{
			if (p == IntPtr.Zero)
				return 0;
			char[] chars = (text + "\0").ToCharArray();
			Marshal.Copy(chars, 0, p, chars.Length);
			return chars.Length * 2;
		}

		static bool WriteImageInfo(IntPtr p, ushort[] info)
		{
			if (p == IntPtr.Zero)
				return false;
			for (int i = 0; i < info.Length; i++)
				Marshal.WriteInt16(p, i * 2, (short)info[i]);
			return true;
		}

		// DATETIME: dwYear, dwMonth, dwDay, dwHour, dwMinute, dwSecond.
		static bool WriteDateTime(IntPtr p, DateTime d)
		{
			if (p == IntPtr.Zero)
				return false;
			Marshal.Copy(new[] { d.Year, d.Month, d.Day, d.Hour, d.Minute, d.Second }, 0, p, 6);
			return true;
		}

		static bool Store(ref int setting, uint value, uint max)
		{
			if (value > max)
				return false;
			setting = (int)value;
			return true;
		}
		#endregion

		#region Device information
		public bool aDeviceGetModelNumber(IntPtr pData, int size) { return WriteAnsi(pData, size, ModelNumber); }
		public bool aDeviceGetLicenseKey(IntPtr pData, int size) { return WriteAnsi(pData, size, LicenseKey); }
		public bool aDeviceGetScannerSN(IntPtr pData, int size) { return WriteAnsi(pData, size, ScannerSN); }
		public bool aDeviceGetScannerFocus(IntPtr pData) { return WriteInt(pData, ScannerFocus); }
		public bool aDeviceGetCameraType(IntPtr pType) { return WriteInt(pType, CameraType); }
		public bool aDeviceGetDisplayType(IntPtr pType) { return WriteInt(pType, DisplayType); }
		public bool aDeviceGetGpsType(IntPtr pType) { return WriteInt(pType, GpsType); }
		public bool aDeviceGetNandType(IntPtr pType) { return WriteInt(pType, NandType); }
		public bool aDeviceGetRfidType(IntPtr pType) { return WriteInt(pType, RfidType); }
		public bool aDeviceGetTouchType(IntPtr pType) { return WriteInt(pType, TouchType); }
		public bool aDeviceGetBluetoothType(IntPtr pType) { return WriteInt(pType, BluetoothType); }
		public bool aDeviceGetWlanType(IntPtr pType) { return WriteInt(pType, WlanType); }
		public bool aDeviceGetWwanType(IntPtr pType) { return WriteInt(pType, WwanType); }
		public bool aDeviceGetCpldVersion(IntPtr pVersion) { return WriteInt(pVersion, CpldVersion); }
		public bool aDeviceGetCpldMinorVersion(IntPtr pVersion) { return WriteInt(pVersion, CpldMinorVersion); }
		public bool aDeviceGetOsInfo(IntPtr pInfo) { return WriteImageInfo(pInfo, OsInfo); }
		public bool aDeviceGetIplInfo(IntPtr pInfo) { return WriteImageInfo(pInfo, IplInfo); }
		public bool aDeviceGetSbootInfo(IntPtr pInfo) { return WriteImageInfo(pInfo, SbootInfo); }
		public bool aDeviceGetXldrInfo(IntPtr pInfo) { return WriteImageInfo(pInfo, XldrInfo); }
		public bool aDeviceGetManufactureDate(IntPtr pDateTime) { return WriteDateTime(pDateTime, ManufactureDate); }
		public bool aDeviceGetOsDateTime(IntPtr pDateTime) { return WriteDateTime(pDateTime, DateTime.Now); }

		public bool aWiFiGetModuleName(IntPtr pName, IntPtr pSize)
		{
			int bytes = WriteUni(pName, WiFiModuleName);
			return bytes > 0 && WriteInt(pSize, bytes);
		}

		public bool aKeybdGetKeymapID(IntPtr pKeyID, IntPtr pKeymapID)
		{
			return WriteUni(pKeyID, KeymapName) > 0 && WriteInt(pKeymapID, KeymapID);
		}
		#endregion

		#region Power, backlight, buzzer
		public bool aDeviceSetBatterySuspendTime(uint seconds) { return Store(ref batterySuspendTime, seconds, 3600); }
		public bool aDeviceGetBatterySuspendTime(IntPtr pSeconds) { return WriteInt(pSeconds, batterySuspendTime); }
		public bool aDeviceSetExternalSuspendTime(uint seconds) { return Store(ref externalSuspendTime, seconds, 3600); }
		public bool aDeviceGetExternalSuspendTime(IntPtr pSeconds) { return WriteInt(pSeconds, externalSuspendTime); }
		public bool aBacklightSetValueOnBattery(uint level) { return Store(ref backlightOnBattery, level, 10); }
		public bool aBacklightGetValueOnBattery(IntPtr pLevel) { return WriteInt(pLevel, backlightOnBattery); }
		public bool aBacklightSetValueOnExternal(uint level) { return Store(ref backlightOnExternal, level, 10); }
		public bool aBacklightGetValueOnExternal(IntPtr pLevel) { return WriteInt(pLevel, backlightOnExternal); }
		public bool aDisplaySetBkltBrightness(uint level) { return Store(ref displayBrightness, level, 100); }
		public bool aDisplayGetBkltBrightness(IntPtr pLevel) { return WriteInt(pLevel, displayBrightness); }
		public bool aKeybdSetBacklightBrightness(uint level) { return Store(ref keybdBrightness, level, 100); }
		public bool aKeybdGetBacklightBrightness(IntPtr pLevel) { return WriteInt(pLevel, keybdBrightness); }
		public bool aGpsSetPoweredTimeInSuspend(uint seconds) { return Store(ref gpsPoweredTime, seconds, int.MaxValue); }
		public bool aGpsGetPoweredTimeInSuspend(IntPtr pSeconds) { return WriteInt(pSeconds, gpsPoweredTime); }
		public bool aPhoneSetPowerOn(uint on) { return Store(ref phonePower, on, 1); }
		public bool aPhoneGetPowerStatus(IntPtr pOn) { return WriteInt(pOn, phonePower); }
		public bool aBuzzerSetSystemVolume(uint volume) { return Store(ref systemVolume, volume, 2); }
		public bool aBuzzerGetSystemVolume(IntPtr pVolume) { return WriteInt(pVolume, systemVolume); }
		public bool aBuzzerSetDecodeVolume(uint volume) { return Store(ref decodeVolume, volume, 2); }
		public bool aBuzzerGetDecodeVolume(IntPtr pVolume) { return WriteInt(pVolume, decodeVolume); }

		// BUZZER_SOUND: scale (0 for none, then C4 .. C7 as 1 .. 22), volume 0..2, milliseconds.
		public bool aBuzzerPlay(IntPtr pSound)
		{
			if (pSound == IntPtr.Zero)
				return false;
			int[] sound = new int[3];
			Marshal.Copy(pSound, sound, 0, 3);
			if ((uint)sound[0] > 22 || (uint)sound[1] > 2 || sound[2] <= 0)
				return false;
			lastSound = sound;
			return true;
		}

		// Each LED has a two-bit field, red in bits 0-1, green 2-3, blue 4-5: 01 on, 11 off, 00 unchanged.
		public bool aLedSet(uint select)
		{
			if (select == 0 || select > 0x3F)
				return false;
			for (int i = 0; i < 3; i++)
				if (((select >> (2 * i)) & 3) == 2)
					return false;
			for (int i = 0; i < 3; i++)
				if (((select >> (2 * i)) & 3) != 0)
					led[i] = (int)((select >> (2 * i)) & 3);
			return true;
		}
		#endregion

		#region Keyboard
		public bool aKeybdSetInputMode(uint mode) { return Store(ref inputMode, mode, 6); }
		public bool aKeybdGetInputMode(IntPtr pMode) { return WriteInt(pMode, inputMode); }
		public bool aKeybdSetKeyInputState(uint state) { return Store(ref keyInputState, state, 0x3FFF); }
		public bool aKeybdGetKeyInputState(IntPtr pState) { return WriteInt(pState, keyInputState); }

		public bool aKeybdGetKeyEnable(uint key, IntPtr pEnable)
		{
			return key < KeyCount && WriteInt(pEnable, keyEnabled[key] ? 1 : 0);
		}

		public bool aKeybdSetKeyEnable(uint key, uint enable)
		{
			if (key >= KeyCount || enable > 1)
				return false;
			keyEnabled[key] = enable == 1;
			return true;
		}

		public bool aKeybdSetKeyEnableAll(uint enable)
		{
			if (enable > 1)
				return false;
			for (int i = 0; i < KeyCount; i++)
				keyEnabled[i] = enable == 1;
			return true;
		}
		#endregion

		#region Sensors
		// Sensors 1 to 8: accelerometer, light, proximity, gyroscope, temperature, CPU temperature,
		// pressure, compass; all fitted. Only the accelerometer is on at start.
		static readonly int[] valueCount = { 0, 3, 3, 1, 3, 1, 1, 2, 5 };
		static readonly bool[] sensorEnabled = { false, true, false, false, false, false, false, false, false };
		static readonly int[][] lastReading = new int[9][];
		// Offset on the first value until the sensor is calibrated.
		static readonly int[] bias = { 0, 25, 0, 0, -4, 0, 0, 0, 12 };
		static readonly Stopwatch clock = Stopwatch.StartNew();
		static readonly Random random = new Random();

		static bool IsSensor(uint id) { return id >= 1 && id <= 8; }

		public bool aSensorSupported(uint id, IntPtr pSupported) { return IsSensor(id) && WriteInt(pSupported, 1); }
		public bool aSensorGetEnable(uint id, IntPtr pEnable) { return IsSensor(id) && WriteInt(pEnable, sensorEnabled[id] ? 1 : 0); }

		public bool aSensorSetEnable(uint id, uint enable)
		{
			if (!IsSensor(id) || enable > 1)
				return false;
			sensorEnabled[id] = enable == 1;
			return true;
		}

		// A sensor that is off keeps its last reading.
		public bool aSensorGetCurrentValue(uint id, IntPtr pValues, uint count)
		{
			if (!IsSensor(id) || pValues == IntPtr.Zero || count < 1 || count > valueCount[id])
				return false;
			if (sensorEnabled[id] || lastReading[id] == null)
				lastReading[id] = Measure(id);
			Marshal.Copy(lastReading[id], 0, pValues, (int)count);
			return true;
		}

		static int[] Measure(uint id)
		{
			double t = clock.Elapsed.TotalSeconds;
			int n = random.Next(-2, 3);
			int[] v;
			switch (id)
			{
				case 1:	// X, Y, Z in mg
					v = new[] { (int)(180 * Math.Sin(t / 3)) + n, (int)(120 * Math.Cos(t / 4)) - n, 980 + n };
					break;
				case 2:	// Ch0, Ch1, lux
					int lux = (int)(300 + 120 * Math.Sin(t / 10)) + n;
					v = new[] { lux * 2 + 40, lux / 2 + 15, lux };
					break;
				case 3:
					v = new[] { (int)(127 + 120 * Math.Sin(t / 5)) };
					break;
				case 4:	// X, Y, Z in degrees per second
					v = new[] { (int)(40 * Math.Sin(t / 2)) + n, (int)(25 * Math.Cos(t / 1.5)) - n, (int)(10 * Math.Sin(t)) };
					break;
				case 5:	// tenths of a degree
					v = new[] { 253 + (int)(8 * Math.Sin(t / 60)) + n };
					break;
				case 6:
					v = new[] { 455 + (int)(40 * Math.Sin(t / 20)) + n };
					break;
				case 7:	// hundredths of a hPa and of a metre; 1 Pa is about 8 cm of height
					int pressure = 101325 + (int)(60 * Math.Sin(t / 30)) + n;
					v = new[] { pressure, 1200 + (101325 - pressure) * 8 };
					break;
				default:	// azimuth, pitch, roll, field in uT, heading: one turn a minute
					int azimuth = (int)(t * 6) % 360;
					v = new[] { azimuth, (int)(5 * Math.Sin(t / 7)), (int)(3 * Math.Cos(t / 9)), 48 + n, azimuth };
					break;
			}
			v[0] += bias[id];
			return v;
		}

		// Calibration needs the sensor on.
		static bool Calibrate(uint id)
		{
			if (!sensorEnabled[id])
				return false;
			bias[id] = 0;
			return true;
		}

		public bool aAccelerometerRunCalibration() { return Calibrate(1); }
		public bool aGyroscopeRunCalibration() { return Calibrate(4); }
		public bool aCompassRunCalibration() { return Calibrate(8); }
		public bool aAccelerometerSetDisplayRotation(uint enable) { return Store(ref displayRotation, enable, 1); }
		public bool aAccelerometerGetDisplayRotation(IntPtr pEnable) { return WriteInt(pEnable, displayRotation); }
		public bool aAccelerometerSetDisplayOff(uint enable) { return Store(ref displayOff, enable, 1); }
		public bool aAccelerometerGetDisplayOff(IntPtr pEnable) { return WriteInt(pEnable, displayOff); }

		const int WM_GYROSCOPE_INT = 32121;
		static IntPtr gyroTarget;
		static Timer gyroTimer;

		// IntPtr.Zero stops the interrupt messages.
		public bool aGyroscopeSetIntTarget(IntPtr hWnd)
		{
			gyroTarget = hWnd;
			if (gyroTimer == null)
				gyroTimer = new Timer(GyroscopeInterrupt, null, 500, 500);
			return true;
		}

		static void GyroscopeInterrupt(object state)
		{
			IntPtr target = gyroTarget;
			if (target == IntPtr.Zero || !sensorEnabled[4])
				return;
			Message m = Message.Create(target, WM_GYROSCOPE_INT, IntPtr.Zero, IntPtr.Zero);
			MessageWindow.PostMessage(ref m);
		}
		#endregion

		#region Bluetooth
		// BT_PAIR as marshalled (ANSI strings of 260 bytes, 8-byte aligned): 1080 bytes a record.
		const int PairSize = 1080, NameAt = 0, AddressAt = 260, PinCodeAt = 780, BtAddressAt = 1040,
			AuthAt = 1048, DeviceAt = 1060, CountAt = 1064, EnumCoDAt = 1068, HexCoDAt = 1072;

		class BtDevice
		{
			public string Address, Name;
			public int CoD;
			public uint HexCoD;
			public BtDevice(string address, string name, int cod, uint hexCoD) { Address = address; Name = name; CoD = cod; HexCoD = hexCoD; }
		}

		// Devices in range; CoD numbers as ClassOfDevice (headset, printer, cellphone, keyboard).
		static readonly BtDevice[] inRange = {
			new BtDevice("021A2B3C4D61", "Headset-61", 7, 0x240404),
			new BtDevice("021A2B3C4D62", "Printer-62", 6, 0x040680),
			new BtDevice("021A2B3C4D63", "Phone-63", 4, 0x5A020C),
			new BtDevice("021A2B3C4D64", "Keyboard-64", 10, 0x002540),
		};

		static BtDevice Find(string address)
		{
			foreach (BtDevice d in inRange)
				if (d.Address == address)
					return d;
			return null;
		}

		// The address of a BT_PAIR record, if the radio is on and the device is in range.
		static string RecordAddress(IntPtr pPair)
		{
			if (!btPower || pPair == IntPtr.Zero)
				return null;
			string address = Marshal.PtrToStringAnsi(pPair + AddressAt).ToUpperInvariant();
			return Find(address) == null ? null : address;
		}

		public bool aBtEnable(uint on)
		{
			if (on > 1)
				return false;
			btPower = on == 1;
			if (!btPower)
				a2dpAddress = null;
			return true;
		}

		public bool aBtStatus(IntPtr pOn) { return WriteInt(pOn, btPower ? 1 : 0); }

		// The size goes in as the buffer's capacity in bytes and comes back as the bytes needed.
		public bool aBtGetMacAddress(IntPtr pAddress, IntPtr pInOutSize)
		{
			if (pInOutSize == IntPtr.Zero)
				return false;
			int need = (BtMacAddress.Length + 1) * 2;
			bool fits = Marshal.ReadInt32(pInOutSize) >= need && WriteUni(pAddress, BtMacAddress) > 0;
			Marshal.WriteInt32(pInOutSize, need);
			return fits;
		}

		public bool aBtInquiryDeviceCount(IntPtr pCount) { return btPower && WriteInt(pCount, inRange.Length); }

		// The count goes in as the records the list holds and comes back as the records filled.
		public bool aBtInquiryAllDevices(IntPtr pList, IntPtr pInOutCount)
		{
			if (!btPower || pList == IntPtr.Zero || pInOutCount == IntPtr.Zero)
				return false;
			int count = Math.Max(0, Math.Min(Marshal.ReadInt32(pInOutCount), inRange.Length));
			for (int i = 0; i < count; i++)
			{
				BtDevice d = inRange[i];
				IntPtr rec = pList + i * PairSize;
				int cod;
				bool isPaired = paired.TryGetValue(d.Address, out cod);
				string pin;
				pinCodes.TryGetValue(d.Address, out pin);
				Marshal.Copy(new byte[PairSize], 0, rec, PairSize);
				WriteAnsi(rec + NameAt, 260, d.Name);
				WriteAnsi(rec + AddressAt, 260, d.Address);
				WriteAnsi(rec + PinCodeAt, 260, pin ?? "");
				Marshal.WriteInt64(rec, BtAddressAt, long.Parse(d.Address, NumberStyles.HexNumber));
				Marshal.WriteInt32(rec, AuthAt, isPaired ? 1 : 0);
				Marshal.WriteInt32(rec, DeviceAt, isPaired ? i + 1 : 0);
				Marshal.WriteInt32(rec, CountAt, inRange.Length);
				Marshal.WriteInt32(rec, EnumCoDAt, isPaired && cod != 0 ? cod : d.CoD);
				Marshal.WriteInt32(rec, HexCoDAt, (int)d.HexCoD);
			}
			Marshal.WriteInt32(pInOutCount, count);
			return true;
		}

		// Pairs with the device, keeping the class code the record gives.
		public bool aBtConnectDeviceByAddress(IntPtr pPair)
		{
			string address = RecordAddress(pPair);
			if (address == null)
				return false;
			paired[address] = Marshal.ReadInt32(pPair, EnumCoDAt);
			return true;
		}

		public bool aBtSetPinCodeByAddress(IntPtr pPair)
		{
			string address = RecordAddress(pPair);
			if (address == null)
				return false;
			string pin = Marshal.PtrToStringAnsi(pPair + PinCodeAt);
			if (pin.Length < 1 || pin.Length > 16)
				return false;
			pinCodes[address] = pin;
			return true;
		}

		public bool aBtDisconnectDevice(IntPtr pPair)
		{
			string address = RecordAddress(pPair);
			if (address == null || !paired.Remove(address))
				return false;
			if (a2dpAddress == address)
				a2dpAddress = null;
			return true;
		}

		// A2DP takes the address as a BSTR and needs a paired device.
		public bool aBtA2DPConnect(IntPtr bstrAddress)
		{
			if (!btPower || bstrAddress == IntPtr.Zero)
				return false;
			string address = Marshal.PtrToStringBSTR(bstrAddress).ToUpperInvariant();
			if (!paired.ContainsKey(address))
				return false;
			a2dpAddress = address;
			return true;
		}

		public bool aBtA2DPDisconnect(IntPtr bstrAddress)
		{
			if (!btPower || bstrAddress == IntPtr.Zero || a2dpAddress == null
				|| a2dpAddress != Marshal.PtrToStringBSTR(bstrAddress).ToUpperInvariant())
				return false;
			a2dpAddress = null;
			return true;
		}
		#endregion
	}
}
