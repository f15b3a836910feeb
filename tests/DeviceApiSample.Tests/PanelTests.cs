/*
 * Runs each device panel against the simulated CDeviceApi and checks two things: what the panel's
 * controls show once it is open, and what the device returns afterwards through its getters or its
 * private static fields. A test plays the user by setting a control's value or by invoking a named
 * handler, and then uses Read or Device to look at the device. Those fields are static, so a value
 * written through one new CDeviceApi is seen by the panel and by every later read. For that
 * reason, several tests first write a known value and only then open the panel.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DeviceApi;
using Xunit;
using static DeviceApiSample.Tests.Gui;

namespace DeviceApiSample.Tests
{
    /// <summary>
    /// Each panel is opened from the main window as the user does, so its own handler runs; the
    /// test checks what it shows and what reached the simulated device.
    /// </summary>
    public class PanelTests
    {
        /// <summary>Reads one Int32 from the device through a new CDeviceApi.</summary>
        static int Read(string getter, params object[] args)
        {
            // Four bytes hold the single Int32 that the getter writes. The finally block frees the
            // buffer even when the assertion below fails.
            IntPtr p = Marshal.AllocHGlobal(4);
            try
            {
                // The pointer is added after any given arguments, so Read("aKeybdGetKeyEnable",
                // 48u) calls aKeybdGetKeyEnable(48u, p) on a fresh instance. The getter must
                // return true, otherwise the test fails before the buffer is read.
                Assert.True((bool)typeof(CDeviceApi).GetMethod(getter).Invoke(new CDeviceApi(), args.Concat(new object[] { p }).ToArray()));
                return Marshal.ReadInt32(p);
            }
            finally { Marshal.FreeHGlobal(p); }
        }

        /// <summary>
        /// Reads a private static field of CDeviceApi by name, such as the last sound or the PIN
        /// table. Because the field is static, it holds whatever any instance stored.
        /// </summary>
        static T Device<T>(string field) =>
            (T)typeof(CDeviceApi).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

        /// <summary>
        /// Returns the text of any named control on the panel, whether it is a TextBox, a ComboBox
        /// or a Label.
        /// </summary>
        static string Text(Control panel, string field) => Get<Control>(panel, field).Text;

        /// <summary>
        /// Each row names a panel and the text its textBox must show on opening. The five version
        /// rows also give the date expected in textBox2.
        /// </summary>
        [Theory]
        [InlineData("aBtGetMacAddress", "02:1A:2B:00:60:01")]
        [InlineData("aDeviceGetCameraType", "MT9T111")]
        [InlineData("aDeviceGetCpldVersion", "3.2")]
        [InlineData("aDeviceGetDisplayType", "VGA")]
        [InlineData("aDeviceGetGpsType", "u-blox7")]
        [InlineData("aDeviceGetHardwareInfo", "Bluetooth: TI\r\nWiFi: SUMMIT\r\nGSM: PH8\r\n")]
        [InlineData("aDeviceGetLicenseKey", "7KQ2-M9XH-4T8W-PC3R")]
        [InlineData("aDeviceGetManufactureDate", "4/17/2015")]
        [InlineData("aDeviceGetModelNumber", "DEV-6000")]
        [InlineData("aDeviceGetNandType", "Toshiba 512x8 (3.3V)")]
        [InlineData("aDeviceGetRfidType", "PM663")]
        [InlineData("aDeviceGetScannerFocus", "1")]
        [InlineData("aDeviceGetScannerSN", "S2K0417003512")]
        [InlineData("aDeviceGetTouchType", "Installed")]
        [InlineData("aKeybdGetKeymapID", "NUMERIC-30KEY")]
        [InlineData("aWiFiGetModuleName", "WLAN SDIO 802.11b/g/n")]
        [InlineData("aDeviceGetIplInfo", "01.12 RC", "11/04/2014")]
        [InlineData("aDeviceGetIplVersion", "01.12 RC", "11/04/2014")]
        [InlineData("aDeviceGetOsInfo", "07.00 ", "3/12/2015")]
        [InlineData("aDeviceGetSbootVersion", "02.03 ", "10/21/2014")]
        [InlineData("aDeviceGetXldrInfo", "01.08 ", "9/30/2014")]
        public void InfoPanelShowsDeviceValue(string name, string text, string text2 = null) => Run(() =>
        {
            var panel = Open(name);
            // Trailing NUL characters are removed before comparing, so a value padded with zeros
            // still matches.
            Assert.Equal(text, Text(panel, "textBox").TrimEnd('\0'));
            if (text2 != null)
                Assert.Equal(text2, Text(panel, "textBox2"));
        });

        [Fact]
        public void OsDateTimeShowsDeviceClock() => Run(() =>
        {
            // The exact pattern makes text in any other layout throw rather than pass. The null
            // provider means the current culture is used.
            DateTime shown = DateTime.ParseExact(Text(Open("aDeviceGetOsDateTime"), "textBox"), "M/dd/yyyy HH:mm:ss", null);
            // The shown time may not lie ahead of now and may be at most five seconds old, which
            // allows for the time spent opening the panel.
            Assert.InRange((DateTime.Now - shown).TotalSeconds, 0, 5);
        });

        /// <summary>
        /// scale is the ratio between the device level and the slider position. With a scale of 10,
        /// a device level of 40 shows as 4, and position 3 is written back as 30.
        /// </summary>
        [Theory]
        [InlineData("aBacklightSetValueOnBattery", "aBacklightGetValueOnBattery", 1)]
        [InlineData("aBacklightSetValueOnExternal", "aBacklightGetValueOnExternal", 1)]
        [InlineData("aDisplaySetBkltBrightness", "aDisplayGetBkltBrightness", 10)]
        [InlineData("aKeybdSetBacklightBrightness", "aKeybdGetBacklightBrightness", 10)]
        public void SliderShowsAndSetsLevel(string name, string getter, int scale) => Run(() =>
        {
            // The level is read before the panel opens, so the slider is compared with the value
            // the panel found when it was built.
            int level = Read(getter);
            var trackBar = Get<TrackBar>(Open(name), "trackBar1");
            Assert.Equal(level / scale, trackBar.Value);
            // The slider goes to 3 if it is already at 4, and to 4 otherwise. This always gives a
            // new position, so the read-back proves the slider's own change handler wrote it.
            trackBar.Value = trackBar.Value == 4 ? 3 : 4;
            Assert.Equal(trackBar.Value * scale, Read(getter));
        });

        [Fact]
        public void BuzzerVolumeShowsAndSetsBothVolumes() => Run(() =>
        {
            int system = Read("aBuzzerGetSystemVolume"), decode = Read("aBuzzerGetDecodeVolume");
            var panel = Open("aBuzzerVolume");
            // Each SelectedIndex must equal the device volume, so the combo indexes and the volume
            // values share one numbering.
            Assert.Equal(system, Get<ComboBox>(panel, "comboBox_system").SelectedIndex);
            Assert.Equal(decode, Get<ComboBox>(panel, "comboBox_scan").SelectedIndex);
            // 2 - n mirrors the index within 0..2, so 0 becomes 2 and 2 becomes 0. The new values
            // reach the device only when the execute handler runs.
            Get<ComboBox>(panel, "comboBox_system").SelectedIndex = 2 - system;
            Get<ComboBox>(panel, "comboBox_scan").SelectedIndex = 2 - decode;
            Call(panel, "button_execute_Click");
            Assert.Equal(2 - system, Read("aBuzzerGetSystemVolume"));
            Assert.Equal(2 - decode, Read("aBuzzerGetDecodeVolume"));
        });

        [Fact]
        public void BuzzerPlaySendsTheChosenSound() => Run(() =>
        {
            var panel = Open("aBuzzerPlay");
            Get<ComboBox>(panel, "comboBox_scale").SelectedIndex = 1;
            Get<TextBox>(panel, "textBox_time").Text = "250";
            Call(panel, "button_execute_Click");
            // lastSound holds the three ints the device recorded for the most recent play, and the
            // last of them is the 250 typed into the time box.
            Assert.Equal(new[] { 1, 2, 250 }, Device<int[]>("lastSound"));
        });

        [Fact]
        public void SuspendTimesShowAndSet() => Run(() =>
        {
            // Known values are written first, and the panel must show 120 seconds as "2 Minutes"
            // and 900 seconds as "15 Minutes".
            new CDeviceApi().aDeviceSetBatterySuspendTime(120);
            new CDeviceApi().aDeviceSetExternalSuspendTime(900);
            var panel = Open("aDeviceSetBatterySuspendTime");
            Assert.Equal("2 Minutes", Text(panel, "comboBox1"));
            Assert.Equal("15 Minutes", Text(panel, "comboBox2"));
            // Index 5 writes 300 seconds and index 6 writes 1800 seconds as soon as the selection
            // changes, with no button press.
            Get<ComboBox>(panel, "comboBox1").SelectedIndex = 5;
            Get<ComboBox>(panel, "comboBox2").SelectedIndex = 6;
            Assert.Equal(300, Read("aDeviceGetBatterySuspendTime"));
            Assert.Equal(1800, Read("aDeviceGetExternalSuspendTime"));
        });

        [Fact]
        public void SuspendTimeNotInTheListIsShownButNotWritten() => Run(() =>
        {
            // Neither 150 nor 450 seconds matches a list entry. Opening the panel must not write
            // either value back, while comboBox2 shows "Always on".
            new CDeviceApi().aDeviceSetBatterySuspendTime(150);
            new CDeviceApi().aDeviceSetExternalSuspendTime(450);
            var panel = Open("aDeviceSetBatterySuspendTime");
            Assert.Equal("Always on", Text(panel, "comboBox2"));
            Assert.Equal(150, Read("aDeviceGetBatterySuspendTime"));
            Assert.Equal(450, Read("aDeviceGetExternalSuspendTime"));
        });

        [Fact]
        public void GpsPoweredTimeShowsSavesAndDisables() => Run(() =>
        {
            // A non-zero time makes the panel open with Enable checked and the number shown in the
            // box.
            new CDeviceApi().aGpsSetPoweredTimeInSuspend(30);
            var panel = Open("aGPSSetPoweredTimeInSuspend");
            Assert.True(Get<RadioButton>(panel, "EnableRadio").Checked);
            Assert.Equal("30", Text(panel, "TimeTextBox"));
            Get<TextBox>(panel, "TimeTextBox").Text = "45";
            Call(panel, "SaveButton_Click");
            Assert.Equal(45, Read("aGpsGetPoweredTimeInSuspend"));
            // A negative time is refused with a parameter error, and the 45 stored before stays in
            // place.
            Get<TextBox>(panel, "TimeTextBox").Text = "-5";
            Call(panel, "SaveButton_Click");
            Assert.Equal(new[] { "aGPSSetPoweredTimeInSuspend : parameter error" }, TakeShown());
            Assert.Equal(45, Read("aGpsGetPoweredTimeInSuspend"));
            // Checking Disable writes 0 at once and disables the Save button.
            Get<RadioButton>(panel, "DisableRadio").Checked = true;
            Assert.Equal(0, Read("aGpsGetPoweredTimeInSuspend"));
            Assert.False(Get<Button>(panel, "SaveButton").Enabled);
        });

        [Fact]
        public void InputModeShowsAndSets() => Run(() =>
        {
            new CDeviceApi().aKeybdSetInputMode(3);    // INPUTMODE_LOWER
            var combo = Get<ComboBox>(Open("aKeybdSetInputMode"), "comboBox");
            Assert.Equal("INPUTMODE_LOWER", combo.Text);
            // Index 3 writes mode 4, so a position in the list and a mode value are not the same
            // number.
            combo.SelectedIndex = 3;
            Assert.Equal(4, Read("aKeybdGetInputMode"));    // INPUTMODE_FUNCBLUE
        });

        [Fact]
        public void KeyEnableListsKeysAndDisablesOne() => Run(() =>
        {
            // All keys are enabled first, so only the ESC row can change.
            new CDeviceApi().aKeybdSetKeyEnableAll(1);
            var panel = Open("aKeybdSetKeyEnable");
            var list = Get<ListView>(panel, "listView");
            Assert.Equal(30, list.Items.Count);
            Assert.Equal("ESC", list.Items[3].Text);
            // Focused is set along with Selected, as a click would do, and the label then names
            // the chosen key.
            list.Items[3].Focused = true;
            list.Items[3].Selected = true;
            Assert.Equal("ESC", Text(panel, "label"));
            // Index 1 is Disable. The row's second column and the device value change together,
            // and code 49 shows that a neighbouring key stayed enabled.
            Get<ComboBox>(panel, "comboBox").SelectedIndex = 1;
            Assert.Equal("Disable", list.Items[3].SubItems[1].Text);
            Assert.Equal(0, Read("aKeybdGetKeyEnable", 48u));   // SC_ESC
            Assert.Equal(1, Read("aKeybdGetKeyEnable", 49u));
        });

        [Fact]
        public void KeyInputStateTestsTheOtherFamilyKeysAndRestores() => Run(() =>
        {
            // 0x08 is written before the panel opens. The panel runs its key tests by itself and
            // must leave this state as it found it.
            new CDeviceApi().aKeybdSetKeyInputState(0x08);
            string text = Text(Open("aKeybdSetKeyInputState"), "textBox");
            // Splitting on "OK\r\n" must give six non-empty pieces, and none of the text may
            // report FAILED.
            Assert.Equal(6, text.Split(new[] { "OK\r\n" }, StringSplitOptions.RemoveEmptyEntries).Length);
            Assert.Contains("RedKey On test ...OK", text);
            Assert.DoesNotContain("FAILED", text);
            Assert.Equal(0x08, Read("aKeybdGetKeyInputState"));
        });

        [Fact]
        public void LedSetOffersTheOtherFamilyLedsAndSetsThem() => Run(() =>
        {
            var combo = Get<ComboBox>(Open("aLedSet"), "comboBox");
            Assert.Equal(6, combo.Items.Count);
            Assert.Equal(3, Device<int[]>("led")[0]);    // built with "Red LED off"
            combo.SelectedIndex = 2;                     // Green LED on
            Assert.Equal(1, Device<int[]>("led")[1]);
        });

        [Fact]
        public void BtEnableTurnsOffAndReportsIt() => Run(() =>
        {
            // Bluetooth is switched on first so that TurnOff has something to do. The label
            // reports the result and aBtStatus then reads 0.
            new CDeviceApi().aBtEnable(1);
            var panel = Open("aBtEnable");
            Call(panel, "TurnOff");
            Assert.Equal("Try to turn off Bluetooth...OK", Text(panel, "label1"));
            Assert.Equal(0, Read("aBtStatus"));
        });

        [Fact]
        public void PhoneTurnsOnAndReportsIt() => Run(() =>
        {
            // The phone is powered off first, so TurnOn has to change the state before the label
            // reports OK.
            new CDeviceApi().aPhoneSetPowerOn(0);
            var panel = Open("aPhoneSetPowerOn");
            Call(panel, "TurnOn");
            Assert.Equal("Try to turn on ... OK", Text(panel, "label1"));
            Assert.Equal(1, Read("aPhoneGetPowerStatus"));
        });

        [Fact]
        public void BtPairingScansAndPairs() => Run(() =>
        {
            var panel = Open("aBtPairing");
            // The scan fills the list with four devices, each shown as a MAC address followed by a
            // name and a number in brackets. Picking one copies its MAC into the address box.
            Call(panel, "ButtonList_Click");
            var list = Get<ListBox>(panel, "ListDeviceList");
            Assert.Equal(4, list.Items.Count);
            Assert.Equal("021A2B3C4D62 (Printer-62) (6)", list.Items[1]);
            list.SelectedIndex = 1;
            Assert.Equal("021A2B3C4D62", Text(panel, "TextMACAddress"));
            Get<TextBox>(panel, "TextPinCode").Text = "1234";
            // Connecting stores the PIN under the MAC in the device's pinCodes table, and an A2DP
            // connection to that address then succeeds.
            Call(panel, "ButtonConnect_Click");
            Assert.Equal("1234", Device<System.Collections.Generic.Dictionary<string, string>>("pinCodes")["021A2B3C4D62"]);
            Assert.True(new CDeviceApi().aBtA2DPConnect(Marshal.StringToBSTR("021A2B3C4D62")));
        });

        [Fact]
        public void AccelerometerShowsAndTogglesRotation() => Run(() =>
        {
            // Rotation is switched on first, so clearing the box must flip the label to OFF and
            // write 0.
            new CDeviceApi().aAccelerometerSetDisplayRotation(1);
            var panel = Open("AccelerometerFunction");
            Assert.Equal("ON", Text(panel, "label_AutoRotation"));
            Get<CheckBox>(panel, "check_AutoRotation").CheckState = CheckState.Unchecked;    // as a click does
            Assert.Equal("OFF", Text(panel, "label_AutoRotation"));
            Assert.Equal(0, Read("aAccelerometerGetDisplayRotation"));
        });

        [Fact]
        public void SensorEnableShowsAndSwitchesASensor() => Run(() =>
        {
            // Sensor 7 is switched off first. Checking its box must switch it back on and update
            // the label.
            new CDeviceApi().aSensorSetEnable(7, 0);
            var panel = Open("SensorEnable");
            Assert.Equal("OFF", Text(panel, "label_PressureEnable"));
            Get<CheckBox>(panel, "check_PressureEnable").CheckState = CheckState.Checked;
            Assert.Equal("ON", Text(panel, "label_PressureEnable"));
            Assert.Equal(1, Read("aSensorGetEnable", 7u));
        });

        [Fact]
        public void SensorCalibrationRunsAndReports() => Run(() =>
        {
            // Sensor 8 is enabled before the panel opens. The button must then be visible, and a
            // calibration must report success and leave bias[8] at 0.
            new CDeviceApi().aSensorSetEnable(8, 1);
            var panel = Open("SensorCalibration");
            Assert.True(Get<Button>(panel, "button_CompassCalibration").Visible);
            Call(panel, "button_CompassCalibration_Click");
            Assert.Equal(new[] { "Calibration Success." }, TakeShown());
            Assert.Equal(0, Device<int[]>("bias")[8]);
        });

        /// <summary>
        /// Each row joins one regex per TextBox with '|', in the order of the panel's Controls
        /// collection. The split removes every '|', so no single pattern can use alternation.
        /// </summary>
        [Theory]
        [InlineData("SensorGetCurrentValue1", "SensorGetValues1",
            @"X:-?\d+, Y:-?\d+, Z:-?\d+|Ch0:\d+, Ch1:\d+, Lux:\d+|Data : \d+|X:-?\d+, Y:-?\d+, Z:-?\d+")]
        [InlineData("SensorGetCurrentValue2", "SensorGetValues2",
            @"Data : \d+\.\d C|Data : \d+\.\d C|P:\d+\.\d\d hPa, A:-?\d+\.\d\d m|A:\d+, P:-?\d+, R:-?\d+, MF:\d+, H:\d+")]
        public void SensorValuesShowEachReading(string name, string tick, string patterns) => Run(() =>
        {
            var panel = Open(name);
            var timer = Get<Timer>(panel, "dataTimer");
            // The timer is stopped so that only the explicit tick call writes the boxes while they
            // are checked.
            timer.Stop();
            Call(panel, tick);
            var boxes = panel.Controls.OfType<TextBox>().ToArray();
            var regexes = patterns.Split('|');
            Assert.Equal(regexes.Length, boxes.Length);
            for (int i = 0; i < boxes.Length; i++)
                Assert.Matches("^" + regexes[i] + "$", boxes[i].Text);
            // The timer is restarted before the panel is disposed, so the final assertion shows
            // that disposing the panel stops its timer.
            timer.Start();
            panel.Dispose();
            Assert.False(timer.Enabled);
        });

        [Fact]
        public void GyroscopeInterruptShowsReading() => Run(() =>
        {
            var box = Get<TextBox>(Open("GyroscopeSetIntTarget"), "textBox_GyrIntData");
            // Polls up to 40 times, 50 ms apart (about two seconds), and pumps messages each time
            // so the reading can reach the box.
            for (int i = 0; i < 40 && box.Text == ""; i++)
            {
                System.Threading.Thread.Sleep(50);
                Application.DoEvents();
            }
            // The target is reset before the assertion, so the reset happens even when the match
            // fails.
            new CDeviceApi().aGyroscopeSetIntTarget(IntPtr.Zero);
            Assert.Matches(@"^X:-?\d+, Y:-?\d+, Z:-?\d+$", box.Text);
        });

        [Fact]
        public void FailedCallIsReportedNamingThePanel() => Run(() =>
        {
            var panel = Open("aBuzzerPlay");
            Get<TextBox>(panel, "textBox_time").Text = "0";    // the device refuses a silent sound
            Call(panel, "button_execute_Click");
            Assert.Equal(new[] { "aBuzzerPlay : function failed" }, TakeShown());
            // An empty box gives a parameter error, not a failed call. Each message starts with
            // the panel's name before the colon.
            Get<TextBox>(panel, "textBox_time").Text = "";
            Call(panel, "button_execute_Click");
            Assert.Equal(new[] { "aBuzzerPlay : parameter error" }, TakeShown());
        });
    }
}
