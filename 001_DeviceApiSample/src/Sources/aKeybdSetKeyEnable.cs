/*
 * Shows whether each hardware key is enabled and lets the user change one key or all of them. The
 * constructor fills a fixed key table whose first null name marks the end. On the first Enter,
 * OnFocus asks the device for each key's state, fills a two-column list and selects row 0. The
 * list row index and the table index always refer to the same key. Every handler does nothing
 * until m_bOpen becomes true, which happens only after a complete read. As a result, the control
 * values OnFocus sets programmatically never reach the device. The master checkbox writes all keys
 * at once. The combo box writes only the key last picked in the list, tracked by m_iSelectedItem.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using System.Runtime.InteropServices;
using DeviceApi;

namespace DeviceApiSample.Sources
{
	/// <summary>
	/// Summary description for aKeybdSetKeyEnable.
	/// </summary>
	public class aKeybdSetKeyEnable : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Free text field for trying keys, reset to "Test input" after each successful read.
		/// </summary>
		private System.Windows.Forms.TextBox textBox;
		private System.Windows.Forms.CheckBox chkBox_Enable;
		private System.Windows.Forms.ListView listView;
		private System.Windows.Forms.ComboBox comboBox;
		private System.Windows.Forms.Label label;
		/// <summary>
		/// Created once in the constructor and used by every handler.
		/// </summary>
		CDeviceApi api;
		/// <summary>
		/// Index into keylist and the list rows of the key the combo box edits, kept at 29 or
		/// below.
		/// </summary>
		uint m_iSelectedItem;

		/// <summary>
		/// 32 slots: 0–29 hold real keys, 30 has a null name that ends every scan, and 31 keeps
		/// default values.
		/// </summary>
		public KEYLIST[] keylist;
		/// <summary>
		/// Becomes true only at the end of a fully successful OnFocus read.
		/// </summary>
		private bool m_bOpen = false;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			this.textBox = new System.Windows.Forms.TextBox();
			this.chkBox_Enable = new System.Windows.Forms.CheckBox();
			this.listView = new System.Windows.Forms.ListView();
			this.comboBox = new System.Windows.Forms.ComboBox();
			this.label = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// textBox
			// 
			this.textBox.Location = new System.Drawing.Point(15, 190);
			this.textBox.Name = "textBox";
			this.textBox.Size = new System.Drawing.Size(200, 23);
			this.textBox.TabIndex = 3;
			this.textBox.Text = "Test input";
			// 
			// chkBox_Enable
			// 
			this.chkBox_Enable.Location = new System.Drawing.Point(15, 25);
			this.chkBox_Enable.Name = "chkBox_Enable";
			this.chkBox_Enable.Size = new System.Drawing.Size(145, 20);
			this.chkBox_Enable.TabIndex = 0;
			this.chkBox_Enable.Text = "Key enabled";
			this.chkBox_Enable.CheckStateChanged += new System.EventHandler(this.chkBox_Enable_CheckStateChanged);
			// 
			// listView
			// 
			this.listView.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
			this.listView.Location = new System.Drawing.Point(15, 47);
			this.listView.Name = "listView";
			this.listView.Size = new System.Drawing.Size(200, 106);
			this.listView.TabIndex = 1;
			this.listView.View = System.Windows.Forms.View.List;
			this.listView.SelectedIndexChanged += new System.EventHandler(this.listView_SelectedIndexChanged);
			// 
			// comboBox
			// 
			this.comboBox.Location = new System.Drawing.Point(137, 160);
			this.comboBox.Name = "comboBox";
			this.comboBox.Size = new System.Drawing.Size(77, 23);
			this.comboBox.TabIndex = 2;
			this.comboBox.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			// 
			// label
			// 
			this.label.Location = new System.Drawing.Point(19, 160);
			this.label.Name = "label";
			this.label.Size = new System.Drawing.Size(105, 22);
			// 
			// aKeybdSetEnable
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.label);
			this.Controls.Add(this.comboBox);
			this.Controls.Add(this.listView);
			this.Controls.Add(this.chkBox_Enable);
			this.Controls.Add(this.textBox);
			this.Name = "aKeybdSetEnable";
			this.Size = new System.Drawing.Size(240, 220);
			this.Enter += new System.EventHandler(this.OnFocus);
			this.ResumeLayout(false);
		}
		#endregion

		public aKeybdSetKeyEnable()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// UserControl name
			this.Name = "aKeybdSetKeyEnable";

			// Shared by OnFocus and all three handlers, so it is created before anything else can
			// run.
			api = new CDeviceApi();
			if( null == api )
			{
				ErrorResult.ParamError(Name);
				return;
			}

			// Create key list
			keylist = new KEYLIST[32];

			// The initial bEnable of 1 is overwritten by the device read in OnFocus.
			keylist[0].keyname = "FRONTSCAN";
			keylist[0].value = (uint)_KEYCODE_T.FRONTSCAN;
			keylist[0].bEnable = 1;

			keylist[1].keyname = "LEFTSCAN";
			keylist[1].value = (uint)_KEYCODE_T.LEFTSCAN;
			keylist[1].bEnable = 1;

			keylist[2].keyname = "RIGHTSCAN";
			keylist[2].value = (uint)_KEYCODE_T.RIGHTSCAN;
			keylist[2].bEnable= 1;

			keylist[3].keyname = "ESC";
			keylist[3].value = (uint)_KEYCODE_T.KEYESC;
			keylist[3].bEnable= 1;

			keylist[4].keyname = "BKSP";
			keylist[4].value = (uint)_KEYCODE_T.KEYBKSP;
			keylist[4].bEnable= 1;

			keylist[5].keyname = "TAB";
			keylist[5].value = (uint)_KEYCODE_T.KEYTAB;
			keylist[5].bEnable= 1;

			keylist[6].keyname = "ENT";
			keylist[6].value = (uint)_KEYCODE_T.KEYENT;
			keylist[6].bEnable= 1;

			keylist[7].keyname = "LEFT";
			keylist[7].value = (uint)_KEYCODE_T.KEYLEFT;
			keylist[7].bEnable= 1;

			keylist[8].keyname = "RIGHT";
			keylist[8].value = (uint)_KEYCODE_T.KEYRIGHT;
			keylist[8].bEnable= 1;

			keylist[9].keyname = "UP";
			keylist[9].value = (uint)_KEYCODE_T.KEYUP;
			keylist[9].bEnable= 1;

			keylist[10].keyname = "DOWN";
			keylist[10].value = (uint)_KEYCODE_T.KEYDOWN;
			keylist[10].bEnable= 1;

			keylist[11].keyname = "F1";
			keylist[11].value = (uint)_KEYCODE_T.KEYF1;
			keylist[11].bEnable= 1;

			keylist[12].keyname = "F2";
			keylist[12].value = (uint)_KEYCODE_T.KEYF2;
			keylist[12].bEnable= 1;

			keylist[13].keyname = "F3";
			keylist[13].value = (uint)_KEYCODE_T.KEYF3;
			keylist[13].bEnable= 1;

			keylist[14].keyname = "F4";
			keylist[14].value = (uint)_KEYCODE_T.KEYF4;
			keylist[14].bEnable= 1;

			keylist[15].keyname = "0";
			keylist[15].value = (uint)_KEYCODE_T.KEY0;
			keylist[15].bEnable= 1;

			keylist[16].keyname = "1";
			keylist[16].value = (uint)_KEYCODE_T.KEY1;
			keylist[16].bEnable= 1;

			keylist[17].keyname = "2";
			keylist[17].value = (uint)_KEYCODE_T.KEY2;
			keylist[17].bEnable= 1;

			keylist[18].keyname = "3";
			keylist[18].value = (uint)_KEYCODE_T.KEY3;
			keylist[18].bEnable= 1;

			keylist[19].keyname = "4";
			keylist[19].value = (uint)_KEYCODE_T.KEY4;
			keylist[19].bEnable= 1;

			keylist[20].keyname = "5";
			keylist[20].value = (uint)_KEYCODE_T.KEY5;
			keylist[20].bEnable= 1;

			keylist[21].keyname = "6";
			keylist[21].value = (uint)_KEYCODE_T.KEY6;
			keylist[21].bEnable= 1;

			keylist[22].keyname = "7";
			keylist[22].value = (uint)_KEYCODE_T.KEY7;
			keylist[22].bEnable= 1;

			keylist[23].keyname = "8";
			keylist[23].value = (uint)_KEYCODE_T.KEY8;
			keylist[23].bEnable= 1;

			keylist[24].keyname = "9";
			keylist[24].value = (uint)_KEYCODE_T.KEY9;
			keylist[24].bEnable= 1;

			keylist[25].keyname = ".(PERIOD)";
			keylist[25].value = (uint)_KEYCODE_T.KEYPERIOD;
			keylist[25].bEnable= 1;

			keylist[26].keyname = "SP(SPACE)";
			keylist[26].value = (uint)_KEYCODE_T.KEYSPACE;
			keylist[26].bEnable= 1;

			keylist[27].keyname = "RED";
			keylist[27].value = (uint)_KEYCODE_T.KEYRED;
			keylist[27].bEnable= 1;

			keylist[28].keyname = "BLUE";
			keylist[28].value = (uint)_KEYCODE_T.KEYBLUE;
			keylist[28].bEnable= 1;

			keylist[29].keyname = "ALPHA";
			keylist[29].value = (uint)_KEYCODE_T.KEYALPHA;
			keylist[29].bEnable= 1;

			// The null name is the terminator that stops the loop in OnFocus, so entries after it
			// are never read.
			keylist[30].keyname = null;
			keylist[30].value = (uint)_KEYCODE_T.NOKEY;
			keylist[30].bEnable= 0;

			// Index 0 means enable and 1 means disable; OnFocus, the combo handler and the list
			// handler all rely on this order.
			comboBox.Items.Add("ENABLE");
			comboBox.Items.Add("DISABLE");
			comboBox.EndUpdate();
		}// end public aKeybdSetKeyEnable()

		private void OnFocus(object sender, System.EventArgs e)
		{
			if( false == m_bOpen )
			{
				// A read that failed on an earlier focus left its columns and rows behind.
				listView.Clear();
				ColumnHeader header = new ColumnHeader();
				ColumnHeader header2 = new ColumnHeader();

				header.Text = "KEY NAME";
				header.TextAlign = HorizontalAlignment.Left;
				header.Width = 100;
				listView.Columns.Add(header);

				header2.Text = "ENABLED";
				header2.TextAlign = HorizontalAlignment.Left;
				header2.Width = 100;
				listView.Columns.Add(header2);
				// Details view is needed for the second column to show.
				listView.View = View.Details;

				// One 4-byte buffer is reused for every key's query.
				IntPtr pbEnable = Marshal.AllocHGlobal(sizeof(UInt32));
				uint enabledCount = 0;

				try
				{
					int i;

					// Reads entries 0–29 and stops at entry 30, adding one list row per entry in
					// the same order.
					for( i=0; ( null != keylist[i].keyname ) ; i++ )
					{
						if( false == api.aKeybdGetKeyEnable(keylist[i].value, pbEnable) )
						{
							// Returns with m_bOpen still false, so the next Enter repeats the
							// whole read.
							ErrorResult.FuncError(Name);
							return;
						}

						// Any nonzero value reads as enabled and is stored as 1, so enabledCount
						// counts enabled keys.
						keylist[i].bEnable = (uint)((0 == Marshal.ReadInt32(pbEnable))?0:1);
						// For example, 30 keys of which 3 read nonzero give enabledCount 3.
						enabledCount += keylist[i].bEnable;
						
						string enableString = (keylist[i].bEnable == 1 )? "Enable": "Disable";
						ListViewItem viewItem = new ListViewItem();
						viewItem.Text = keylist[i].keyname;
						viewItem.SubItems.Add(enableString);
						listView.Items.Add(viewItem);
					}
					m_iSelectedItem = 0;

					// Assumes the loop added at least one row, which holds while entry 0 has a
					// name.
					listView.Items[0].Focused = true;

					label.Text = listView.Items[0].Text;
					// m_bOpen is still false, so the combo handler triggered here returns without
					// writing.
					comboBox.SelectedIndex = ((keylist[0].bEnable == 1 )? 0: 1);

					// Only when every key reads as disabled are the list and the combo box locked.
					// The checkbox starts unchecked, so clearing it raises no write.
					if( enabledCount == 0 )
					{
						chkBox_Enable.Checked = false;
						listView.Enabled = false;
						comboBox.Enabled = false;
					}
					else
					{
						chkBox_Enable.Checked = true;
					}

					textBox.Text = "Test input";
					// Set last, so all the programmatic changes made above stayed local.
					m_bOpen = true;

				}// end try block
				finally
				{
					Marshal.FreeHGlobal(pbEnable);
				}
				
			}// end if
		}// end OnFocus()

		#region OnControl Event
		/// <summary>
		/// The master checkbox enables or disables all keys at once, and the per-key states shown
		/// in the list follow.
		/// </summary>
		private void chkBox_Enable_CheckStateChanged(object sender, System.EventArgs e)
		{
			uint uiEnable = (uint)((true == chkBox_Enable.Checked)?1:0);

			if( false == m_bOpen )
				return;

			// Per-key editing is allowed only while the master box is checked.
			if( uiEnable == 1 )
			{
				listView.Enabled = true;
				comboBox.Enabled = true;
			}
			else
			{
				listView.Enabled = false;
				comboBox.Enabled = false;
			}

			// If this call fails, the per-key table and row texts keep their old values.
			if( false == api.aKeybdSetKeyEnableAll(uiEnable) )
			{
				ErrorResult.FuncError(Name);
				return;
			}

			// Bounded by the row count, which matches the number of named keylist entries.
			for( int i = 0; i < listView.Items.Count; i++ )
			{
				keylist[i].bEnable = uiEnable;
				listView.Items[i].SubItems[1].Text = (uiEnable == 1 )? "Enable": "Disable";
			}
		}// end chkBox_Enable_CheckStateChanged()

		private void comboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A SelectedIndex of -1 becomes a large uint, which is not 0, so it counts as disable.
			uint comboIndex = (uint)(comboBox.SelectedIndex);

			if( false == m_bOpen )
				return;

			// The table entry is updated, then the device is written, and the row text changes
			// only after the write succeeds.
			keylist[m_iSelectedItem].bEnable = (uint)((comboIndex == 0 )? 1: 0);
			if( false == api.aKeybdSetKeyEnable(keylist[m_iSelectedItem].value, keylist[m_iSelectedItem].bEnable ) )
			{
				ErrorResult.FuncError(Name);
				return;
			}			

			listView.Items[(int)m_iSelectedItem].SubItems[1].Text = ((comboIndex == 0) ? "Enable": "Disable");
		}// end comboBox_SelectedIndexChanged()

		private void listView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ListViewItem viewItem = new ListViewItem();
			viewItem = listView.FocusedItem;

			if( false == m_bOpen )
				return;

			// FocusedItem can be null while the selection changes, and then nothing is updated.
			if( null == listView.FocusedItem )
				return;

			label.Text = viewItem.Text;
			m_iSelectedItem = (uint)viewItem.Index;

			// 29 is the last real key, so an index of 30 or more edits entry 29.
			if ( m_iSelectedItem >= 30 ) m_iSelectedItem=29;

			// Changing the combo index here raises its handler, which writes this key's current
			// state back to the device.
			if( viewItem.SubItems[1].Text == "Enable" )
			{
				comboBox.SelectedIndex = 0;
			}
			else
			{
				comboBox.SelectedIndex = 1;
			}
		}// end listView_SelectedIndexChanged()

		#endregion
	}
}
