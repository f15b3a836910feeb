/*
 * Lets the user pick one advanced Wi-Fi setting from a list and a value for it from a combo box,
 * then sends that one setting to the native SDK on Commit. Choosing a list row refills the combo
 * with that setting's choices and resets the value index. Choosing a combo value records its index
 * and sets a flag. CommitButton_Click builds a DORBENOR_SETTINGS structure with every field zero
 * except the chosen one, copies it to unmanaged memory, calls DORBENOR_SetAdvancedSettings through
 * PWCSDK and frees the memory. The PWCSDK instance is created in the Load handler, so Commit
 * relies on Load having run first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;

namespace DorroLio
{
    /// <summary>
    /// DLL Advanced settings dialog
    /// </summary>
    public class SettingsDialog : System.Windows.Forms.Form
    {

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Button CommitButton;

        #region Dialog variable
        /// <summary>
        /// Created in SettingsDialog_Load and used by CommitButton_Click to pass the settings block
        /// to the native library.
        /// </summary>
        private PWCSDK sdk;
        private System.Windows.Forms.ListBox SettingsList;
        private System.Windows.Forms.ComboBox SettingsValueCombo;
        #endregion

        #region DLL local variables
        /// <summary>
        /// Row chosen in SettingsList. Rows 0 to 8 map, in list order, to the nine setting fields,
        /// and this index picks which field Commit sets.
        /// </summary>
        private int SettingsListIndex;
        /// <summary>
        /// Zero-based index of the chosen combo value. Commit sends it plus one, so the first entry
        /// goes out as 1. It is reset to 0 on each list change, or to -1 for an unknown row.
        /// </summary>
        private int SettingsComboIndex;
        /// <summary>
        /// Set when the combo selection changes and cleared after every Commit click, so Commit
        /// sends nothing unless a value was chosen since the last click.
        /// </summary>
        private bool SettingsComboCheck;
        #endregion

        #region PWCSDK structure
        /// <summary>
        /// With default sequential layout this marshals as nine 4-byte fields, so Marshal.SizeOf
        /// gives 36 bytes. The field order must match the native settings structure, because the
        /// pointer goes to DORBENOR_SetAdvancedSettings as is.
        /// </summary>
        struct DORBENOR_SETTINGS
        {
            public UInt32 eRoamingTrigger;
            public UInt32 eBGScanTrigger;
            public UInt32 eRoamingInterval;
            public UInt32 eCCXEnable;
            public UInt32 ePowerMode;
            public UInt32 eControl80211d;
            public UInt32 eControl80211h;
            public UInt32 ePreventAutoSuspend;
            public UInt32 eTxPower;

        } 
        #endregion

        /// <summary>
        /// Writes the message to the kernel debug output through coredll.dll. Commit uses it to log
        /// the selected row.
        /// </summary>
        [DllImport("coredll.dll", EntryPoint = "NKDbgPrintfW")]
        private static extern void DEBUGMSG(string message);

        #region Dialog initial
        public SettingsDialog()
        {
            InitializeComponent();
        }

        private void SettingsDialog_Load(object sender, EventArgs e)
        {
            // The PWCSDK constructor calls DORBENOR_Init, so opening the dialog initializes the
            // native library. Whether that worked is kept in sdk.bPWCSDK.
            sdk = new PWCSDK();
            if(sdk == null)
            {
                return;
            }

            // Starts at row 0 with no value chosen, so Commit does nothing until a combo selection
            // happens.
            SettingsListIndex  = 0;
            SettingsComboCheck = false;
        }
        #endregion

        #region Buttom events
        private void SettingsList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when no row is selected, and that falls to the default branch
            // below.
            SettingsListIndex = SettingsList.SelectedIndex;
            SettingsValueCombo.Items.Clear();
            SettingsComboIndex = 0;

            // The choices in each case must stay in the same row order as the SettingsList items
            // in InitializeComponent and the cases in CommitButton_Click, because all three are
            // matched only by index.
            switch( SettingsListIndex )
            {
                // For example, picking "-60dBm" gives combo index 2, which Commit sends as
                // eRoamingTrigger = 3.
                case 0: //RoamingTrigger
                    SettingsValueCombo.Items.Add("-50dBm");
                    SettingsValueCombo.Items.Add("-55dBm");
                    SettingsValueCombo.Items.Add("-60dBm");
                    SettingsValueCombo.Items.Add("-65dBm");
                    SettingsValueCombo.Items.Add("-70dBm");
                    SettingsValueCombo.Items.Add("-75dBm");
                    SettingsValueCombo.Items.Add("-80dBm");
                    SettingsValueCombo.Items.Add("-85dBm");
                    SettingsValueCombo.Items.Add("-90dBm");       
                    break;
                case 1: //BGScanTrigger
                    SettingsValueCombo.Items.Add("-50dBm");
                    SettingsValueCombo.Items.Add("-55dBm");
                    SettingsValueCombo.Items.Add("-60dBm");
                    SettingsValueCombo.Items.Add("-65dBm");
                    SettingsValueCombo.Items.Add("-70dBm");
                    SettingsValueCombo.Items.Add("-75dBm");
                    SettingsValueCombo.Items.Add("-80dBm");
                    SettingsValueCombo.Items.Add("-85dBm");
                    SettingsValueCombo.Items.Add("-90dBm");               
                    break;
                // Sixteen choices, so Commit sends 1 to 16. "10 Sec" is index 5 and goes out as 6.
                case 2: //RoamingInterval
                    SettingsValueCombo.Items.Add("1 Sec");
                    SettingsValueCombo.Items.Add("2 Sec");
                    SettingsValueCombo.Items.Add("3 Sec");
                    SettingsValueCombo.Items.Add("4 Sec");
                    SettingsValueCombo.Items.Add("5 Sec");
                    SettingsValueCombo.Items.Add("10 Sec");
                    SettingsValueCombo.Items.Add("15 Sec");
                    SettingsValueCombo.Items.Add("20 Sec");
                    SettingsValueCombo.Items.Add("25 Sec");
                    SettingsValueCombo.Items.Add("30 Sec");
                    SettingsValueCombo.Items.Add("35 Sec");
                    SettingsValueCombo.Items.Add("40 Sec");
                    SettingsValueCombo.Items.Add("45 Sec");
                    SettingsValueCombo.Items.Add("50 Sec");
                    SettingsValueCombo.Items.Add("55 Sec");
                    SettingsValueCombo.Items.Add("60 Sec");
                    break;
                case 3: //CCXEnable
                    SettingsValueCombo.Items.Add("Disable");
                    SettingsValueCombo.Items.Add("Enable");            
                    break;
                case 4: // PowerMode
                    SettingsValueCombo.Items.Add("Normal");
                    SettingsValueCombo.Items.Add("MAX Power");           
                    break;
                case 5: // Control802.11d
                    SettingsValueCombo.Items.Add("Disable");
                    SettingsValueCombo.Items.Add("Enable");
                    break;
                case 6: // Control802.11h
                    SettingsValueCombo.Items.Add("Disable");
                    SettingsValueCombo.Items.Add("Enable");
                    break;
                case 7: // PreventAutoSuspend
                    SettingsValueCombo.Items.Add("Disable");
                    SettingsValueCombo.Items.Add("Enable");
                    break;
                case 8: // TxPower
                    SettingsValueCombo.Items.Add("Default");
                    SettingsValueCombo.Items.Add("100%");
                    SettingsValueCombo.Items.Add("75%");
                    SettingsValueCombo.Items.Add("50%");
                    SettingsValueCombo.Items.Add("25%");
                    break;
                // Leaves the combo empty and, through the -1 set just below, with nothing
                // selected.
                default:
                    SettingsComboIndex = -1;
                    break;
            }

            // After Items.Clear the combo has no selection, so setting index 0 changes it and
            // raises SettingsValueCombo_SelectedIndexChanged, which sets SettingsComboCheck.
            // Choosing a row alone is therefore enough for Commit to send that setting's first
            // value.
            SettingsValueCombo.SelectedIndex = SettingsComboIndex;
        }

        private void SettingsValueCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reads -1 if the combo was emptied, and Commit would then send 0 for the chosen
            // field.
            SettingsComboIndex = SettingsValueCombo.SelectedIndex;
            SettingsComboCheck = true;
        }

        private void CommitButton_Click(object sender, EventArgs e)
        {
            // Without a fresh combo selection the click sends nothing, but it still clears the
            // flag below.
            if (SettingsComboCheck)
            {
                // new DORBENOR_SETTINGS() already zeroes every field, ePreventAutoSuspend included; the
                // assignments below only restate that.
                DORBENOR_SETTINGS sSettings = new DORBENOR_SETTINGS();
                // Nine 4-byte fields give 36 bytes, the size of the unmanaged block allocated
                // below.
                Int32 structsize = Marshal.SizeOf(sSettings);

                sSettings.eRoamingTrigger = 0;
                sSettings.eBGScanTrigger = 0;
                sSettings.eRoamingInterval = 0;
                sSettings.eCCXEnable = 0;
                sSettings.ePowerMode = 0;
                sSettings.eControl80211d = 0;
                sSettings.eControl80211h = 0;
                sSettings.eTxPower = 0;

                DEBUGMSG("List Index " +  SettingsListIndex + "\r\n");

                // Only the field for the chosen row becomes nonzero. If SettingsListIndex is -1 or
                // out of range, no case matches and every field goes out as 0.
                switch (SettingsListIndex)
                {
                    case 0: //RoamingTrigger
                       // Adding one keeps the chosen value off 0, which all unchosen fields carry.
                       // The first combo entry goes out as 1.
                       sSettings.eRoamingTrigger = (UInt32)(SettingsComboIndex + 1);
                        break;
                    case 1: //BGScanTrigger
                        sSettings.eBGScanTrigger = (UInt32)(SettingsComboIndex + 1);
                        break;
                    case 2: //RoamingInterval
                        sSettings.eRoamingInterval = (UInt32)(SettingsComboIndex + 1);             
                        break;
                    case 3: //CCXEnable
                        sSettings.eCCXEnable = (UInt32)(SettingsComboIndex + 1);
                        break;
                    case 4: // PowerMode
                        sSettings.ePowerMode = (UInt32)(SettingsComboIndex + 1);
                        break;
                    case 5: // Control802.11d
                        sSettings.eControl80211d = (UInt32)(SettingsComboIndex + 1);
                        break;
                    case 6: // Control802.11h
                        sSettings.eControl80211h = (UInt32)(SettingsComboIndex + 1);
                        break;
                    case 7: // PreventAutoSuspend
                        sSettings.ePreventAutoSuspend = (UInt32)(SettingsComboIndex + 1);
                        break;
                    case 8: // TxPower
                        sSettings.eTxPower = (UInt32)(SettingsComboIndex + 1);
                        break;
                }

                // Memory from AllocHGlobal is not managed by the garbage collector, so it must be
                // freed after the native call returns.
                IntPtr ipsSettings = Marshal.AllocHGlobal(structsize);
                Marshal.StructureToPtr(sSettings, ipsSettings, true);
                UInt32 rValue = sdk.aDORBENOR_SetAdvancedSettings(ipsSettings);
                // DORBENOR_SetAdvancedSettings has returned by this point, so the buffer is no
                // longer needed and is released here.
                Marshal.FreeHGlobal(ipsSettings); 
            }
            SettingsComboCheck = false;
        }
        #endregion
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is only disposed on an explicit Dispose, not from the finalizer path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows From's Project controls

        /// <summary>
        /// Creates the controls, fills SettingsList with the nine setting names in the index order
        /// used by both switch statements, and wires the Load, list, combo and Commit handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.CommitButton = new System.Windows.Forms.Button();
            this.SettingsList = new System.Windows.Forms.ListBox();
            this.SettingsValueCombo = new System.Windows.Forms.ComboBox();

            this.SuspendLayout();
            // 
            // CommitButton
            // 
            this.CommitButton.Location = new System.Drawing.Point(146, 225);
            this.CommitButton.Name = "CommitButton";
            this.CommitButton.Size = new System.Drawing.Size(72, 20);
            this.CommitButton.TabIndex = 10;
            this.CommitButton.Text = "Commit";
            this.CommitButton.Click += new EventHandler(this.CommitButton_Click);
            // 
            // SettingsList
            // 
            this.SettingsList.Items.Add("RoamingTrigger");
            this.SettingsList.Items.Add("BGScanTrigger");
            this.SettingsList.Items.Add("RoamingInterval");
            this.SettingsList.Items.Add("CCXEnable");
            this.SettingsList.Items.Add("PowerMode");
            this.SettingsList.Items.Add("Control802.11d");
            this.SettingsList.Items.Add("Control802.11h");
            this.SettingsList.Items.Add("PreventAutoSuspend");
            this.SettingsList.Items.Add("TxPower");

            this.SettingsList.Location = new System.Drawing.Point(9, 15);
            this.SettingsList.Name = "SettingsList";
            this.SettingsList.Size = new System.Drawing.Size(108, 210);
            this.SettingsList.TabIndex = 11;
            this.SettingsList.SelectedIndexChanged += new System.EventHandler(this.SettingsList_SelectedIndexChanged);
            // 
            // SettingsValueCombo
            // 
            this.SettingsValueCombo.Location = new System.Drawing.Point(123, 15);
            this.SettingsValueCombo.Name = "SettingsValueCombo";
            this.SettingsValueCombo.Size = new System.Drawing.Size(100, 23);
            this.SettingsValueCombo.TabIndex = 12;
            this.SettingsValueCombo.SelectedIndexChanged += new System.EventHandler(this.SettingsValueCombo_SelectedIndexChanged);
            //
            // SettingsDialog
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.SettingsValueCombo);
            this.Controls.Add(this.SettingsList);
            this.Controls.Add(this.CommitButton);
            this.Menu = this.mainMenu1;
            this.Name = "SettingsDialog";
            this.Text = "IPConfigDialog";
            this.Load += new System.EventHandler(this.SettingsDialog_Load);
            
            this.ResumeLayout(false);

        }
        #endregion
    }
}
