/*
 * Shows and sets two device suspend timeouts, one for battery and one for external power, through
 * two drop-down lists. On the first focus, OnFocus fills each list, reads the device's current
 * value in seconds through a 4-byte unmanaged buffer and selects the matching entry. After that, a
 * change to either list runs comboBox_SelectedIndexChanged, which turns both selected indexes back
 * into seconds and writes both values. Each list's switch in OnFocus and in the handler must stay
 * in step, so that an index means the same number of seconds when read and when written.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace DeviceApiSample.Sources
{
	public class aDeviceSetBatterySuspendTime : System.Windows.Forms.UserControl
	{

		#region Constructors

		public aDeviceSetBatterySuspendTime()
		{
			InitializeComponent();
			this.Name = "aDeviceSetBatterySuspendTime";
		}

		#endregion
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.ComboBox comboBox2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Read and set only by OnFocus; once true, the lists keep their items and the device is
		/// not read again.
		/// </summary>
		private bool m_bOpen = false;

		/// <summary>
		/// 리소스를 해제합니다.
		/// </summary>
		protected override void Dispose( bool disposing )
		{

			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

	
		#region 구성 요소 디자이너에서 생성한 코드 
		/// <summary>
		/// 디자이너 지원에 필요한 메서드입니다.
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.comboBox2 = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// comboBox1
			// 
			this.comboBox1.Location = new System.Drawing.Point(46, 64);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(150, 22);
			this.comboBox1.TabIndex = 0;
			this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			// 
			// comboBox2
			// 
			this.comboBox2.Location = new System.Drawing.Point(46, 120);
			this.comboBox2.Name = "comboBox2";
			this.comboBox2.Size = new System.Drawing.Size(150, 22);
			this.comboBox2.TabIndex = 0;
			this.comboBox2.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(19, 41);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(136, 20);
			this.label1.Text = "Battery Suspend Time";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(19, 99);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(136, 20);
			this.label2.Text = "AC Suspend Time";
			// 
			// aDeviceSetBatterySuspendTime
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.comboBox2);
			this.Controls.Add(this.comboBox1);
			this.Name = "aDeviceSetBatterySuspendTime";
			this.Size = new System.Drawing.Size(240, 200);
			this.Enter += new System.EventHandler(this.OnFocus);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Fires on user picks and on the first list's assignment in OnFocus, which the guard
		/// stops. It writes both timeouts each time, and only once both lists have a selection.
		/// </summary>
		private void comboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(comboBox1.SelectedIndex < 0 || comboBox2.SelectedIndex < 0)
				return;

			DeviceApi.CDeviceApi MyDeviceApi;
			MyDeviceApi = new DeviceApi.CDeviceApi();

			if(MyDeviceApi == null)
			{
				ErrorResult.ParamError(this.Name);
				return;
			}

			uint nTimeOut = 0;

			// In the battery list, index n means n minutes, so index 3 gives 180 seconds, the same
			// pairing OnFocus uses when reading.
			switch(comboBox1.SelectedIndex)
			{
				case 0:
					nTimeOut = 0;
					break;
				case 1:
					nTimeOut = 60;
					break;
				case 2:
					nTimeOut = 120;
					break;
				case 3:
					nTimeOut = 180;
					break;
				case 4:
					nTimeOut = 240;
					break;
				case 5:
					nTimeOut = 300;
					break;
			}


			// If the battery write fails, the method returns and the external timeout is not
			// written.
			if(MyDeviceApi.aDeviceSetBatterySuspendTime(nTimeOut) == false)
			{
				ErrorResult.FuncError(this.Name);
				return;
			}


			
			// The external list uses uneven steps: index 3 gives 300 seconds rather than 180, and
			// index 6 gives 1800.
			switch(comboBox2.SelectedIndex)
			{
				case 0:
					nTimeOut = 0;
					break;
				case 1:
					nTimeOut = 60;
					break;
				case 2:
					nTimeOut = 120;
					break;
				case 3:
					nTimeOut = 300;
					break;
				case 4:
					nTimeOut = 600;
					break;
				case 5:
					nTimeOut = 900;
					break;
				case 6:
					nTimeOut = 1800;
					break;
			}


			if(MyDeviceApi.aDeviceSetExternalSuspendTime(nTimeOut) == false)
			{
				ErrorResult.FuncError(this.Name);
				return;
			}
		}

		/// <summary>
		/// Reads both timeouts and preselects the lists; the flag is set before any device call, so
		/// a failed read is not tried again on a later Enter.
		/// </summary>
		private void OnFocus(object sender, EventArgs e)
		{
			if(this.m_bOpen == false)
			{
				this.m_bOpen = true;
				DeviceApi.CDeviceApi MyDeviceApi;
				MyDeviceApi = new DeviceApi.CDeviceApi();

				if(MyDeviceApi == null)
				{
					ErrorResult.ParamError(this.Name);
					return;
				}

				comboBox1.Items.Add("Always on");
				comboBox1.Items.Add("1 Minute");
				comboBox1.Items.Add("2 Minutes");
				comboBox1.Items.Add("3 Minutes");
				comboBox1.Items.Add("4 Minutes");
				comboBox1.Items.Add("5 Minutes");

				comboBox1.EndUpdate();

				// The same 4-byte buffer serves both reads and is freed in the finally block, even
				// on an early return.
				IntPtr ptrRet = Marshal.AllocHGlobal(4);
				try
				{
					if(MyDeviceApi.aDeviceGetBatterySuspendTime(ptrRet) == false)
					{
						ErrorResult.FuncError(this.Name);
						return;
					}

					int nTimeOut;
					nTimeOut = Marshal.ReadInt32(ptrRet);

					// A value with no list entry falls back to index 0, so 90 seconds shows as
					// "Always on"; this only changes the display and writes nothing.
					switch(nTimeOut)
					{
						case 0:
							comboBox1.SelectedIndex = 0;
							break;
						case 60:
							comboBox1.SelectedIndex = 1;
							break;
						case 120:
							comboBox1.SelectedIndex = 2;
							break;
						case 180:
							comboBox1.SelectedIndex = 3;
							break;
						case 240:
							comboBox1.SelectedIndex = 4;
							break;
						case 300:
							comboBox1.SelectedIndex = 5;
							break;
						default:
							comboBox1.SelectedIndex = 0;
							break;
					}


					// The second list is filled only after the first is selected, so setting the
					// first selection stops at the handler's guard. The handler is detached while
					// the second selection is set, so showing the device's values writes nothing.
					comboBox2.Items.Add("Always on");
					comboBox2.Items.Add("1 Minute");
					comboBox2.Items.Add("2 Minutes");
					comboBox2.Items.Add("5 Minutes");
					comboBox2.Items.Add("10 Minutes");
					comboBox2.Items.Add("15 Minutes");
					comboBox2.Items.Add("30 Minutes");

					comboBox2.EndUpdate();



					// If this read fails, the second list keeps its items but has no selection, so
					// nothing is written until the user picks an entry there.
					if(MyDeviceApi.aDeviceGetExternalSuspendTime(ptrRet) == false)
					{
						ErrorResult.FuncError(this.Name);
						return;
					}


					nTimeOut = Marshal.ReadInt32(ptrRet);

					comboBox2.SelectedIndexChanged -= new System.EventHandler(this.comboBox_SelectedIndexChanged);
					switch(nTimeOut)
					{
						case 0:
							comboBox2.SelectedIndex = 0;
							break;
						case 60:
							comboBox2.SelectedIndex = 1;
							break;
						case 120:
							comboBox2.SelectedIndex = 2;
							break;
						case 300:
							comboBox2.SelectedIndex = 3;
							break;
						case 600:
							comboBox2.SelectedIndex = 4;
							break;
						case 900:
							comboBox2.SelectedIndex = 5;
							break;
						case 1800:
							comboBox2.SelectedIndex = 6;
							break;
						default:
							comboBox2.SelectedIndex = 0;
							break;
					}
					// Reattached so that later user picks in the second list write both timeouts.
					comboBox2.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);


				}
				finally
				{
					Marshal.FreeHGlobal(ptrRet);
				}
			}
		}
	}
}
