/*
 * Runs a Bluetooth pairing panel. Scan lists each discovered device as its address, name and class
 * code, and picking an entry copies its address into the address box. Every action button reads
 * that box, and Pairing also reads the class-code and PIN boxes. Each action copies its input into
 * unmanaged memory as a BT_PAIR record or a BSTR, calls the shared CDeviceApi instance, frees the
 * memory and returns the call's result, which the click handlers ignore.
 */
using System;
using DeviceApi;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace DeviceApiSample.Sources
{
	///
	/// 利用クラス: aBtPairing
	///
	/// 機能:
	/// Bluetoothのペアリング
	/// 
	public class aBtPairing : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// One API instance, created with the control, serves every button, and the constructor
		/// calls aBtEnable(1) on it before any handler can run.
		/// </summary>
		CDeviceApi api = new CDeviceApi();

		// リストボックスのBtコネクト情報
		BT_PAIR g_BTPair;

		#region Windows フォーム デザイナ で生成されたコード

	   /// <summary> 
	   /// 必要なデザイナ変数です。
	   /// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.ListBox ListDeviceList;
		private System.Windows.Forms.Button ButtonList;
		private System.Windows.Forms.Button ButtonConnect;
		private System.Windows.Forms.Button ButtonDisconnect;
		private System.Windows.Forms.TextBox TextMACAddress;
		private System.Windows.Forms.TextBox TextPinCode;
		private System.Windows.Forms.Button ButtonA2DPConnect;
		private System.Windows.Forms.Button ButtonA2DPDisconnect;
		private System.Windows.Forms.TextBox TextClassCode;

		protected override void Dispose(bool disposing )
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

		#region コンポーネント デザイナで生成されたコード 
		private void InitializeComponent()
		{
			this.ListDeviceList = new System.Windows.Forms.ListBox();
			this.ButtonList = new System.Windows.Forms.Button();
			this.ButtonConnect = new System.Windows.Forms.Button();
			this.ButtonDisconnect = new System.Windows.Forms.Button();
			this.TextMACAddress = new System.Windows.Forms.TextBox();
			this.TextPinCode = new System.Windows.Forms.TextBox();
			this.ButtonA2DPConnect = new System.Windows.Forms.Button();
			this.ButtonA2DPDisconnect = new System.Windows.Forms.Button();
			this.TextClassCode = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// ListDeviceList
			// 
			this.ListDeviceList.Location = new System.Drawing.Point(15, 29);
			this.ListDeviceList.Name = "ListDeviceList";
			this.ListDeviceList.Size = new System.Drawing.Size(212, 82);
			this.ListDeviceList.TabIndex = 0;
			this.ListDeviceList.SelectedIndexChanged += new System.EventHandler(this.ListDeviceList_SelectedIndexChanged);
			// 
			// ButtonList
			// 
			this.ButtonList.Location = new System.Drawing.Point(15, 132);
			this.ButtonList.Name = "ButtonList";
			this.ButtonList.Size = new System.Drawing.Size(45, 20);
			this.ButtonList.TabIndex = 1;
			this.ButtonList.Text = "Scan";
			this.ButtonList.Click += new System.EventHandler(this.ButtonList_Click);
			// 
			// ButtonConnect
			// 
			this.ButtonConnect.Location = new System.Drawing.Point(154, 121);
			this.ButtonConnect.Name = "ButtonConnect";
			this.ButtonConnect.Size = new System.Drawing.Size(73, 20);
			this.ButtonConnect.TabIndex = 6;
			this.ButtonConnect.Text = "Pairing";
			this.ButtonConnect.Click += new System.EventHandler(this.ButtonConnect_Click);
			// 
			// ButtonDisconnect
			// 
			this.ButtonDisconnect.Location = new System.Drawing.Point(154, 144);
			this.ButtonDisconnect.Name = "ButtonDisconnect";
			this.ButtonDisconnect.Size = new System.Drawing.Size(73, 20);
			this.ButtonDisconnect.TabIndex = 7;
			this.ButtonDisconnect.Text = "Unpair";
			this.ButtonDisconnect.Click += new System.EventHandler(this.ButtonDisconnect_Click);
			// 
			// TextMACAddress
			// 
			this.TextMACAddress.Location = new System.Drawing.Point(66, 118);
			this.TextMACAddress.Name = "TextMACAddress";
			this.TextMACAddress.Size = new System.Drawing.Size(82, 23);
			this.TextMACAddress.TabIndex = 4;
			// 
			// TextPinCode
			// 
			this.TextPinCode.Location = new System.Drawing.Point(66, 144);
			this.TextPinCode.Name = "TextPinCode";
			this.TextPinCode.Size = new System.Drawing.Size(37, 23);
			this.TextPinCode.TabIndex = 5;
			// 
			// ButtonA2DPConnect
			// 
			this.ButtonA2DPConnect.Location = new System.Drawing.Point(12, 173);
			this.ButtonA2DPConnect.Name = "ButtonA2DPConnect";
			this.ButtonA2DPConnect.Size = new System.Drawing.Size(105, 20);
			this.ButtonA2DPConnect.TabIndex = 8;
			this.ButtonA2DPConnect.Text = "A2DPConnect";
			this.ButtonA2DPConnect.Click += new System.EventHandler(this.ButtonA2DPConnect_Click);
			// 
			// ButtonA2DPDisconnect
			// 
			this.ButtonA2DPDisconnect.Location = new System.Drawing.Point(123, 173);
			this.ButtonA2DPDisconnect.Name = "ButtonA2DPDisconnect";
			this.ButtonA2DPDisconnect.Size = new System.Drawing.Size(105, 20);
			this.ButtonA2DPDisconnect.TabIndex = 9;
			this.ButtonA2DPDisconnect.Text = "A2DPDisconnect";
			this.ButtonA2DPDisconnect.Click += new System.EventHandler(this.ButtonA2DPDisconnect_Click);
			// 
			// TextClassCode
			// 
			this.TextClassCode.Location = new System.Drawing.Point(106, 144);
			this.TextClassCode.Name = "TextClassCode";
			this.TextClassCode.Size = new System.Drawing.Size(42, 23);
			this.TextClassCode.TabIndex = 10;
			// 
			// aBtPairing
			// 
		    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.Controls.Add(this.TextClassCode);
			this.Controls.Add(this.ListDeviceList);
			this.Controls.Add(this.ButtonList);
			this.Controls.Add(this.ButtonConnect);
			this.Controls.Add(this.ButtonDisconnect);
			this.Controls.Add(this.TextMACAddress);
			this.Controls.Add(this.TextPinCode);
			this.Controls.Add(this.ButtonA2DPConnect);
			this.Controls.Add(this.ButtonA2DPDisconnect);
			this.Name = "aBtPairing";
			this.Size = new System.Drawing.Size(240, 200);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion

		//------------------------------
		// コンストラクタ
		//------------------------------
		public aBtPairing()
		{
			InitializeComponent();
			this.Name = "aBtPairing";

			api.aBtEnable(1);
		}

		private void ButtonList_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			GetDeviceList();

			Cursor.Current = Cursors.Default;
		}
		private void ButtonConnect_Click(object sender, System.EventArgs e)
		{
			// Pairing makes two native calls in order, connect by address and then set the PIN
			// code for that address, and the PIN call runs even when connect returns false.
			BTConnect();

			SetBTPinCode();
		}
		private void ButtonDisconnect_Click(object sender, System.EventArgs e)
		{
			BTDisconnect();
		}
		private void ButtonA2DPConnect_Click(object sender, System.EventArgs e)
		{
			BTA2DPConnect();
		}
		private void ButtonA2DPDisconnect_Click(object sender, System.EventArgs e)
		{
			BTA2DPDisconnect();
		}

		// リストボックスのデバイス情報を画面上に反映
		private void ListDeviceList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (ListDeviceList.SelectedItem == null)
			{
				return;
			}

			String selstring;
			selstring = ListDeviceList.SelectedItem.ToString();

			char [] chartmp = selstring.ToCharArray();
			// Each entry starts with the address, so a 12-character address ends at index 12, and
			// the NUL written there marks that cut before the text goes to the address box.
			chartmp[12] = '\0';
			selstring = new String (chartmp);

			this.TextMACAddress.Text = selstring;
		}

		private bool GetDeviceList()
		{
			ListDeviceList.Items.Clear();

			// If the count query fails, the buffer falls back to room for 20 records, and retCnt
			// is reused afterwards to receive the count from the full inquiry.
			int listCnt = 20;

			IntPtr retCnt = Marshal.AllocHGlobal(4);
			if (api.aBtInquiryDeviceCount(retCnt) == true)
			{
				listCnt = Marshal.ReadInt32(retCnt);
			}

			BT_PAIR btPair = new BT_PAIR();
			IntPtr pList = Marshal.AllocHGlobal(Marshal.SizeOf(btPair) * listCnt);

			bool res = api.aBtInquiryAllDevices(pList, retCnt);
			if (res == true)
			{
				int offset = 0;

				listCnt = Marshal.ReadInt32(retCnt);
				for (int i = 0; i < listCnt; i++)
				{
					// Records are packed back to back, so the offset grows by one marshalled
					// record size per step; with 3 devices they start at 0, 1 and 2 record sizes.
					btPair = (BT_PAIR)Marshal.PtrToStructure(new IntPtr(pList.ToInt64() + offset), g_BTPair.GetType());

					ListDeviceList.Items.Add(btPair.szBTAddress + " (" + btPair.szDeviceName + ")"+ " ("+btPair.dwEnumCoD+")");
					offset += Marshal.SizeOf(btPair);
				}
			}
			// Both buffers are freed whether or not the inquiry succeeded.
			Marshal.FreeHGlobal(pList);
			Marshal.FreeHGlobal(retCnt);
			
			return res;
		}

		// aBtConnectDeviceByAddressを呼ぶ.
		private bool BTConnect()
		{
			BT_PAIR prm = new BT_PAIR();
			prm.szBTAddress = this.TextMACAddress.Text;
			
			try{
				// A class code that is not a valid integer is sent as 0.
				prm.dwEnumCoD  = int.Parse(this.TextClassCode.Text);
			} catch(Exception){
				prm.dwEnumCoD  = 0;
			}

			// Address check
			if(prm.szBTAddress.Length != 12)
			{
				return false;
			}

			// Only a 12-character address gets here, and the record is copied into newly allocated
			// memory, so StructureToPtr has no old contents to release.
			IntPtr ip = Marshal.AllocHGlobal(Marshal.SizeOf(prm));	//領域確保
			Marshal.StructureToPtr(prm, ip, false);
			bool ret = api.aBtConnectDeviceByAddress(ip);
			Marshal.FreeHGlobal(ip);	//領域開放
			return ret;
		}

		// aBtSetPinCodeByAddressを呼ぶ.
		private bool SetBTPinCode()
		{
			BT_PAIR prm = new BT_PAIR();
			prm.szPinCode = this.TextPinCode.Text;

			if(prm.szPinCode == null)
			{
				return false;
			}

			// The PIN and the address go together in one record, and the address is taken as
			// typed, without the 12-character check.
			prm.szBTAddress = this.TextMACAddress.Text;

			IntPtr ip = Marshal.AllocHGlobal(Marshal.SizeOf(prm));	//領域確保
			Marshal.StructureToPtr(prm, ip, false);
			bool ret = api.aBtSetPinCodeByAddress(ip);
			Marshal.FreeHGlobal(ip);	//領域開放
			return ret;
		}

		private bool BTDisconnect()
		{
			BT_PAIR prm = new BT_PAIR();
			prm.szBTAddress = this.TextMACAddress.Text;

			// Address check
			if(prm.szBTAddress.Length != 12)
			{
				return false;
			}
			IntPtr ip = Marshal.AllocHGlobal(Marshal.SizeOf(prm));	//領域確保
			Marshal.StructureToPtr(prm, ip, false);
			bool ret = api.aBtDisconnectDevice(ip);
			Marshal.FreeHGlobal(ip);	//領域開放
			return ret;
		}

		private bool BTA2DPConnect()
		{
			string prm = this.TextMACAddress.Text;

			if(prm.Length != 12)
			{
				return false;
			}

			// Address to BSTR
			IntPtr ip = Marshal.StringToBSTR(prm);

			// The A2DP calls take the address as a BSTR instead of a BT_PAIR record, and it is
			// freed with FreeBSTR once the call returns.
			bool ret = api.aBtA2DPConnect(ip);
			Marshal.FreeBSTR(ip);

			return ret;
		}

		private bool BTA2DPDisconnect()
		{
			string prm = this.TextMACAddress.Text;

			if(prm.Length != 12)
			{
				return false;
			}

			// Address to BSTR
			IntPtr ip = Marshal.StringToBSTR(prm);

			bool ret = api.aBtA2DPDisconnect(ip);
			Marshal.FreeBSTR(ip);

			return ret;
		}
	}
}
