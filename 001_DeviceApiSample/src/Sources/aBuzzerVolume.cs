/*
 * Shows and sets two buzzer volumes, system and scan, using a combo box for each. On the first
 * Enter, both volumes are read from the device and each is mapped to a combo index. Execute maps
 * both indexes back to _BUZZER_VOLUME values and writes the system volume first and then the
 * decode volume. A failed system write stops before the decode write. Both switches depend on the
 * combo lists staying in the order Mute, Soft, Loud.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace DeviceApiSample.Sources
{
	/// <summary>
	/// aBuzzerVolume에 대한 요약 설명입니다.
	/// </summary>
	public class aBuzzerVolume : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label label_system;
		private System.Windows.Forms.Label label_scan;
		private System.Windows.Forms.Button button_execute;
		private System.Windows.Forms.ComboBox comboBox_system;
		private System.Windows.Forms.ComboBox comboBox_scan;
		
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Makes the device read in OnFocus run only on the first Enter, even when that read fails.
		/// </summary>
		private bool m_bOpen = false;

		public aBuzzerVolume()
		{
			// 이 호출은 Windows.Forms 양식 디자이너에 필요합니다.
			InitializeComponent();

			// This name, not the class name, labels the ErrorResult reports from this control.
			this.Name = "BuzzerVolume";
			
			// 새로 추가된 항목
			this.comboBox_system.Items.Add("Mute");
			this.comboBox_system.Items.Add("Soft");
			this.comboBox_system.Items.Add("Loud");
			this.comboBox_system.EndUpdate();
			
			this.comboBox_scan.Items.Add("Mute");
			this.comboBox_scan.Items.Add("Soft");
			this.comboBox_scan.Items.Add("Loud");
			this.comboBox_scan.EndUpdate();
		}

		/// <summary> 
		/// 사용 중인 모든 리소스를 정리합니다.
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

		#region 구성 요소 디자이너에서 생성한 코드
		/// <summary> 
		/// 디자이너 지원에 필요한 메서드입니다.
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
            this.label_system = new System.Windows.Forms.Label();
            this.label_scan = new System.Windows.Forms.Label();
            this.button_execute = new System.Windows.Forms.Button();
            this.comboBox_system = new System.Windows.Forms.ComboBox();
            this.comboBox_scan = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // label_system
            // 
            this.label_system.Location = new System.Drawing.Point(21, 46);
            this.label_system.Name = "label_system";
            this.label_system.Size = new System.Drawing.Size(51, 21);
            this.label_system.Text = "System";
            // 
            // label_scan
            // 
            this.label_scan.Location = new System.Drawing.Point(21, 84);
            this.label_scan.Name = "label_scan";
            this.label_scan.Size = new System.Drawing.Size(51, 21);
            this.label_scan.Text = "Scan";
            // 
            // button_execute
            // 
            this.button_execute.Location = new System.Drawing.Point(47, 133);
            this.button_execute.Name = "button_execute";
            this.button_execute.Size = new System.Drawing.Size(150, 31);
            this.button_execute.TabIndex = 3;
            this.button_execute.Text = "Execute";
            this.button_execute.Click += new System.EventHandler(this.button_execute_Click);
            // 
            // comboBox_system
            // 
            this.comboBox_system.Location = new System.Drawing.Point(85, 46);
            this.comboBox_system.Name = "comboBox_system";
            this.comboBox_system.Size = new System.Drawing.Size(118, 23);
            this.comboBox_system.TabIndex = 6;
            // 
            // comboBox_scan
            // 
            this.comboBox_scan.Location = new System.Drawing.Point(85, 84);
            this.comboBox_scan.Name = "comboBox_scan";
            this.comboBox_scan.Size = new System.Drawing.Size(118, 23);
            this.comboBox_scan.TabIndex = 6;
            // 
            // aBuzzerVolume
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.comboBox_scan);
            this.Controls.Add(this.comboBox_system);
            this.Controls.Add(this.button_execute);
            this.Controls.Add(this.label_scan);
            this.Controls.Add(this.label_system);
            this.Name = "aBuzzerVolume";
            this.Size = new System.Drawing.Size(240, 200);
            this.Enter += new System.EventHandler(this.OnFocus);
            this.ResumeLayout(false);
        }
		#endregion

		private void OnFocus(object sender, EventArgs e)   
		{
			if (m_bOpen == false)
			{
				m_bOpen = true;

				DeviceApi.CDeviceApi api = new DeviceApi.CDeviceApi();
				if (api == null)
				{
					ErrorResult.ParamError(this.Name);
					return;
				}

				// Each buffer receives one 32-bit volume. The finally block frees both on every
				// path, including the early returns.
				IntPtr ptr_sys_val = Marshal.AllocHGlobal(4);
				IntPtr ptr_scandec_val = Marshal.AllocHGlobal(4);
				
				try
				{
					if (!api.aBuzzerGetSystemVolume(ptr_sys_val))
					{
						ErrorResult.FuncError(this.Name);
						return;
					}
					
					_BUZZER_VOLUME sys_val = (_BUZZER_VOLUME) Marshal.ReadInt32(ptr_sys_val);
					
					// A value matching none of the three cases leaves the combo unselected on this
					// first open.
					switch (sys_val)
					{
						case _BUZZER_VOLUME.BUZZER_VOLUME_MUTE:
							this.comboBox_system.SelectedIndex = 0;
							break;
						case _BUZZER_VOLUME.BUZZER_VOLUME_SOFT:
							this.comboBox_system.SelectedIndex = 1;
							break;
						case _BUZZER_VOLUME.BUZZER_VOLUME_LOUD:
							this.comboBox_system.SelectedIndex = 2;
							break;
					}
					
					// This call is reached only after the system read succeeds. If the system read
					// fails, the scan combo stays unselected.
					if (!api.aBuzzerGetDecodeVolume(ptr_scandec_val))
					{
						ErrorResult.FuncError(this.Name);
						return;
					}
					
					_BUZZER_VOLUME decod_val = (_BUZZER_VOLUME) Marshal.ReadInt32(ptr_scandec_val);
					
					switch(decod_val)
					{
						case _BUZZER_VOLUME.BUZZER_VOLUME_MUTE:
							this.comboBox_scan.SelectedIndex = 0;
							break;
						case _BUZZER_VOLUME.BUZZER_VOLUME_SOFT:
							this.comboBox_scan.SelectedIndex = 1;
							break;
						case _BUZZER_VOLUME.BUZZER_VOLUME_LOUD:
							this.comboBox_scan.SelectedIndex = 2;
							break;
					}
				}
				finally
				{
					Marshal.FreeHGlobal(ptr_sys_val);
					Marshal.FreeHGlobal(ptr_scandec_val);
				}
			}
		}

		private void button_execute_Click(object sender, EventArgs e)
		{
			// The initial 0 is what gets sent for any index outside 0 through 2, such as -1 when
			// nothing is selected.
			uint nSystemVol = 0, nScanVol = 0;
			int nIdx = this.comboBox_system.SelectedIndex;
			
			switch(nIdx)
			{
				case 0 :
					nSystemVol = (uint)_BUZZER_VOLUME.BUZZER_VOLUME_MUTE;
					break;
					
				case 1 : 
					nSystemVol = (uint)_BUZZER_VOLUME.BUZZER_VOLUME_SOFT;
					break;
				
				case 2 :
					nSystemVol = (uint)_BUZZER_VOLUME.BUZZER_VOLUME_LOUD;
					break;
			}

			nIdx = this.comboBox_scan.SelectedIndex;
			
			switch(nIdx)
			{
				case 0 :
					nScanVol = (uint)_BUZZER_VOLUME.BUZZER_VOLUME_MUTE;
					break;
					
				case 1 : 
					nScanVol = (uint)_BUZZER_VOLUME.BUZZER_VOLUME_SOFT;
					break;
				
				case 2 :
					nScanVol = (uint)_BUZZER_VOLUME.BUZZER_VOLUME_LOUD;
					break;
			}

			DeviceApi.CDeviceApi api = new DeviceApi.CDeviceApi();
			if (api == null)
			{
				ErrorResult.ParamError(this.Name);
				return;
			}

			// The decode volume is written only if this call succeeds, so a failure here can leave
			// the two volumes out of step with the combo boxes.
			if (!api.aBuzzerSetSystemVolume(nSystemVol))
			{
				ErrorResult.FuncError(this.Name);
				return;
			}
			
			if (!api.aBuzzerSetDecodeVolume(nScanVol))
			{
				ErrorResult.FuncError(this.Name);
				return;
			}
		}
	}
}
