/*
 * Shows the results of one access point scan. The load handler creates its own PWCSDK and asks for
 * up to MAX_SCAN_COUNT entries in one unmanaged block. It copies each entry into a managed struct
 * and adds one ListView row per entry. The list is filled once, at load, so each opening of the
 * dialog runs a new scan.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace DorroLio
{
	public class ScanDialog : System.Windows.Forms.Form
	{
		#region Instance Variables

		private System.ComponentModel.IContainer components;
		private MainMenu mainMenu1;
		private System.Windows.Forms.ListView ScanList;
		private System.Windows.Forms.ColumnHeader SSID;
		private System.Windows.Forms.ColumnHeader BSSID;
		private System.Windows.Forms.ColumnHeader CH;
		private System.Windows.Forms.ColumnHeader Freq;
		private System.Windows.Forms.ColumnHeader RSSI;
		private System.Windows.Forms.ColumnHeader Flags;
		private System.Windows.Forms.Button ExitButton;
		/// <summary>
		/// A separate instance from the one MainStatus holds, created in ScanDialog_Load.
		/// </summary>
		private PWCSDK sdk;

		#endregion
		
		[DllImport("coredll.dll", EntryPoint = "NKDbgPrintfW")]
		static extern void DEBUGMSG(string message);
		
		public ScanDialog(){
			
			InitializeComponent();
		}
		
		/// <summary>
		/// hanlder for form load event
		/// Create PWCSDK Instance
		/// Display Scan Resultss
		/// </summary>
		/// <param name="sender">form handler</param>
		/// <param name="e">event parameter pointer</param>
		private void ScanDialog_Load(object sender, System.EventArgs e)
		{

			sdk = new PWCSDK();
			if( sdk == null )
			{
				return;
			}
			
			// The managed array and the unmanaged block are both sized by MAX_SCAN_COUNT, so the
			// loop's index always fits both while the count stays within that capacity.
			DORBENOR_SCAN_RESULTS[] DORBENOR_ScanResults = new DORBENOR_SCAN_RESULTS[(int)ALLOCSIZE.MAX_SCAN_COUNT];
			int ScanResultsCount = (int)ALLOCSIZE.MAX_SCAN_COUNT;
			
			int structsize = Marshal.SizeOf(DORBENOR_ScanResults[0].GetType());
			IntPtr result = Marshal.AllocHGlobal(structsize * (int)ALLOCSIZE.MAX_SCAN_COUNT);
            IntPtr szresult = Marshal.AllocHGlobal(4);
            // Passes the capacity to the SDK; after a successful call, these same four bytes are
            // read back as the entry count.
            Marshal.WriteInt32(szresult, ScanResultsCount);
			// The wait cursor covers the blocking scan and is reset whether or not the scan
			// succeeds.
			Cursor.Current = Cursors.WaitCursor;
			if(sdk.aDORBENOR_GetScanResults( 3000, szresult, result ) == true )
			{
				ScanResultsCount = Marshal.ReadInt32( szresult );
				int offset = 0;
				for( int i = 0; i < ScanResultsCount; i++ )
				{
					// Entry i is read from result + i * structsize. With three results, offsets
					// are 0, structsize and 2 * structsize. Addresses are computed as 64-bit
					// integers.
					DORBENOR_ScanResults[i] = (DORBENOR_SCAN_RESULTS)Marshal.PtrToStructure((System.IntPtr)((result.ToInt64()) + offset), typeof(DORBENOR_SCAN_RESULTS));
					offset = offset + structsize;
				}

				// Redraw is suspended while rows are added.
				ScanList.BeginUpdate();

			  	for( int i = 0; i < ScanResultsCount; i++ )
				{
			  		// Sub-items follow the column order from InitializeComponent: SSID, BSSID, CH,
			  		// Freq, RSSI, Flags.
			  		ListViewItem item = new ListViewItem(DORBENOR_ScanResults[i].SSID);
			  		item.SubItems.Add(DORBENOR_ScanResults[i].BSSID);
					item.SubItems.Add(DORBENOR_ScanResults[i].channel.ToString());
					item.SubItems.Add(DORBENOR_ScanResults[i].frequency.ToString());
					item.SubItems.Add(DORBENOR_ScanResults[i].rssi.ToString());
					item.SubItems.Add(DORBENOR_ScanResults[i].flags);
					ScanList.Items.Add(item);
	    		}
	    		
	    	ScanList.EndUpdate();
	   		
			}
			Cursor.Current = Cursors.Default;
			// Freeing is done after the copy loop, because PtrToStructure made managed copies and
			// the rows no longer depend on the block.
			Marshal.FreeHGlobal(result);
			Marshal.FreeHGlobal(szresult);
		}

		/// <summary>
		/// handler for exit button click event
		/// </summary>
		/// <param name="sender">form hanlder</param>
		/// <param name="e">event parameter pointer</param>
		private void ExitButton_Click(object sender, System.EventArgs e)
		{
			Close();
		}


		#region Windows Form Designer generated code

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

		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.ScanList = new System.Windows.Forms.ListView();
			this.SSID = new System.Windows.Forms.ColumnHeader();
			this.BSSID = new System.Windows.Forms.ColumnHeader();
			this.CH = new System.Windows.Forms.ColumnHeader();
			this.Freq = new System.Windows.Forms.ColumnHeader();
			this.RSSI = new System.Windows.Forms.ColumnHeader();
			this.Flags = new System.Windows.Forms.ColumnHeader();
			this.ExitButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// ScanList
			// 
			this.ScanList.Columns.Add(this.SSID);
			this.ScanList.Columns.Add(this.BSSID);
			this.ScanList.Columns.Add(this.CH);
			this.ScanList.Columns.Add(this.Freq);
			this.ScanList.Columns.Add(this.RSSI);
			this.ScanList.Columns.Add(this.Flags);
			this.ScanList.Location = new System.Drawing.Point(3, 3);
			this.ScanList.Name = "ScanList";
			this.ScanList.Size = new System.Drawing.Size(234, 234);
			this.ScanList.TabIndex = 0;
			this.ScanList.View = System.Windows.Forms.View.Details;
			// 
			// SSID
			// 
			this.SSID.Text = "SSID";
			this.SSID.Width = 60;
			// 
			// BSSID
			// 
			this.BSSID.Text = "BSSID";
			this.BSSID.Width = 80;
			// 
			// CH
			// 
			this.CH.Text = "CH";
			this.CH.Width = 30;
			// 
			// Freq
			// 
			this.Freq.Text = "Freq";
			this.Freq.Width = 40;
			// 
			// RSSI
			// 
			this.RSSI.Text = "RSSI";
			this.RSSI.Width = 40;
			// 
			// Flags
			// 
			this.Flags.Text = "Flags";
			this.Flags.Width = 300;
			// 
			// ExitButton
			// 
			this.ExitButton.Location = new System.Drawing.Point(160, 243);
			this.ExitButton.Name = "ExitButton";
			this.ExitButton.Size = new System.Drawing.Size(72, 20);
			this.ExitButton.Text = "Exit";
			this.ExitButton.TabIndex = 1;
			this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
			// 
			// ScanDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.ScanList);
			this.Controls.Add(this.ExitButton);
			this.Name = "ScanDialog";
			this.Text = "ScanDialog";
			this.Load += new System.EventHandler(this.ScanDialog_Load);
			this.ResumeLayout(false);

		}
		#endregion


	}
}
