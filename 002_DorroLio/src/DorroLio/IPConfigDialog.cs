/*
 * Reads and writes one IP setting through PWCSDK. Load creates the SDK object, fetches a
 * DORBENOR_IPADDRESS into an unmanaged buffer and fills the controls only when the call succeeds.
 * OK builds a fresh structure from the controls, marshals it out, passes it to the setter and
 * closes with OK. The sdk field links the two handlers, so OK depends on Load having run.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace DorroLio
{
    /// <summary>
    /// IP address dialog: DHCP or a static address, mask, gateway and DNS
    /// </summary>
    public class IPConfigDialog : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.CheckBox DHCPCheckBox;
        private System.Windows.Forms.Label IPLabel;
        private System.Windows.Forms.TextBox IPTextBox;
        private System.Windows.Forms.Label MaskLabel;
        private System.Windows.Forms.TextBox MaskTextBox;
        private System.Windows.Forms.Label GatewayLabel;
        private System.Windows.Forms.TextBox GatewayTextBox;
        private System.Windows.Forms.Label DNSLabel;
        private System.Windows.Forms.TextBox DNSTextBox;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Button CancelDlgButton;
        /// <summary>
        /// Created in Load and reused by OKButton_Click.
        /// </summary>
        private PWCSDK sdk;

        public IPConfigDialog()
        {
            InitializeComponent();
        }

        private void IPConfigDialog_Load(object sender, EventArgs e)
        {
            sdk = new PWCSDK();
            if(sdk == null)
            {
                return;
            }

            // The buffer is sized to the marshalled layout, not the managed one.
            int structsize = Marshal.SizeOf(typeof(DORBENOR_IPADDRESS));
            IntPtr Param = Marshal.AllocHGlobal(structsize);
            // On failure the controls keep their designer defaults: DHCP unchecked and all boxes
            // empty.
            if (sdk.aDORBENOR_GetSpecificIPAddress(Param))
            {
                DORBENOR_IPADDRESS ip = (DORBENOR_IPADDRESS)Marshal.PtrToStructure(Param, typeof(DORBENOR_IPADDRESS));
                // Any nonzero value counts as enabled.
                DHCPCheckBox.Checked = ip.dhcpenable != 0;
                IPTextBox.Text = ip.ipaddress;
                MaskTextBox.Text = ip.subnetmask;
                GatewayTextBox.Text = ip.gateway;
                DNSTextBox.Text = ip.dns;
            }
            Marshal.FreeHGlobal(Param);
        }

        /// <summary>
        /// Writes the shown settings to the SDK and closes the dialog.
        /// </summary>
        private void OKButton_Click(object sender, EventArgs e)
        {
            DORBENOR_IPADDRESS ip = new DORBENOR_IPADDRESS();
            // Written back as exactly 1 or 0.
            ip.dhcpenable = DHCPCheckBox.Checked ? 1 : 0;
            ip.ipaddress = IPTextBox.Text;
            ip.subnetmask = MaskTextBox.Text;
            ip.gateway = GatewayTextBox.Text;
            ip.dns = DNSTextBox.Text;

            IntPtr Param = Marshal.AllocHGlobal(Marshal.SizeOf(ip));
            // Passes false because the buffer is fresh and holds no earlier structure whose fields
            // would need freeing.
            Marshal.StructureToPtr(ip, Param, false);
            sdk.aDORBENOR_SetSpecificIPAddress(Param);
            Marshal.FreeHGlobal(Param);

            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows From's Project controls

        /// <summary>
        /// Wires IPConfigDialog_Load, the only place the controls are filled and sdk is set.
        /// </summary>
        private void InitializeComponent()
        {
            this.DHCPCheckBox = new System.Windows.Forms.CheckBox();
            this.IPLabel = new System.Windows.Forms.Label();
            this.IPTextBox = new System.Windows.Forms.TextBox();
            this.MaskLabel = new System.Windows.Forms.Label();
            this.MaskTextBox = new System.Windows.Forms.TextBox();
            this.GatewayLabel = new System.Windows.Forms.Label();
            this.GatewayTextBox = new System.Windows.Forms.TextBox();
            this.DNSLabel = new System.Windows.Forms.Label();
            this.DNSTextBox = new System.Windows.Forms.TextBox();
            this.OKButton = new System.Windows.Forms.Button();
            this.CancelDlgButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // DHCPCheckBox
            // 
            this.DHCPCheckBox.Location = new System.Drawing.Point(9, 12);
            this.DHCPCheckBox.Name = "DHCPCheckBox";
            this.DHCPCheckBox.Size = new System.Drawing.Size(200, 20);
            this.DHCPCheckBox.TabIndex = 0;
            this.DHCPCheckBox.Text = "Obtain address by DHCP";
            // 
            // IPLabel
            // 
            this.IPLabel.Location = new System.Drawing.Point(9, 47);
            this.IPLabel.Name = "IPLabel";
            this.IPLabel.Size = new System.Drawing.Size(70, 20);
            this.IPLabel.Text = "IP address:";
            // 
            // IPTextBox
            // 
            this.IPTextBox.Location = new System.Drawing.Point(85, 44);
            this.IPTextBox.Name = "IPTextBox";
            this.IPTextBox.Size = new System.Drawing.Size(140, 23);
            this.IPTextBox.TabIndex = 1;
            // 
            // MaskLabel
            // 
            this.MaskLabel.Location = new System.Drawing.Point(9, 76);
            this.MaskLabel.Name = "MaskLabel";
            this.MaskLabel.Size = new System.Drawing.Size(70, 20);
            this.MaskLabel.Text = "Subnet:";
            // 
            // MaskTextBox
            // 
            this.MaskTextBox.Location = new System.Drawing.Point(85, 73);
            this.MaskTextBox.Name = "MaskTextBox";
            this.MaskTextBox.Size = new System.Drawing.Size(140, 23);
            this.MaskTextBox.TabIndex = 2;
            // 
            // GatewayLabel
            // 
            this.GatewayLabel.Location = new System.Drawing.Point(9, 105);
            this.GatewayLabel.Name = "GatewayLabel";
            this.GatewayLabel.Size = new System.Drawing.Size(70, 20);
            this.GatewayLabel.Text = "Gateway:";
            // 
            // GatewayTextBox
            // 
            this.GatewayTextBox.Location = new System.Drawing.Point(85, 102);
            this.GatewayTextBox.Name = "GatewayTextBox";
            this.GatewayTextBox.Size = new System.Drawing.Size(140, 23);
            this.GatewayTextBox.TabIndex = 3;
            // 
            // DNSLabel
            // 
            this.DNSLabel.Location = new System.Drawing.Point(9, 134);
            this.DNSLabel.Name = "DNSLabel";
            this.DNSLabel.Size = new System.Drawing.Size(70, 20);
            this.DNSLabel.Text = "DNS:";
            // 
            // DNSTextBox
            // 
            this.DNSTextBox.Location = new System.Drawing.Point(85, 131);
            this.DNSTextBox.Name = "DNSTextBox";
            this.DNSTextBox.Size = new System.Drawing.Size(140, 23);
            this.DNSTextBox.TabIndex = 4;
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(74, 225);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(72, 23);
            this.OKButton.TabIndex = 5;
            this.OKButton.Text = "OK";
            this.OKButton.Click += new EventHandler(this.OKButton_Click);
            // 
            // CancelDlgButton
            // 
            this.CancelDlgButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelDlgButton.Location = new System.Drawing.Point(153, 225);
            this.CancelDlgButton.Name = "CancelDlgButton";
            this.CancelDlgButton.Size = new System.Drawing.Size(72, 23);
            this.CancelDlgButton.TabIndex = 6;
            this.CancelDlgButton.Text = "Cancel";
            //
            // IPConfigDialog
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.DHCPCheckBox);
            this.Controls.Add(this.IPLabel);
            this.Controls.Add(this.IPTextBox);
            this.Controls.Add(this.MaskLabel);
            this.Controls.Add(this.MaskTextBox);
            this.Controls.Add(this.GatewayLabel);
            this.Controls.Add(this.GatewayTextBox);
            this.Controls.Add(this.DNSLabel);
            this.Controls.Add(this.DNSTextBox);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.CancelDlgButton);
            this.Name = "IPConfigDialog";
            this.Text = "IPConfigDialog";
            this.Load += new System.EventHandler(this.IPConfigDialog_Load);

            this.ResumeLayout(false);

        }
        #endregion
    }
}
