/*
 * Plays one buzzer tone built from three user inputs: a scale, a volume and a duration in
 * milliseconds. On Execute they are packed into a BUZZER_SOUND, copied into unmanaged memory and
 * passed to aBuzzerPlay. The scale and volume are sent as the raw SelectedIndex of their combo
 * boxes, so the order in which the items are added defines the values the device receives.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace DeviceApiSample.Sources
{
	/// <summary>
	/// Summary description for aBuzzerPlay.
	/// </summary>
	public class aBuzzerPlay : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.ComboBox comboBox_vol;
		private System.Windows.Forms.ComboBox comboBox_scale;
		private System.Windows.Forms.Button button_execute;
		private System.Windows.Forms.Label label_volume;
		private System.Windows.Forms.Label label_scale;
		private System.Windows.Forms.Label label_time;
		private System.Windows.Forms.TextBox textBox_time;

		public aBuzzerPlay()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			this.Name = "aBuzzerPlay";

			// 새로 추가된 항목
			this.comboBox_scale.Items.Add("SCALE_NONE");
			// The item position is the scale value sent, with SCALE_NONE at 0 and SCALE_C4 at 1.
			// The default index of 15 therefore selects SCALE_C6.
			this.comboBox_scale.Items.Add("SCALE_C4");
			this.comboBox_scale.Items.Add("SCALE_D4");
			this.comboBox_scale.Items.Add("SCALE_E4");
			this.comboBox_scale.Items.Add("SCALE_F4");
			this.comboBox_scale.Items.Add("SCALE_G4");
			this.comboBox_scale.Items.Add("SCALE_A4");
			this.comboBox_scale.Items.Add("SCALE_B4");
			this.comboBox_scale.Items.Add("SCALE_C5");
			this.comboBox_scale.Items.Add("SCALE_D5");
			this.comboBox_scale.Items.Add("SCALE_E5");
			this.comboBox_scale.Items.Add("SCALE_F5");
			this.comboBox_scale.Items.Add("SCALE_G5");
			this.comboBox_scale.Items.Add("SCALE_A5");
			this.comboBox_scale.Items.Add("SCALE_B5");
			this.comboBox_scale.Items.Add("SCALE_C6");
			this.comboBox_scale.Items.Add("SCALE_D6");
			this.comboBox_scale.Items.Add("SCALE_E6");
			this.comboBox_scale.Items.Add("SCALE_F6");
			this.comboBox_scale.Items.Add("SCALE_G6");
			this.comboBox_scale.Items.Add("SCALE_A6");
			this.comboBox_scale.Items.Add("SCALE_B6");
			this.comboBox_scale.Items.Add("SCALE_C7");
			this.comboBox_scale.EndUpdate();
			
			// Mute, Soft and Loud are sent as 0, 1 and 2. The default index of 2 sends Loud.
			this.comboBox_vol.Items.Add("Mute");
			this.comboBox_vol.Items.Add("Soft");
			this.comboBox_vol.Items.Add("Loud");
			this.comboBox_vol.EndUpdate();

			this.comboBox_scale.SelectedIndex = 15;
			this.comboBox_vol.SelectedIndex = 2;
			this.textBox_time.Text = "500";
		}

		private void button_execute_Click(object sender, EventArgs e)
		{
			DeviceApi.CDeviceApi api = new DeviceApi.CDeviceApi();
			if (api == null)
			{
				ErrorResult.ParamError(this.Name);
				return;
			}

			BUZZER_SOUND buzzer = new BUZZER_SOUND();

			buzzer.scale = (uint) this.comboBox_scale.SelectedIndex;
			buzzer.volume = (uint) this.comboBox_vol.SelectedIndex;
			// Empty or non-numeric text is a parameter error. MaxLength 4 keeps typed input at
			// 9999 or below.
			ushort millisecond;
			if (!ushort.TryParse(this.textBox_time.Text, out millisecond))
			{
				ErrorResult.ParamError(this.Name);
				return;
			}
			// At this point the text parsed as a ushort. With the default text "500", the tone
			// lasts 500 ms.
			buzzer.millisecond = millisecond;

			// The block is sized from the marshalled layout of BUZZER_SOUND, so any field added to
			// that struct grows the block with it.
			IntPtr ptr_buz = Marshal.AllocHGlobal(Marshal.SizeOf(buzzer));

			try
			{
				// The false argument skips freeing old contents, since the block was just
				// allocated and holds nothing yet.
				Marshal.StructureToPtr(buzzer,ptr_buz,false);
				if (!api.aBuzzerPlay(ptr_buz))
				{
					ErrorResult.FuncError(this.Name);
					return;
				}
			}
			finally
			{
				// The block is released whether the play call succeeds or fails.
				Marshal.FreeHGlobal(ptr_buz);
			}
		}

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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.comboBox_vol = new System.Windows.Forms.ComboBox();
			this.comboBox_scale = new System.Windows.Forms.ComboBox();
			this.button_execute = new System.Windows.Forms.Button();
			this.label_volume = new System.Windows.Forms.Label();
			this.label_scale = new System.Windows.Forms.Label();
			this.label_time = new System.Windows.Forms.Label();
			this.textBox_time = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// comboBox_vol
			// 
			this.comboBox_vol.Location = new System.Drawing.Point(93, 68);
			this.comboBox_vol.Name = "comboBox_vol";
			this.comboBox_vol.Size = new System.Drawing.Size(118, 23);
			this.comboBox_vol.TabIndex = 10;
			// 
			// comboBox_scale
			// 
			this.comboBox_scale.Location = new System.Drawing.Point(93, 33);
			this.comboBox_scale.Name = "comboBox_scale";
			this.comboBox_scale.Size = new System.Drawing.Size(118, 23);
			this.comboBox_scale.TabIndex = 11;
			// 
			// button_execute
			// 
			this.button_execute.Location = new System.Drawing.Point(54, 145);
			this.button_execute.Name = "button_execute";
			this.button_execute.Size = new System.Drawing.Size(150, 31);
			this.button_execute.TabIndex = 9;
			this.button_execute.Text = "Execute";
			this.button_execute.Click += new System.EventHandler(this.button_execute_Click);
			// 
			// label_volume
			// 
			this.label_volume.Location = new System.Drawing.Point(29, 69);
			this.label_volume.Name = "label_volume";
			this.label_volume.Size = new System.Drawing.Size(51, 21);
			this.label_volume.Text = "Volume";
			// 
			// label_scale
			// 
			this.label_scale.Location = new System.Drawing.Point(29, 33);
			this.label_scale.Name = "label_scale";
			this.label_scale.Size = new System.Drawing.Size(51, 21);
			this.label_scale.Text = "Scale";
			// 
			// label_time
			// 
			this.label_time.Location = new System.Drawing.Point(29, 105);
			this.label_time.Name = "label_time";
			this.label_time.Size = new System.Drawing.Size(51, 21);
			this.label_time.Text = "Time";
			// 
			// textBox_time
			// 
			this.textBox_time.Location = new System.Drawing.Point(93, 103);
			this.textBox_time.MaxLength = 4;
			this.textBox_time.Name = "textBox_time";
			this.textBox_time.Size = new System.Drawing.Size(118, 23);
			this.textBox_time.TabIndex = 15;
			// 
			// aBuzzerPlay
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.textBox_time);
			this.Controls.Add(this.comboBox_vol);
			this.Controls.Add(this.comboBox_scale);
			this.Controls.Add(this.button_execute);
			this.Controls.Add(this.label_time);
			this.Controls.Add(this.label_volume);
			this.Controls.Add(this.label_scale);
			this.Name = "aBuzzerPlay";
			this.Size = new System.Drawing.Size(240, 200);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
