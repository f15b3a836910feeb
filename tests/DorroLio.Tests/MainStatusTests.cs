/*
 * Tests MainStatus, the window that shows Wi-Fi state and profiles. Each test calls the window's
 * event handlers through reflection and answers the modal dialogs they open from a timer. Results
 * are read back from the window's text boxes or straight from PWCSDK. WithDialog is needed because
 * a handler that shows a dialog blocks until it closes, so the answer has to come from a tick that
 * runs inside the dialog's own message loop. Status runs the window's tick first, so its boxes
 * match the radio before they are read.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DorroLio;
using Xunit;

// The stand-in radio's state lasts for the process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DorroLio.Tests
{
    /// <summary>
    /// Drives MainStatus and its dialogs through their own handlers against the stand-in PWCSDK.
    /// Each test uses profile names of its own, so the order does not matter.
    /// </summary>
    public class MainStatusTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own shown window and
        /// its own name.
        /// </summary>
        readonly MainStatus main = new MainStatus();
        /// <summary>
        /// "T" plus eight hex digits of a new GUID, such as T3f9a0c21, keeps the profiles of
        /// different tests apart in the shared radio state.
        /// </summary>
        readonly string name = "T" + Guid.NewGuid().ToString("N").Substring(0, 8);

        public MainStatusTests()
        {
            main.Show();
        }

        public void Dispose()
        {
            // The window's timer is stopped before disposal, so its Tick no longer fires.
            Field<Timer>(main, "timer1").Enabled = false;
            main.Dispose();
        }

        static T Field<T>(object o, string field)
        {
            // Reads a private instance field by name. If the name is wrong, GetField returns null
            // and the call throws.
            return (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        static void Call(object o, string handler)
        {
            // Invokes a private handler with the object itself as sender and empty event
            // arguments, so the handler must take (object, EventArgs).
            o.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, new object[] { o, EventArgs.Empty });
        }

        ComboBox List { get { return Field<ComboBox>(main, "ConfigList"); } }

        string Status(string box)
        {
            // timer1_Tick runs first, so the box shows the current state rather than whatever the
            // last timer tick left.
            Call(main, "timer1_Tick");
            return Field<TextBox>(main, box).Text;
        }

        void Select(string item)
        {
            // IndexOf gives -1 for a missing item, and that clears the selection instead of
            // throwing.
            List.SelectedIndex = List.Items.IndexOf(item);
        }

        /// <summary>
        /// Runs a MainStatus handler while a timer answers the dialog it opens, and closes that
        /// dialog if the answer left it open.
        /// </summary>
        void WithDialog(string handler, Action<Form> answer)
        {
            Exception error = null;
            bool answered = false;
            // A Windows Forms timer ticks on the UI thread, so it still fires while the handler
            // waits in the dialog's modal loop.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // The dialog is any visible open form other than the main window. Ticks that come
                // before it appears do nothing.
                Form d = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != main && f.Visible);
                if (d == null)
                    return;
                // Once an answer has been given, a form that is still showing is closed, so the
                // handler waiting on it returns instead of hanging the test.
                if (answered)
                {
                    d.Close();
                    return;
                }
                // The flag is set before the answer runs, so an answer that throws or leaves the
                // dialog open is not repeated on the next tick.
                answered = true;
                // Only the first exception from the answer is kept. It is rethrown below once the
                // handler has returned, so a failed assertion inside a dialog fails the test.
                try { answer(d); }
                catch (Exception x) { error = error ?? x; }
            };
            timer.Start();
            Call(main, handler);
            // The timer is disposed once the handler returns, so no later tick touches forms
            // opened after this point.
            timer.Dispose();
            if (error != null)
                throw error;
        }

        void Add(string ssid, AUTH_MODES auth, Action<Form> more = null)
        {
            WithDialog("AddButton_Click", d =>
            {
                Field<TextBox>(d, "SSIDTextBox").Text = ssid;
                // The enum value is used as the item index, so AuthCombo's items must follow the
                // AUTH_MODES numbering. The same holds for every combo set this way.
                Field<ComboBox>(d, "AuthCombo").SelectedIndex = (int)auth;
                // more sets the extra fields this authentication needs before OK is pressed.
                if (more != null)
                    more(d);
                Call(d, "OKButton_Click");
            });
        }

        DORBENOR_CONFIG Stored(string ssid)
        {
            // The buffer is sized from the managed struct. GetConfig must return true for the
            // SSID, and the struct is copied out before the buffer is freed.
            IntPtr buffer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(DORBENOR_CONFIG)));
            Assert.True(new PWCSDK().aDORBENOR_GetConfig(Marshal.StringToBSTR(ssid), buffer));
            DORBENOR_CONFIG config = (DORBENOR_CONFIG)Marshal.PtrToStructure(buffer, typeof(DORBENOR_CONFIG));
            Marshal.FreeHGlobal(buffer);
            return config;
        }

        [Fact]
        public void AddStoresTheDialogsProfileAndListsIt()
        {
            Add(name, AUTH_MODES.AUTH_MODE_WPA2_EAP, d =>
            {
                Field<ComboBox>(d, "EncrCombo").SelectedIndex = (int)ENCR_WPAS.ENCR_WPA_CCMP;
                Field<ComboBox>(d, "EAPTypeCombo").SelectedIndex = (int)EAP_TYPES.EAP_PEAPV0_MSCHAPV2;
                Field<TextBox>(d, "IdentityTextBox").Text = "jdoe";
                Field<TextBox>(d, "PasswordTextBox").Text = "pw";
            });

            Assert.Contains(name, List.Items.Cast<string>());
            DORBENOR_CONFIG c = Stored(name);
            // Putting the five fields in one array lets a single assertion show every mismatch
            // together.
            Assert.Equal(new object[] { 7, 1, 4, "jdoe", "pw" },
                new object[] { c.authentication, c.encryption, c.eapinfo.EAPType, c.eapinfo.identity, c.eapinfo.Password });
        }

        [Fact]
        public void ModifyShowsTheStoredProfileAndWritesTheChange()
        {
            // The profile is stored with PSK "old" first, so the Modify dialog has to load that
            // value from the stored profile.
            Add(name, AUTH_MODES.AUTH_MODE_WPA2_PSK, d => Field<TextBox>(d, "PSKTextBox").Text = "old");
            Select(name);
            WithDialog("ModifyButton_Click", d =>
            {
                Assert.Equal("old", Field<TextBox>(d, "PSKTextBox").Text);
                Field<ComboBox>(d, "AuthCombo").SelectedIndex = (int)AUTH_MODES.AUTH_MODE_SHARED;
                Field<ComboBox>(d, "EncrCombo").SelectedIndex = (int)ENCR_WEPS.ENCR_WEP_WEP;
                Field<TextBox>(d, "Key1TextBox").Text = "abcde";
                Call(d, "OKButton_Click");
            });

            DORBENOR_CONFIG c = Stored(name);
            Assert.Equal(new object[] { 1, 1, "abcde" }, new object[] { c.authentication, c.encryption, c.WEP_Key1 });
        }

        [Fact]
        public void CancelLeavesTheOwnersProfileAndTheListAlone()
        {
            // The struct is compared by value, field by field, before and after the cancelled
            // dialog.
            DORBENOR_CONFIG before = main.DORBENOR_Config;
            WithDialog("AddButton_Click", d =>
            {
                Field<TextBox>(d, "SSIDTextBox").Text = name;
                Field<Button>(d, "CancelDlgButton").PerformClick();
            });

            Assert.Equal(before, main.DORBENOR_Config);
            Assert.DoesNotContain(name, List.Items.Cast<string>());
        }

        [Theory]
        [InlineData((int)AUTH_MODES.AUTH_MODE_OPEN, new[] { "None", "WEP" })]
        [InlineData((int)AUTH_MODES.AUTH_MODE_WPA_PSK, new[] { "TKIP", "CCMP", "TKIP+CCMP" })]
        [InlineData((int)AUTH_MODES.AUTH_MODE_WPA2_CCKM, new[] { "WEP", "CKIP", "CMIC", "CKIP+CMIC", "TKIP", "CCMP", "TKIP+CCMP" })]
        public void EncryptionChoicesFitTheAuthentication(int auth, string[] choices)
        {
            // The dialog is built but never shown; changing AuthCombo's index is enough to refill
            // EncrCombo.
            ConfigDialog d = new ConfigDialog(main);
            Field<ComboBox>(d, "AuthCombo").SelectedIndex = auth;
            Assert.Equal(choices, Field<ComboBox>(d, "EncrCombo").Items.Cast<string>());
            d.Dispose();
        }

        [Fact]
        public void ConnectShowsTheAccessPointAndDisconnectDropsIt()
        {
            Add("Office", AUTH_MODES.AUTH_MODE_WPA2_EAP);
            Select("Office");
            Call(main, "ConnectButton_Click");
            // Each Status call runs the tick again, so all three boxes reflect the state right
            // after Connect.
            Assert.Equal(new[] { "Connected", "Office", "6" }, new[] { Status("StateTextBox"), Status("SSIDTextBox"), Status("ChannelTextBox") });
            Assert.Equal("WPA2-EAP", Status("AuthenticationTextBox"));
            // The BSSID only has to be non-empty; no particular address is required.
            Assert.NotEqual("", Status("BSSIDTextBox"));

            Call(main, "DisconnectButton_Click");
            Assert.Equal(new[] { "Disconnected", "" }, new[] { Status("StateTextBox"), Status("SSIDTextBox") });
        }

        [Fact]
        public void EnableAndDisableReachTheMarkedProfile()
        {
            Add(name, AUTH_MODES.AUTH_MODE_OPEN);
            Select(name);
            // Enabling renames the item with a " #" suffix, and Disable on that item restores the
            // bare name.
            Call(main, "EnableButton_Click");
            Assert.Contains(name + " #", List.Items.Cast<string>());

            Select(name + " #");
            Call(main, "DisableButton_Click");
            Assert.Contains(name, List.Items.Cast<string>());
        }

        [Fact]
        public void DeleteRemovesTheActiveProfileAndDisconnects()
        {
            Add("Guest", AUTH_MODES.AUTH_MODE_OPEN);
            Select("Guest");
            Call(main, "ConnectButton_Click");
            Call(main, "EnableButton_Click");
            // After Connect and Enable the item carries a " $" suffix. Deleting it must remove
            // every Guest entry and end the connection.
            Select("Guest $");
            Call(main, "DeleteButton_Click");

            Assert.DoesNotContain(List.Items.Cast<string>(), i => i.StartsWith("Guest"));
            Assert.Equal("Disconnected", Status("StateTextBox"));
        }

        [Fact]
        public void ExportedProfileImportsBack()
        {
            string home = Path.Combine(Path.GetTempPath(), name);
            Directory.CreateDirectory(home);
            // HOME points to a new temp folder, where Export writes <name>.pro. The variable stays
            // set for the rest of the process.
            Environment.SetEnvironmentVariable("HOME", home);
            Add(name, AUTH_MODES.AUTH_MODE_WPA_PSK, d => Field<TextBox>(d, "PSKTextBox").Text = "exported");
            Select(name);
            Call(main, "ExportButton_Click");
            string file = Path.Combine(home, name + ".pro");
            Assert.True(File.Exists(file));
            Call(main, "DeleteButton_Click");
            Assert.DoesNotContain(name, List.Items.Cast<string>());

            WithDialog("ImportButton_Click", d =>
            {
                // The import dialog is driven through its controls: the first editable combo box
                // takes the path, and the button captioned Open confirms it.
                d.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                d.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
            });

            Assert.Contains(name, List.Items.Cast<string>());
            // Reading the PSK back after the import shows that the profile's content came from the
            // file, not only its name.
            Assert.Equal("exported", Stored(name).psk);
            Directory.Delete(home, true);
        }

        [Fact]
        public void CancelledImportAddsNothing()
        {
            int count = List.Items.Count;
            WithDialog("ImportButton_Click", d => d.Controls.OfType<Button>().First(b => b.Text == "Cancel").PerformClick());
            Assert.Equal(count, List.Items.Count);
        }

        [Fact]
        public void ScanListsTheAccessPointsInSight()
        {
            WithDialog("ScanButton_Click", d =>
            {
                ListView.ListViewItemCollection items = Field<ListView>(d, "ScanList").Items;
                // Single fails if Office is missing or appears more than once.
                ListViewItem office = items.Cast<ListViewItem>().Single(i => i.Text == "Office");
                Assert.Equal(new[] { "6", "2437" }, new[] { office.SubItems[2].Text, office.SubItems[3].Text });
                Call(d, "ExitButton_Click");
            });
        }

        [Fact]
        public void StaticAddressShowsInTheStatusUntilDhcpIsBack()
        {
            Add("Warehouse", AUTH_MODES.AUTH_MODE_WPA2_PSK);
            Select("Warehouse");
            Call(main, "ConnectButton_Click");
            // Each call opens the IP dialog again, so the two settings below go through separate
            // dialogs.
            Action<bool, string> setIP = (dhcp, ip) => WithDialog("IPConfigButton_Click", d =>
            {
                Field<CheckBox>(d, "DHCPCheckBox").Checked = dhcp;
                Field<TextBox>(d, "IPTextBox").Text = ip;
                Call(d, "OKButton_Click");
            });

            setIP(false, "10.9.8.7");
            Assert.Equal("10.9.8.7", Status("IpAddressTextBox"));
            setIP(true, "");
            Assert.Equal("192.168.10.100", Status("IpAddressTextBox"));
            // Disconnects so the shared radio state is not left connected.
            Call(main, "DisconnectButton_Click");
        }

        [Fact]
        public void CommittedTxPowerReachesTheRadio()
        {
            WithDialog("SettingsButton_Click", d =>
            {
                // Setting item 8 to value index 3 and committing is expected to give a txpower of
                // 50; the dialog is then closed.
                Field<ListBox>(d, "SettingsList").SelectedIndex = 8;
                Field<ComboBox>(d, "SettingsValueCombo").SelectedIndex = 3;
                Call(d, "CommitButton_Click");
                d.Close();
            });

            IntPtr buffer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(DORBENOR_WIFI_STATUS)));
            new PWCSDK().aDORBENOR_GetCurrentState(buffer);
            // The value is read from the radio's current state rather than from the window, so it
            // shows what the radio actually received.
            Assert.Equal(50, ((DORBENOR_WIFI_STATUS)Marshal.PtrToStructure(buffer, typeof(DORBENOR_WIFI_STATUS))).txpower);
            Marshal.FreeHGlobal(buffer);
        }

        [Fact]
        public void PowerButtonTurnsTheRadioOffAndOn()
        {
            Call(main, "PowerButton_Click");
            Assert.Equal("Radio Off", Status("StateTextBox"));
            // The second click turns the radio back on, so later tests find it on.
            Call(main, "PowerButton_Click");
            Assert.NotEqual("Radio Off", Status("StateTextBox"));
        }
    }
}
