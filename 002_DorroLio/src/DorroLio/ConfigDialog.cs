/*
 * Edits one wireless profile in place. The constructor copies each field of the given
 * DORBENOR_CONFIG into a control, the authentication handler rebuilds the encryption list whenever
 * the authentication changes, and OK copies every control back into that same config object before
 * handing it to the owner. Cancel closes through its button's DialogResult and never writes to the
 * owner. Combo positions are stored as the values, so the designer's item order is part of the
 * stored format.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DorroLio
{
	/// <summary>
	/// Profile dialog for Add and Modify: fills a DORBENOR_CONFIG and, on OK, writes it into the
	/// owner's DORBENOR_Config. Each combo box's item position is the enum value stored.
	/// </summary>
	public class ConfigDialog : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private Label SSIDLabel;
		private TextBox SSIDTextBox;
		private Label AuthLabel;
		private ComboBox AuthCombo;
		private Label EncrLabel;
		private ComboBox EncrCombo;
		private Label Key1Label;
		private TextBox Key1TextBox;
		private Label Key2Label;
		private TextBox Key2TextBox;
		private Label Key3Label;
		private TextBox Key3TextBox;
		private Label Key4Label;
		private TextBox Key4TextBox;
		private Label KeyIndexLabel;
		private ComboBox KeyIndexCombo;
		private Label PSKLabel;
		private TextBox PSKTextBox;
		private Label EAPTypeLabel;
		private ComboBox EAPTypeCombo;
		private Label IdentityLabel;
		private TextBox IdentityTextBox;
		private Label AnonIdLabel;
		private TextBox AnonIdTextBox;
		private Label PasswordLabel;
		private TextBox PasswordTextBox;
		private CheckBox CaVerifyCheckBox;
		private Label CaCertTypeLabel;
		private ComboBox CaCertTypeCombo;
		private Label CaCertPathLabel;
		private TextBox CaCertPathTextBox;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.Button CancelDlgButton;
		/// <summary>
		/// Receives the edited profile only in OKButton_Click.
		/// </summary>
		private MainStatus owner;
		/// <summary>
		/// The profile being edited; fields the dialog does not show keep their values.
		/// </summary>
		private DORBENOR_CONFIG config;

		/// <summary>
		/// Add: starts from an empty profile
		/// </summary>
		public ConfigDialog(MainStatus owner) : this(owner, new DORBENOR_CONFIG())
		{
		}

		/// <summary>
		/// Modify: starts from the given profile
		/// </summary>
		public ConfigDialog(MainStatus owner, DORBENOR_CONFIG config)
		{
			// Must run first, because every control field is null until it does.
			InitializeComponent();
			this.owner = owner;
			this.config = config;

			SSIDTextBox.Text = config.SSID;
			// Setting the authentication refills the encryption list before its index is set.
			AuthCombo.SelectedIndex = config.authentication;
			// Each stored index must lie between -1 and its list's item count minus one, or
			// setting SelectedIndex throws; for the encryption that count depends on the
			// authentication just set.
			EncrCombo.SelectedIndex = config.encryption;
			Key1TextBox.Text = config.WEP_Key1;
			Key2TextBox.Text = config.WEP_Key2;
			Key3TextBox.Text = config.WEP_Key3;
			Key4TextBox.Text = config.WEP_Key4;
			KeyIndexCombo.SelectedIndex = config.WEP_index;
			PSKTextBox.Text = config.psk;
			EAPTypeCombo.SelectedIndex = config.eapinfo.EAPType;
			IdentityTextBox.Text = config.eapinfo.identity;
			AnonIdTextBox.Text = config.eapinfo.anonyId;
			PasswordTextBox.Text = config.eapinfo.Password;
			CaVerifyCheckBox.Checked = config.eapinfo.CaVerify;
			CaCertTypeCombo.SelectedIndex = config.eapinfo.CaCertType;
			CaCertPathTextBox.Text = config.eapinfo.CaCertFilePath;
		}

		/// <summary>
		/// handler for authentication change: lists the encryptions that fit it
		/// (ENCR_WPAS, ENCR_CCKMS or ENCR_WEPS)
		/// </summary>
		private void AuthCombo_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Clearing the items also drops the selection, so the old encryption never survives an
			// authentication change.
			EncrCombo.Items.Clear();
			// The cast assumes AuthCombo's positions equal the AUTH_MODES values; any position not
			// named below, including -1, falls to the default list.
			switch ((AUTH_MODES)AuthCombo.SelectedIndex)
			{
				case AUTH_MODES.AUTH_MODE_WPA_PSK:
				case AUTH_MODES.AUTH_MODE_WPA_EAP:
				case AUTH_MODES.AUTH_MODE_WPA2_PSK:
				case AUTH_MODES.AUTH_MODE_WPA2_EAP:
					EncrCombo.Items.AddRange(new object[] { "TKIP", "CCMP", "TKIP+CCMP" });
					break;
				case AUTH_MODES.AUTH_MODE_WPA_CCKM:
				case AUTH_MODES.AUTH_MODE_WPA2_CCKM:
					EncrCombo.Items.AddRange(new object[] { "WEP", "CKIP", "CMIC", "CKIP+CMIC", "TKIP", "CCMP", "TKIP+CCMP" });
					break;
				default:
					EncrCombo.Items.AddRange(new object[] { "None", "WEP" });
					break;
			}
			// Every change picks the first entry, e.g. TKIP for WPA2-PSK, or None for the default
			// list.
			EncrCombo.SelectedIndex = 0;
		}

		/// <summary>
		/// handler for OK button click event: writes the profile into the owner
		/// </summary>
		private void OKButton_Click(object sender, EventArgs e)
		{
			config.SSID = SSIDTextBox.Text;
			config.authentication = AuthCombo.SelectedIndex;
			// Saved as a position within the filtered list, so 1 means CCMP under WPA-PSK but WEP
			// under the default list.
			config.encryption = EncrCombo.SelectedIndex;
			config.WEP_Key1 = Key1TextBox.Text;
			config.WEP_Key2 = Key2TextBox.Text;
			config.WEP_Key3 = Key3TextBox.Text;
			config.WEP_Key4 = Key4TextBox.Text;
			config.WEP_index = KeyIndexCombo.SelectedIndex;
			config.psk = PSKTextBox.Text;
			config.eapinfo.EAPType = EAPTypeCombo.SelectedIndex;
			config.eapinfo.identity = IdentityTextBox.Text;
			config.eapinfo.anonyId = AnonIdTextBox.Text;
			config.eapinfo.Password = PasswordTextBox.Text;
			config.eapinfo.CaVerify = CaVerifyCheckBox.Checked;
			config.eapinfo.CaCertType = CaCertTypeCombo.SelectedIndex;
			config.eapinfo.CaCertFilePath = CaCertPathTextBox.Text;

			owner.DORBENOR_Config = config;
			// Setting DialogResult closes the modal dialog with OK.
			DialogResult = DialogResult.OK;
		}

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
		/// The client area is 268 high while the buttons sit at 424, so AutoScroll is what makes
		/// the lower fields reachable.
		/// </summary>
		private void InitializeComponent()
		{
			this.SSIDLabel = new System.Windows.Forms.Label();
			this.SSIDTextBox = new System.Windows.Forms.TextBox();
			this.AuthLabel = new System.Windows.Forms.Label();
			this.AuthCombo = new System.Windows.Forms.ComboBox();
			this.EncrLabel = new System.Windows.Forms.Label();
			this.EncrCombo = new System.Windows.Forms.ComboBox();
			this.Key1Label = new System.Windows.Forms.Label();
			this.Key1TextBox = new System.Windows.Forms.TextBox();
			this.Key2Label = new System.Windows.Forms.Label();
			this.Key2TextBox = new System.Windows.Forms.TextBox();
			this.Key3Label = new System.Windows.Forms.Label();
			this.Key3TextBox = new System.Windows.Forms.TextBox();
			this.Key4Label = new System.Windows.Forms.Label();
			this.Key4TextBox = new System.Windows.Forms.TextBox();
			this.KeyIndexLabel = new System.Windows.Forms.Label();
			this.KeyIndexCombo = new System.Windows.Forms.ComboBox();
			this.PSKLabel = new System.Windows.Forms.Label();
			this.PSKTextBox = new System.Windows.Forms.TextBox();
			this.EAPTypeLabel = new System.Windows.Forms.Label();
			this.EAPTypeCombo = new System.Windows.Forms.ComboBox();
			this.IdentityLabel = new System.Windows.Forms.Label();
			this.IdentityTextBox = new System.Windows.Forms.TextBox();
			this.AnonIdLabel = new System.Windows.Forms.Label();
			this.AnonIdTextBox = new System.Windows.Forms.TextBox();
			this.PasswordLabel = new System.Windows.Forms.Label();
			this.PasswordTextBox = new System.Windows.Forms.TextBox();
			this.CaVerifyCheckBox = new System.Windows.Forms.CheckBox();
			this.CaCertTypeLabel = new System.Windows.Forms.Label();
			this.CaCertTypeCombo = new System.Windows.Forms.ComboBox();
			this.CaCertPathLabel = new System.Windows.Forms.Label();
			this.CaCertPathTextBox = new System.Windows.Forms.TextBox();
			this.OKButton = new System.Windows.Forms.Button();
			this.CancelDlgButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// SSIDLabel
			// 
			this.SSIDLabel.Location = new System.Drawing.Point(3, 6);
			this.SSIDLabel.Name = "SSIDLabel";
			this.SSIDLabel.Size = new System.Drawing.Size(68, 20);
			this.SSIDLabel.Text = "SSID:";
			// 
			// SSIDTextBox
			// 
			this.SSIDTextBox.Location = new System.Drawing.Point(74, 3);
			this.SSIDTextBox.Name = "SSIDTextBox";
			this.SSIDTextBox.Size = new System.Drawing.Size(146, 23);
			this.SSIDTextBox.TabIndex = 0;
			// 
			// AuthLabel
			// 
			this.AuthLabel.Location = new System.Drawing.Point(3, 32);
			this.AuthLabel.Name = "AuthLabel";
			this.AuthLabel.Size = new System.Drawing.Size(68, 20);
			this.AuthLabel.Text = "Auth:";
			// 
			// AuthCombo
			// 
			this.AuthCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.AuthCombo.Items.AddRange(new object[] { "Open", "Shared", "802.1X", "WPA-PSK", "WPA-EAP", "WPA-CCKM", "WPA2-PSK", "WPA2-EAP", "WPA2-CCKM", "IBSS" });
			this.AuthCombo.Location = new System.Drawing.Point(74, 29);
			this.AuthCombo.Name = "AuthCombo";
			this.AuthCombo.Size = new System.Drawing.Size(146, 23);
			this.AuthCombo.TabIndex = 1;
			this.AuthCombo.SelectedIndexChanged += new System.EventHandler(this.AuthCombo_SelectedIndexChanged);
			// 
			// EncrLabel
			// 
			this.EncrLabel.Location = new System.Drawing.Point(3, 58);
			this.EncrLabel.Name = "EncrLabel";
			this.EncrLabel.Size = new System.Drawing.Size(68, 20);
			this.EncrLabel.Text = "Encr:";
			// 
			// EncrCombo
			// 
			this.EncrCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.EncrCombo.Location = new System.Drawing.Point(74, 55);
			this.EncrCombo.Name = "EncrCombo";
			this.EncrCombo.Size = new System.Drawing.Size(146, 23);
			this.EncrCombo.TabIndex = 2;
			// 
			// Key1Label
			// 
			this.Key1Label.Location = new System.Drawing.Point(3, 84);
			this.Key1Label.Name = "Key1Label";
			this.Key1Label.Size = new System.Drawing.Size(68, 20);
			this.Key1Label.Text = "WEP key 1:";
			// 
			// Key1TextBox
			// 
			this.Key1TextBox.Location = new System.Drawing.Point(74, 81);
			this.Key1TextBox.Name = "Key1TextBox";
			this.Key1TextBox.Size = new System.Drawing.Size(146, 23);
			this.Key1TextBox.TabIndex = 3;
			// 
			// Key2Label
			// 
			this.Key2Label.Location = new System.Drawing.Point(3, 110);
			this.Key2Label.Name = "Key2Label";
			this.Key2Label.Size = new System.Drawing.Size(68, 20);
			this.Key2Label.Text = "WEP key 2:";
			// 
			// Key2TextBox
			// 
			this.Key2TextBox.Location = new System.Drawing.Point(74, 107);
			this.Key2TextBox.Name = "Key2TextBox";
			this.Key2TextBox.Size = new System.Drawing.Size(146, 23);
			this.Key2TextBox.TabIndex = 4;
			// 
			// Key3Label
			// 
			this.Key3Label.Location = new System.Drawing.Point(3, 136);
			this.Key3Label.Name = "Key3Label";
			this.Key3Label.Size = new System.Drawing.Size(68, 20);
			this.Key3Label.Text = "WEP key 3:";
			// 
			// Key3TextBox
			// 
			this.Key3TextBox.Location = new System.Drawing.Point(74, 133);
			this.Key3TextBox.Name = "Key3TextBox";
			this.Key3TextBox.Size = new System.Drawing.Size(146, 23);
			this.Key3TextBox.TabIndex = 5;
			// 
			// Key4Label
			// 
			this.Key4Label.Location = new System.Drawing.Point(3, 162);
			this.Key4Label.Name = "Key4Label";
			this.Key4Label.Size = new System.Drawing.Size(68, 20);
			this.Key4Label.Text = "WEP key 4:";
			// 
			// Key4TextBox
			// 
			this.Key4TextBox.Location = new System.Drawing.Point(74, 159);
			this.Key4TextBox.Name = "Key4TextBox";
			this.Key4TextBox.Size = new System.Drawing.Size(146, 23);
			this.Key4TextBox.TabIndex = 6;
			// 
			// KeyIndexLabel
			// 
			this.KeyIndexLabel.Location = new System.Drawing.Point(3, 188);
			this.KeyIndexLabel.Name = "KeyIndexLabel";
			this.KeyIndexLabel.Size = new System.Drawing.Size(68, 20);
			this.KeyIndexLabel.Text = "Key index:";
			// 
			// KeyIndexCombo
			// 
			this.KeyIndexCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.KeyIndexCombo.Items.AddRange(new object[] { "1", "2", "3", "4" });
			this.KeyIndexCombo.Location = new System.Drawing.Point(74, 185);
			this.KeyIndexCombo.Name = "KeyIndexCombo";
			this.KeyIndexCombo.Size = new System.Drawing.Size(50, 23);
			this.KeyIndexCombo.TabIndex = 7;
			// 
			// PSKLabel
			// 
			this.PSKLabel.Location = new System.Drawing.Point(3, 214);
			this.PSKLabel.Name = "PSKLabel";
			this.PSKLabel.Size = new System.Drawing.Size(68, 20);
			this.PSKLabel.Text = "PSK:";
			// 
			// PSKTextBox
			// 
			this.PSKTextBox.Location = new System.Drawing.Point(74, 211);
			this.PSKTextBox.Name = "PSKTextBox";
			this.PSKTextBox.Size = new System.Drawing.Size(146, 23);
			this.PSKTextBox.TabIndex = 8;
			// 
			// EAPTypeLabel
			// 
			this.EAPTypeLabel.Location = new System.Drawing.Point(3, 240);
			this.EAPTypeLabel.Name = "EAPTypeLabel";
			this.EAPTypeLabel.Size = new System.Drawing.Size(68, 20);
			this.EAPTypeLabel.Text = "EAP type:";
			// 
			// EAPTypeCombo
			// 
			this.EAPTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.EAPTypeCombo.Items.AddRange(new object[] { "FAST-MSCHAPv2", "FAST-GTC", "FAST-TLS", "LEAP", "PEAPv0-MSCHAPv2", "PEAPv1-MSCHAPv2", "PEAPv1-GTC", "PEAPv1-TLS", "TLS", "TTLS-MD5", "TTLS-MSCHAPv2", "TTLS-GTC" });
			this.EAPTypeCombo.Location = new System.Drawing.Point(74, 237);
			this.EAPTypeCombo.Name = "EAPTypeCombo";
			this.EAPTypeCombo.Size = new System.Drawing.Size(146, 23);
			this.EAPTypeCombo.TabIndex = 9;
			// 
			// IdentityLabel
			// 
			this.IdentityLabel.Location = new System.Drawing.Point(3, 266);
			this.IdentityLabel.Name = "IdentityLabel";
			this.IdentityLabel.Size = new System.Drawing.Size(68, 20);
			this.IdentityLabel.Text = "Identity:";
			// 
			// IdentityTextBox
			// 
			this.IdentityTextBox.Location = new System.Drawing.Point(74, 263);
			this.IdentityTextBox.Name = "IdentityTextBox";
			this.IdentityTextBox.Size = new System.Drawing.Size(146, 23);
			this.IdentityTextBox.TabIndex = 10;
			// 
			// AnonIdLabel
			// 
			this.AnonIdLabel.Location = new System.Drawing.Point(3, 292);
			this.AnonIdLabel.Name = "AnonIdLabel";
			this.AnonIdLabel.Size = new System.Drawing.Size(68, 20);
			this.AnonIdLabel.Text = "Anon. ID:";
			// 
			// AnonIdTextBox
			// 
			this.AnonIdTextBox.Location = new System.Drawing.Point(74, 289);
			this.AnonIdTextBox.Name = "AnonIdTextBox";
			this.AnonIdTextBox.Size = new System.Drawing.Size(146, 23);
			this.AnonIdTextBox.TabIndex = 11;
			// 
			// PasswordLabel
			// 
			this.PasswordLabel.Location = new System.Drawing.Point(3, 318);
			this.PasswordLabel.Name = "PasswordLabel";
			this.PasswordLabel.Size = new System.Drawing.Size(68, 20);
			this.PasswordLabel.Text = "Password:";
			// 
			// PasswordTextBox
			// 
			this.PasswordTextBox.Location = new System.Drawing.Point(74, 315);
			this.PasswordTextBox.Name = "PasswordTextBox";
			this.PasswordTextBox.Size = new System.Drawing.Size(146, 23);
			this.PasswordTextBox.TabIndex = 12;
			// 
			// CaVerifyCheckBox
			// 
			this.CaVerifyCheckBox.Location = new System.Drawing.Point(74, 341);
			this.CaVerifyCheckBox.Name = "CaVerifyCheckBox";
			this.CaVerifyCheckBox.Size = new System.Drawing.Size(146, 20);
			this.CaVerifyCheckBox.TabIndex = 13;
			this.CaVerifyCheckBox.Text = "Verify server CA";
			// 
			// CaCertTypeLabel
			// 
			this.CaCertTypeLabel.Location = new System.Drawing.Point(3, 370);
			this.CaCertTypeLabel.Name = "CaCertTypeLabel";
			this.CaCertTypeLabel.Size = new System.Drawing.Size(68, 20);
			this.CaCertTypeLabel.Text = "CA cert:";
			// 
			// CaCertTypeCombo
			// 
			this.CaCertTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CaCertTypeCombo.Items.AddRange(new object[] { "None", "File", "Store, any", "Store, specific" });
			this.CaCertTypeCombo.Location = new System.Drawing.Point(74, 367);
			this.CaCertTypeCombo.Name = "CaCertTypeCombo";
			this.CaCertTypeCombo.Size = new System.Drawing.Size(146, 23);
			this.CaCertTypeCombo.TabIndex = 14;
			// 
			// CaCertPathLabel
			// 
			this.CaCertPathLabel.Location = new System.Drawing.Point(3, 396);
			this.CaCertPathLabel.Name = "CaCertPathLabel";
			this.CaCertPathLabel.Size = new System.Drawing.Size(68, 20);
			this.CaCertPathLabel.Text = "CA file:";
			// 
			// CaCertPathTextBox
			// 
			this.CaCertPathTextBox.Location = new System.Drawing.Point(74, 393);
			this.CaCertPathTextBox.Name = "CaCertPathTextBox";
			this.CaCertPathTextBox.Size = new System.Drawing.Size(146, 23);
			this.CaCertPathTextBox.TabIndex = 15;
			// 
			// OKButton
			// 
			this.OKButton.Location = new System.Drawing.Point(74, 424);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(66, 23);
			this.OKButton.TabIndex = 16;
			this.OKButton.Text = "OK";
			this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
			// 
			// CancelDlgButton
			// 
			this.CancelDlgButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelDlgButton.Location = new System.Drawing.Point(154, 424);
			this.CancelDlgButton.Name = "CancelDlgButton";
			this.CancelDlgButton.Size = new System.Drawing.Size(66, 23);
			this.CancelDlgButton.TabIndex = 17;
			this.CancelDlgButton.Text = "Cancel";
			// 
			// ConfigDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.SSIDLabel);
			this.Controls.Add(this.SSIDTextBox);
			this.Controls.Add(this.AuthLabel);
			this.Controls.Add(this.AuthCombo);
			this.Controls.Add(this.EncrLabel);
			this.Controls.Add(this.EncrCombo);
			this.Controls.Add(this.Key1Label);
			this.Controls.Add(this.Key1TextBox);
			this.Controls.Add(this.Key2Label);
			this.Controls.Add(this.Key2TextBox);
			this.Controls.Add(this.Key3Label);
			this.Controls.Add(this.Key3TextBox);
			this.Controls.Add(this.Key4Label);
			this.Controls.Add(this.Key4TextBox);
			this.Controls.Add(this.KeyIndexLabel);
			this.Controls.Add(this.KeyIndexCombo);
			this.Controls.Add(this.PSKLabel);
			this.Controls.Add(this.PSKTextBox);
			this.Controls.Add(this.EAPTypeLabel);
			this.Controls.Add(this.EAPTypeCombo);
			this.Controls.Add(this.IdentityLabel);
			this.Controls.Add(this.IdentityTextBox);
			this.Controls.Add(this.AnonIdLabel);
			this.Controls.Add(this.AnonIdTextBox);
			this.Controls.Add(this.PasswordLabel);
			this.Controls.Add(this.PasswordTextBox);
			this.Controls.Add(this.CaVerifyCheckBox);
			this.Controls.Add(this.CaCertTypeLabel);
			this.Controls.Add(this.CaCertTypeCombo);
			this.Controls.Add(this.CaCertPathLabel);
			this.Controls.Add(this.CaCertPathTextBox);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.CancelDlgButton);
			this.Name = "ConfigDialog";
			this.Text = "ConfigDialog";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
