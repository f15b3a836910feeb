/*
 * Runs the main window for a wireless SDK. On load it creates a PWCSDK instance, reads the power
 * state, the current connection status and the stored profile list, then starts a one-second timer
 * that keeps the status fields current. The connect, modify, delete, export, enable and disable
 * handlers each read the combo box selection, skip index 0, strip the display suffix through
 * SelectedProfileName and pass the name to the SDK as a BSTR that is freed before the handler
 * returns. Profile data moves between ConfigDialog and the SDK through the public DORBENOR_Config
 * field. Unmanaged buffers for native calls are allocated and released within the same method.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace DorroLio
{
	/// <summary>
	/// Summary description for MainStatus.
	/// </summary>
	public class MainStatus : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private MainMenu mainMenu1;
		private System.Windows.Forms.ComboBox ConfigList;
		private System.Windows.Forms.Button ConnectButton;
		private System.Windows.Forms.Button DisconnectButton;
		private System.Windows.Forms.Button AddButton;
		private System.Windows.Forms.Button ModifyButton;
		private System.Windows.Forms.Button DeleteButton;
		private System.Windows.Forms.Button ScanButton;
		private System.Windows.Forms.Button ImportButton;
		private System.Windows.Forms.Button ExportButton;
		private Label ChannelLabel;
		private Label RSSILabel;
		private TextBox ChannelTextBox;
		private TextBox RSSITextBox;
		private Label StateLabel;
		private Label SSIDLabel;
		private Label BSSIDLabel;
		private Label EncyptionLabel;
		private Label AuthenticationLabel;
		private Label IpAddressLabel;
		private TextBox StateTextBox;
		private TextBox SSIDTextBox;
		private TextBox BSSIDTextBox;
		private TextBox EncryptionTextBox;
		private TextBox AuthenticationTextBox;
		private TextBox IpAddressTextBox;
		/// <summary>
		/// Ticks every 1000 ms once MainStatus_Load enables it, and each tick refreshes the status
		/// text boxes.
		/// </summary>
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.Button PowerButton;
		/// <summary>
		/// Created in MainStatus_Load, so every method that calls into the SDK relies on the form
		/// having loaded first.
		/// </summary>
		private PWCSDK sdk;
		/// <summary>
		/// Public so ConfigDialog, which is constructed with this form, can work on it. AddConfig
		/// and ModifyConfig marshal whatever it holds at the moment they run.
		/// </summary>
		public DORBENOR_CONFIG DORBENOR_Config;
		private System.Windows.Forms.Button ExitButton;
		private System.Windows.Forms.Button EnableButton;
		private System.Windows.Forms.Button DisableButton;
		private System.Windows.Forms.Button IPConfigButton;
		/// <summary>
		/// Writes a message to the Windows CE kernel debug output through coredll. It is used here
		/// to log the import path.
		/// </summary>
		[DllImport("coredll.dll", EntryPoint = "NKDbgPrintfW")]
		static extern void DEBUGMSG(string message);
		private System.Windows.Forms.Button SettingsButton;

		/// <summary>
		/// Releases designer components before the base form cleanup runs.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.ConfigList = new System.Windows.Forms.ComboBox();
			this.ConnectButton = new System.Windows.Forms.Button();
			this.DisconnectButton = new System.Windows.Forms.Button();
			this.AddButton = new System.Windows.Forms.Button();
			this.ModifyButton = new System.Windows.Forms.Button();
			this.DeleteButton = new System.Windows.Forms.Button();
			this.ScanButton = new System.Windows.Forms.Button();
			this.ImportButton = new System.Windows.Forms.Button();
			this.ExportButton = new System.Windows.Forms.Button();
			this.ChannelLabel = new System.Windows.Forms.Label();
			this.RSSILabel = new System.Windows.Forms.Label();
			this.ChannelTextBox = new System.Windows.Forms.TextBox();
			this.RSSITextBox = new System.Windows.Forms.TextBox();
			this.StateLabel = new System.Windows.Forms.Label();
			this.SSIDLabel = new System.Windows.Forms.Label();
			this.BSSIDLabel = new System.Windows.Forms.Label();
			this.EncyptionLabel = new System.Windows.Forms.Label();
			this.AuthenticationLabel = new System.Windows.Forms.Label();
			this.IpAddressLabel = new System.Windows.Forms.Label();
			this.StateTextBox = new System.Windows.Forms.TextBox();
			this.SSIDTextBox = new System.Windows.Forms.TextBox();
			this.BSSIDTextBox = new System.Windows.Forms.TextBox();
			this.EncryptionTextBox = new System.Windows.Forms.TextBox();
			this.AuthenticationTextBox = new System.Windows.Forms.TextBox();
			this.IpAddressTextBox = new System.Windows.Forms.TextBox();
			this.timer1 = new System.Windows.Forms.Timer();
			this.PowerButton = new System.Windows.Forms.Button();
			this.ExitButton = new System.Windows.Forms.Button();
			this.EnableButton = new System.Windows.Forms.Button();
			this.DisableButton = new System.Windows.Forms.Button();
			this.IPConfigButton = new System.Windows.Forms.Button();
			this.SettingsButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// ConfigList
			// 
			this.ConfigList.Location = new System.Drawing.Point(5, 3);
			this.ConfigList.Name = "ConfigList";
			this.ConfigList.Size = new System.Drawing.Size(163, 23);
			this.ConfigList.TabIndex = 0;
			// 
			// ConnectButton
			// 
			this.ConnectButton.Location = new System.Drawing.Point(3, 32);
			this.ConnectButton.Name = "ConnectButton";
			this.ConnectButton.Size = new System.Drawing.Size(81, 20);
			this.ConnectButton.TabIndex = 1;
			this.ConnectButton.Text = "Connect";
			this.ConnectButton.Click += new System.EventHandler(this.ConnectButton_Click);
			// 
			// DisconnectButton
			// 
			this.DisconnectButton.Location = new System.Drawing.Point(87, 32);
			this.DisconnectButton.Name = "DisconnectButton";
			this.DisconnectButton.Size = new System.Drawing.Size(81, 20);
			this.DisconnectButton.TabIndex = 2;
			this.DisconnectButton.Text = "Disconnect";
			this.DisconnectButton.Click += new System.EventHandler(this.DisconnectButton_Click);
			// 
			// AddButton
			// 
			this.AddButton.Location = new System.Drawing.Point(174, 9);
			this.AddButton.Name = "AddButton";
			this.AddButton.Size = new System.Drawing.Size(66, 20);
			this.AddButton.TabIndex = 3;
			this.AddButton.Text = "Add";
			this.AddButton.Click += new System.EventHandler(this.AddButton_Click);
			// 
			// ModifyButton
			// 
			this.ModifyButton.Location = new System.Drawing.Point(174, 35);
			this.ModifyButton.Name = "ModifyButton";
			this.ModifyButton.Size = new System.Drawing.Size(66, 20);
			this.ModifyButton.TabIndex = 4;
			this.ModifyButton.Text = "Modify";
			this.ModifyButton.Click += new System.EventHandler(this.ModifyButton_Click);
			// 
			// DeleteButton
			// 
			this.DeleteButton.Location = new System.Drawing.Point(174, 61);
			this.DeleteButton.Name = "DeleteButton";
			this.DeleteButton.Size = new System.Drawing.Size(66, 20);
			this.DeleteButton.TabIndex = 5;
			this.DeleteButton.Text = "Delete";
			this.DeleteButton.Click += new System.EventHandler(this.DeleteButton_Click);
			// 
			// ScanButton
			// 
			this.ScanButton.Location = new System.Drawing.Point(174, 137);
			this.ScanButton.Name = "ScanButton";
			this.ScanButton.Size = new System.Drawing.Size(66, 20);
			this.ScanButton.TabIndex = 6;
			this.ScanButton.Text = "Scan";
			this.ScanButton.Click += new System.EventHandler(this.ScanButton_Click);
			// 
			// ImportButton
			// 
			this.ImportButton.Location = new System.Drawing.Point(174, 164);
			this.ImportButton.Name = "ImportButton";
			this.ImportButton.Size = new System.Drawing.Size(66, 20);
			this.ImportButton.TabIndex = 6;
			this.ImportButton.Text = "Import";
			this.ImportButton.Click += new System.EventHandler(this.ImportButton_Click);
			// 
			// ExportButton
			// 
			this.ExportButton.Location = new System.Drawing.Point(174, 187);
			this.ExportButton.Name = "ExportButton";
			this.ExportButton.Size = new System.Drawing.Size(66, 20);
			this.ExportButton.TabIndex = 7;
			this.ExportButton.Text = "Export";
			this.ExportButton.Click += new System.EventHandler(this.ExportButton_Click);
			// 
			// ChannelLabel
			// 
			this.ChannelLabel.Location = new System.Drawing.Point(3, 68);
			this.ChannelLabel.Name = "ChannelLabel";
			this.ChannelLabel.Size = new System.Drawing.Size(30, 20);
			this.ChannelLabel.Text = "CH:";
			// 
			// RSSILabel
			// 
			this.RSSILabel.Location = new System.Drawing.Point(75, 68);
			this.RSSILabel.Name = "RSSILabel";
			this.RSSILabel.Size = new System.Drawing.Size(39, 20);
			this.RSSILabel.Text = "RSSI:";
			// 
			// ChannelTextBox
			// 
			this.ChannelTextBox.Location = new System.Drawing.Point(39, 65);
			this.ChannelTextBox.Name = "ChannelTextBox";
			this.ChannelTextBox.Size = new System.Drawing.Size(30, 23);
			this.ChannelTextBox.TabIndex = 10;
			// 
			// RSSITextBox
			// 
			this.RSSITextBox.Location = new System.Drawing.Point(120, 65);
			this.RSSITextBox.Name = "RSSITextBox";
			this.RSSITextBox.Size = new System.Drawing.Size(46, 23);
			this.RSSITextBox.TabIndex = 11;
			// 
			// StateLabel
			// 
			this.StateLabel.Location = new System.Drawing.Point(0, 100);
			this.StateLabel.Name = "StateLabel";
			this.StateLabel.Size = new System.Drawing.Size(52, 20);
			this.StateLabel.Text = "STATE:";
			// 
			// SSIDLabel
			// 
			this.SSIDLabel.Location = new System.Drawing.Point(0, 128);
			this.SSIDLabel.Name = "SSIDLabel";
			this.SSIDLabel.Size = new System.Drawing.Size(52, 20);
			this.SSIDLabel.Text = "SSID:";
			// 
			// BSSIDLabel
			// 
			this.BSSIDLabel.Location = new System.Drawing.Point(0, 157);
			this.BSSIDLabel.Name = "BSSIDLabel";
			this.BSSIDLabel.Size = new System.Drawing.Size(52, 20);
			this.BSSIDLabel.Text = "BSSID:";
			// 
			// EncyptionLabel
			// 
			this.EncyptionLabel.Location = new System.Drawing.Point(0, 186);
			this.EncyptionLabel.Name = "EncyptionLabel";
			this.EncyptionLabel.Size = new System.Drawing.Size(52, 20);
			this.EncyptionLabel.Text = "ENCR:";
			// 
			// AuthenticationLabel
			// 
			this.AuthenticationLabel.Location = new System.Drawing.Point(0, 212);
			this.AuthenticationLabel.Name = "AuthenticationLabel";
			this.AuthenticationLabel.Size = new System.Drawing.Size(52, 20);
			this.AuthenticationLabel.Text = "AUTH:";
			// 
			// IpAddressLabel
			// 
			this.IpAddressLabel.Location = new System.Drawing.Point(0, 241);
			this.IpAddressLabel.Name = "IpAddressLabel";
			this.IpAddressLabel.Size = new System.Drawing.Size(52, 20);
			this.IpAddressLabel.Text = "IP:";
			// 
			// StateTextBox
			// 
			this.StateTextBox.Location = new System.Drawing.Point(58, 97);
			this.StateTextBox.Name = "StateTextBox";
			this.StateTextBox.Size = new System.Drawing.Size(110, 23);
			this.StateTextBox.TabIndex = 18;
			// 
			// SSIDTextBox
			// 
			this.SSIDTextBox.Location = new System.Drawing.Point(58, 125);
			this.SSIDTextBox.Name = "SSIDTextBox";
			this.SSIDTextBox.Size = new System.Drawing.Size(110, 23);
			this.SSIDTextBox.TabIndex = 19;
			// 
			// BSSIDTextBox
			// 
			this.BSSIDTextBox.Location = new System.Drawing.Point(58, 154);
			this.BSSIDTextBox.Name = "BSSIDTextBox";
			this.BSSIDTextBox.Size = new System.Drawing.Size(110, 23);
			this.BSSIDTextBox.TabIndex = 20;
			// 
			// EncryptionTextBox
			// 
			this.EncryptionTextBox.Location = new System.Drawing.Point(58, 183);
			this.EncryptionTextBox.Name = "EncryptionTextBox";
			this.EncryptionTextBox.Size = new System.Drawing.Size(110, 23);
			this.EncryptionTextBox.TabIndex = 21;
			// 
			// AuthenticationTextBox
			// 
			this.AuthenticationTextBox.Location = new System.Drawing.Point(58, 212);
			this.AuthenticationTextBox.Name = "AuthenticationTextBox";
			this.AuthenticationTextBox.Size = new System.Drawing.Size(110, 23);
			this.AuthenticationTextBox.TabIndex = 22;
			// 
			// IpAddressTextBox
			// 
			this.IpAddressTextBox.Location = new System.Drawing.Point(58, 241);
			this.IpAddressTextBox.Name = "IpAddressTextBox";
			this.IpAddressTextBox.Size = new System.Drawing.Size(110, 23);
			this.IpAddressTextBox.TabIndex = 23;
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// PowerButton
			// 
			this.PowerButton.Location = new System.Drawing.Point(174, 216);
			this.PowerButton.Name = "PowerButton";
			this.PowerButton.Size = new System.Drawing.Size(66, 20);
			this.PowerButton.TabIndex = 24;
			this.PowerButton.Text = "WiFi On";
			this.PowerButton.Click += new System.EventHandler(this.PowerButton_Click);
			// 
			// ExitButton
			// 
			this.ExitButton.Location = new System.Drawing.Point(174, 241);
			this.ExitButton.Name = "ExitButton";
			this.ExitButton.Size = new System.Drawing.Size(66, 20);
			this.ExitButton.TabIndex = 33;
			this.ExitButton.Text = "Exit";
			this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
			// 
			// EnableButton
			// 
			this.EnableButton.Location = new System.Drawing.Point(174, 89);
			this.EnableButton.Name = "EnableButton";
			this.EnableButton.Size = new System.Drawing.Size(66, 20);
			this.EnableButton.TabIndex = 42;
			this.EnableButton.Text = "Enable";
			this.EnableButton.Click += new System.EventHandler(this.EnableButton_Click);
			// 
			// DisableButton
			// 
			this.DisableButton.Location = new System.Drawing.Point(174, 111);
			this.DisableButton.Name = "DisableButton";
			this.DisableButton.Size = new System.Drawing.Size(66, 20);
			this.DisableButton.TabIndex = 43;
			this.DisableButton.Text = "Disable";
			this.DisableButton.Click += new System.EventHandler(this.DisableButton_Click);
			// 
			// IPConfigButton
			// 
			this.IPConfigButton.Location = new System.Drawing.Point(8, 270);
			this.IPConfigButton.Name = "IPConfigButton";
			this.IPConfigButton.Size = new System.Drawing.Size(66, 20);
			this.IPConfigButton.TabIndex = 52;
			this.IPConfigButton.Text = "IP Config";
			this.IPConfigButton.Click += new System.EventHandler(this.IPConfigButton_Click);
			// 
			// SettingsButton
			// 
			this.SettingsButton.Location = new System.Drawing.Point(87, 270);
			this.SettingsButton.Name = "SettingsButton";
			this.SettingsButton.Size = new System.Drawing.Size(66, 20);
			this.SettingsButton.TabIndex = 61;
			this.SettingsButton.Text = "Settings";
			this.SettingsButton.Click += new System.EventHandler(this.SettingsButton_Click);
			// 
			// MainStatus
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.ClientSize = new System.Drawing.Size(240, 305);
			this.Controls.Add(this.SettingsButton);
			this.Controls.Add(this.IPConfigButton);
			this.Controls.Add(this.DisableButton);
			this.Controls.Add(this.EnableButton);
			this.Controls.Add(this.ExitButton);
			this.Controls.Add(this.PowerButton);
			this.Controls.Add(this.ConfigList);
			this.Controls.Add(this.ConnectButton);
			this.Controls.Add(this.DisconnectButton);
			this.Controls.Add(this.AddButton);
			this.Controls.Add(this.ModifyButton);
			this.Controls.Add(this.DeleteButton);
			this.Controls.Add(this.ScanButton);
			this.Controls.Add(this.ImportButton);
			this.Controls.Add(this.ExportButton);
			this.Controls.Add(this.ChannelLabel);
			this.Controls.Add(this.RSSILabel);
			this.Controls.Add(this.ChannelTextBox);
			this.Controls.Add(this.RSSITextBox);
			this.Controls.Add(this.StateLabel);
			this.Controls.Add(this.SSIDLabel);
			this.Controls.Add(this.BSSIDLabel);
			this.Controls.Add(this.EncyptionLabel);
			this.Controls.Add(this.AuthenticationLabel);
			this.Controls.Add(this.IpAddressLabel);
			this.Controls.Add(this.StateTextBox);
			this.Controls.Add(this.SSIDTextBox);
			this.Controls.Add(this.BSSIDTextBox);
			this.Controls.Add(this.EncryptionTextBox);
			this.Controls.Add(this.AuthenticationTextBox);
			this.Controls.Add(this.IpAddressTextBox);
			this.Name = "MainStatus";
			this.Text = "DORBENORSample";
			this.Load += new System.EventHandler(this.MainStatus_Load);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Only builds the controls; the SDK and the timer are set up later, in MainStatus_Load.
		/// </summary>
		public MainStatus()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// handler for form load event
		/// Create PWSSDK instance
		/// Display current setting
		/// </summary>
		/// <param name="sender">form handler</param>
		/// <param name="e">event parameter pointer</param>
		private void MainStatus_Load(object sender, System.EventArgs e)
		{
			// Order matters here: sdk must exist before PowerStateCheck, UpdateStatus and
			// UpdateConfigList call into it, and the timer is enabled last so its first tick finds
			// everything in place.
			sdk = new PWCSDK();
			if( sdk == null )
			{
				return;
			}
			// Initial value of the shared profile structure that the add path marshals.
			DORBENOR_Config= new DORBENOR_CONFIG();

			PowerStateCheck();

			UpdateStatus();

			UpdateConfigList();

			timer1.Interval = 1000;
			timer1.Enabled = true;

		}

		/// <summary>
		/// function to check power state
		/// </summary>
		/// <returns> Power State </returns>
		private int PowerStateCheck()
		{
			// If the SDK call fails, the method returns 0 and leaves the button text as it was.
			// PowerButton_Click then treats that 0 as off and requests state 1.
			int PowerState = 0;
			// Four bytes receive the Int32 that the SDK writes.
			IntPtr Param = Marshal.AllocHGlobal(4);
			if( sdk.aDORBENOR_GetPowerState( Param ) )
			{
				PowerState = Marshal.ReadInt32( Param );
				// Only 1 is shown as on; every other value is shown as off.
				if( PowerState == 1 )
				{
					PowerButton.Text = "WiFi On";
				}
				else
				{
					PowerButton.Text = "WiFi Off";
				}

			}
			Marshal.FreeHGlobal(Param);
			return PowerState;
		}
		
		/// <summary>
		/// function to display current network status
		/// </summary>
		/// <returns> true:success false:failed </returns>
		private bool UpdateStatus()
		{
			// Called at load and on every timer tick. If the SDK call fails, the text boxes keep
			// their previous contents.
			DORBENOR_WIFI_STATUS psd = new DORBENOR_WIFI_STATUS();

			// The buffer size comes from the managed layout of DORBENOR_WIFI_STATUS, so that layout
			// must match what the SDK writes.
			int StructureSize = Marshal.SizeOf(psd);
			IntPtr Param = Marshal.AllocHGlobal(StructureSize);

			if( sdk.aDORBENOR_GetCurrentState( Param ) )
			{
				psd = (DORBENOR_WIFI_STATUS) Marshal.PtrToStructure(Param, typeof(DORBENOR_WIFI_STATUS));

				StateTextBox.Text = psd.status;
				SSIDTextBox.Text = psd.ssid;
				BSSIDTextBox.Text = psd.bssid;
				EncryptionTextBox.Text = psd.encryption;
				AuthenticationTextBox.Text = psd.authentication;
				IpAddressTextBox.Text = psd.ipaddress;
				RSSITextBox.Text = psd.rssi;
				ChannelTextBox.Text = psd.channel;
			}
			Marshal.FreeHGlobal(Param);
			// Returns true whether or not the SDK read succeeded.
			return true;
		}
		
		/// <summary>
		/// function to Update Config List in selectionbox
		/// </summary>
		/// <returns> true:success false:failed </returns>
		public bool UpdateConfigList()
		{
			IntPtr config_count = Marshal.AllocHGlobal(4);
			// The count read from this buffer sets how many SDK indexes the loop below queries.
			sdk.aDORBENOR_GetConfigCount( config_count );
			int count = Marshal.ReadInt32( config_count );
			Marshal.FreeHGlobal(config_count);

			// One 64-byte buffer is reused for every profile name, and each name is read back as a
			// null-terminated Unicode string.
			IntPtr profilename = Marshal.AllocHGlobal(64);
			ConfigList.Items.Clear();
			// Default is always entry 0, and indexes with a non-positive state are skipped. So
			// list position i+1 need not match SDK index i. The handlers guard index 0 so that
			// Default never reaches the SDK.
			ConfigList.Items.Add("Default");

			for(int	i = 0; i < count; i++)
			{
				int profileState;
				profileState = sdk.aDORBENOR_GetConfigByIndex(profilename, i);
				// Indexes that return 0 or less are left out of the list.
				if (profileState > 0)
				{
					// Return values 1 and 2 append a marker to the displayed name.
					// SelectedProfileName strips it again before the name goes to the SDK.
					if(profileState ==1)
						ConfigList.Items.Add(Marshal.PtrToStringUni(profilename)+" $");
					else if(profileState == 2)
						ConfigList.Items.Add(Marshal.PtrToStringUni(profilename)+" #");
					else
						ConfigList.Items.Add(Marshal.PtrToStringUni(profilename));
				}
			}
			// The selection returns to Default after every rebuild, so any handler that refreshes
			// the list also drops the user's choice.
			ConfigList.SelectedIndex = 0;

			Marshal.FreeHGlobal(profilename);

			return true;
		}

		/// <summary>
		/// function to get the selected profile's name without the " $" or " #" marker
		/// </summary>
		/// <returns> profile name </returns>
		private string SelectedProfileName()
		{
			// Uses the combo text and removes two characters only for the two suffixes that
			// UpdateConfigList adds. For example, "Home $" becomes "Home" and "Home" stays
			// unchanged. A stored name that itself ends in " $" or " #" is shortened as well.
			string text = ConfigList.Text;
			return text.EndsWith(" $") || text.EndsWith(" #") ? text.Substring(0, text.Length - 2) : text;
		}

		/// <summary>
		/// hanlder for timer event
		/// </summary>
		/// <param name="sender">form hanlder</param>
		/// <param name="e">event parameter pointer</param>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			UpdateStatus();
		}

		/// <summary>
		/// handler for connect button click event
		/// </summary>
		/// <param name="sender">form hanlder</param>
		/// <param name="e">event parameter pointer</param>
		private void ConnectButton_Click(object sender, System.EventArgs e)
		{
			// Index 0 is the Default placeholder, which has no SDK profile, so nothing is
			// activated for it.
			int idx = ConfigList.SelectedIndex;
			if(idx == 0)
			{
				return;
			}
			string SelectProfileName = SelectedProfileName();
			// The SDK takes profile names as BSTRs, and each one is freed right after the call.
			IntPtr profilename = Marshal.StringToBSTR(SelectProfileName);
			sdk.aDORBENOR_ActivateConfig( profilename );
			Marshal.FreeBSTR(profilename);
		}

		/// <summary>
		/// handler for disconnect button click event
		/// </summary>
		/// <param name="sender">form hanlder</param>
		/// <param name="e">event parameter pointer</param>
		/// <returns> void </returns>
		private void DisconnectButton_Click(object sender, System.EventArgs e)
		{
			// Runs whatever entry is currently selected.
			sdk.aDORBENOR_DeactivateConfig();
		}

		/// <summary>
		/// function to add new config 
		/// </summary>
		/// <returns> void </returns>
		private void AddConfig()
		{
			int StructureSize;
			// The buffer size follows the managed layout of DORBENOR_CONFIG. StructureToPtr with
			// false copies into fresh memory without freeing any earlier contents.
			StructureSize = Marshal.SizeOf(DORBENOR_Config);
			IntPtr Buffer = Marshal.AllocHGlobal(StructureSize);
			System.Runtime.InteropServices.Marshal.StructureToPtr(DORBENOR_Config, Buffer, false);

			sdk.aDORBENOR_CreateConfig( Buffer );

			Marshal.FreeHGlobal(Buffer);
		}

		/// <summary>
		/// function to Modify Config Attribute 
		/// </summary>
		/// <param name="SelectConfig">Current selected config name </param>
		/// <returns> void </returns>
		private void ModifyConfig( String SelectConfig )
		{
			// Sends the shared DORBENOR_Config, as the dialog left it, under the name the caller
			// read before the dialog opened.
			int StructureSize;
			StructureSize = Marshal.SizeOf(DORBENOR_Config);
			IntPtr profilename = Marshal.StringToBSTR( SelectConfig );

			IntPtr Buffer = Marshal.AllocHGlobal(StructureSize);
			System.Runtime.InteropServices.Marshal.StructureToPtr(DORBENOR_Config, Buffer, false);

			sdk.aDORBENOR_ModifyConfig(profilename, Buffer);

			Marshal.FreeHGlobal(Buffer);
			Marshal.FreeBSTR(profilename);
		}

		/// <summary>
		/// handler for add button click event
		/// </summary>
		/// <param name="sender">form hanlder</param>
		/// <param name="e">event parameter pointer</param>
		/// <returns> void </returns>
		private void AddButton_Click(object sender, System.EventArgs e)
		{
			ConfigDialog Dlg;
			Dlg = new ConfigDialog(this);

			if(Dlg.ShowDialog() == DialogResult.OK)
			{
				// AddConfig marshals DORBENOR_Config exactly as it stands once the dialog has closed
				// with OK.
				AddConfig();
				UpdateConfigList();
			}
			// The dialog is disposed on either result, because a form shown with ShowDialog is not
			// disposed when it closes.
			Dlg.Dispose();
		}

		/// <summary>
		/// handler for modify button click event
		/// </summary>
		/// <param name="sender">form hanlder</param>
		/// <param name="e">event parameter pointer</param>
		/// <returns> void </returns>
		private void ModifyButton_Click(object sender, System.EventArgs e)
		{
			int idx = ConfigList.SelectedIndex;
			if(idx == 0)
			{
				return;
			}
			string SelectProfileName = SelectedProfileName();
			IntPtr profilename = Marshal.StringToBSTR(SelectProfileName);
			int StructureSize;
			StructureSize = Marshal.SizeOf(DORBENOR_Config);

			IntPtr Buffer = Marshal.AllocHGlobal(StructureSize);

			// The buffer receives the stored profile and is copied into DORBENOR_Config. The dialog
			// edits that copy, and ModifyConfig writes it back.
			sdk.aDORBENOR_GetConfig(profilename, Buffer);

			DORBENOR_Config = (DORBENOR_CONFIG) Marshal.PtrToStructure(Buffer, typeof(DORBENOR_CONFIG));

			ConfigDialog Dlg;
			// Unlike the add path, this overload receives the copy just loaded from the SDK.
			Dlg = new ConfigDialog(this,DORBENOR_Config);
			
			if(Dlg.ShowDialog() == DialogResult.OK)
			{
				// Uses the name captured before the dialog opened. UpdateConfigList runs
				// afterwards and resets the selection to Default.
				ModifyConfig( SelectProfileName );
				UpdateConfigList();
			}
			Dlg.Dispose();

			// The buffer is freed whether or not the dialog was accepted. ModifyConfig marshals
			// DORBENOR_Config into its own buffer.
			Marshal.FreeHGlobal(Buffer);
			Marshal.FreeBSTR(profilename);
		}

		/// <summary>
		/// handler for delete button click event
		/// </summary>
		/// <param name="sender">form hanlder</param>
		/// <param name="e">event parameter pointer</param>
		/// <returns> void </returns>
		private void DeleteButton_Click(object sender, System.EventArgs e)
		{
			int idx = ConfigList.SelectedIndex;
			if(idx == 0)
			{
				return;
			}
			string SelectProfileName = SelectedProfileName();
			IntPtr profilename = Marshal.StringToBSTR(SelectProfileName);
			sdk.aDORBENOR_DeleteConfig(profilename);
			Marshal.FreeBSTR(profilename);
			// Rebuilding the list removes the deleted entry and selects Default again.
			UpdateConfigList();
		}

		/// <summary>
		/// handler for device scan button click event
		/// </summary>
		/// <param name="sender">form hanlder</param>
		/// <param name="e">event parameter pointer</param>
		/// <returns> void </returns>
		private void ScanButton_Click(object sender, System.EventArgs e)
		{
			ScanDialog Dlg;
			// The scan dialog creates its own PWCSDK and runs the scan in its load handler.
			Dlg = new ScanDialog();
			
	  		Dlg.ShowDialog();
			Dlg.Dispose();
			

		}

		/// <summary>
		/// handler for import button click event
		/// </summary>
		/// <param name="sender">form hanlder</param>
		/// <param name="e">event parameter pointer</param>
		/// <returns> void </returns>
		private void ImportButton_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog openFileDialog1 = new OpenFileDialog();
			// Holds the chosen path. Cancelling returns before any SDK call or list refresh.
			string filename="";
		    // A device-rooted path with a leading backslash, as Windows CE uses.
		    openFileDialog1.InitialDirectory = @"\My Documents\";

			openFileDialog1.Filter = "pro files (*.pro)|*.pro|All files (*.*)|*.*" ;
			// FilterIndex is 1-based, so 1 selects the .pro filter.
			openFileDialog1.FilterIndex = 1;

			if(openFileDialog1.ShowDialog()==DialogResult.OK)
			{
				filename = openFileDialog1.FileName;
				DEBUGMSG("open file name : "+filename+"\r\n");
			}
			else
			{
				return;
			}
			IntPtr pfilename = Marshal.StringToBSTR(filename);
			
			sdk.aDORBENOR_ImportConfig(pfilename);
			Marshal.FreeBSTR(pfilename);

			UpdateConfigList();
		}

		/// <summary>
		/// handler for export button click event
		/// </summary>
		/// <param name="sender">form hanlder</param>
		/// <param name="e">event parameter pointer</param>
		/// <returns> void </returns>
		private void ExportButton_Click(object sender, System.EventArgs e)
		{
			int idx = ConfigList.SelectedIndex;
			if(idx == 0)
			{
				return;
			}
			string SelectProfileName = SelectedProfileName();
			IntPtr profilename = Marshal.StringToBSTR(SelectProfileName);
			IntPtr path = (IntPtr)0;
			sdk.aDORBENOR_ExportConfig(profilename, path);
			Marshal.FreeBSTR(profilename);

		}

		/// <summary>
		/// handler for power button click event
		/// </summary>
		/// <param name="sender">form hanlder</param>
		/// <param name="e">event parameter pointer</param>
		/// <returns> void </returns>
		private void PowerButton_Click(object sender, System.EventArgs e)
		{
			// Reads the current state first, so the toggle follows what the SDK reports: 1 becomes
			// 0, and anything else becomes 1.
			int PowerState = PowerStateCheck();
			
			if( PowerState == 1 )
			{
				PowerState = 0;
			}
			else
			{
				PowerState = 1;
			}

			sdk.aDORBENOR_SetPowerState(PowerState);
			// Reads the state again so the button text matches what the SDK now reports.
			PowerStateCheck();
		}

		/// <summary>
		/// handler for exit button click event
		/// </summary>
		/// <param name="sender">form hanlder</param>
		/// <param name="e">event parameter pointer</param>
		/// <returns> void </returns>
		private void ExitButton_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// handler for enable button click event
		/// </summary>
		/// <param name="sender">form hanlder</param>
		/// <param name="e">event parameter pointer</param>
		/// <returns> void </returns>
		private void EnableButton_Click(object sender, System.EventArgs e)
		{
			int idx = ConfigList.SelectedIndex;
			if(idx == 0)
			{
				return;
			}
			string SelectProfileName = SelectedProfileName();
			IntPtr profilename = Marshal.StringToBSTR(SelectProfileName);
			// The second argument 1 enables; DisableButton_Click passes 0. The list is rebuilt so
			// each entry's suffix reflects the state GetConfigByIndex now returns.
			sdk.aDORBENOR_AutoProfileEnableConfig(profilename, 1);
			Marshal.FreeBSTR(profilename);
			UpdateConfigList();
		}

		/// <summary>
		/// handler for disable button click event
		/// </summary>
		/// <param name="sender">form hanlder</param>
		/// <param name="e">event parameter pointer</param>
		/// <returns> void </returns>
		private void DisableButton_Click(object sender, System.EventArgs e)
		{
			int idx = ConfigList.SelectedIndex;
			if(idx == 0)
			{
				return;
			}
			string SelectProfileName = SelectedProfileName();
			IntPtr profilename = Marshal.StringToBSTR(SelectProfileName);
			sdk.aDORBENOR_AutoProfileEnableConfig(profilename, 0);
			Marshal.FreeBSTR(profilename);
			UpdateConfigList();
		}

		/// <summary>
		/// Opens the IP configuration dialog modally and disposes it after it closes.
		/// </summary>
		private void IPConfigButton_Click(object sender, EventArgs e)
		{
			IPConfigDialog Dlg;
			Dlg = new IPConfigDialog();

			Dlg.ShowDialog();
			Dlg.Dispose();
		}

		/// <summary>
		/// Opens the settings dialog modally and disposes it after it closes.
		/// </summary>
		private void SettingsButton_Click(object sender, System.EventArgs e)
		{
			SettingsDialog Dlg;
			Dlg = new SettingsDialog();

			Dlg.ShowDialog();
			Dlg.Dispose();
		}


	}
}
