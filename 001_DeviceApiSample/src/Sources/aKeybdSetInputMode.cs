/*
 * Lets the user pick the keypad input mode from a combo box of five modes. On the first Enter, the
 * control reads the device's current mode and selects the matching row. Every selection change,
 * including that first one, writes the chosen mode back through a new CDeviceApi. The order of
 * items added in the constructor is the contract between the two switches: row index 0–4 maps to
 * the same mode in both directions.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using DeviceApi;
using System.Runtime.InteropServices;

namespace DeviceApiSample.Sources
{
	/// <summary>
	/// Summary description for aKeybdSetInputMode.
	/// </summary>
	public class aKeybdSetInputMode : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Makes OnFocus read the device only on the first Enter.
		/// </summary>
		private bool m_bOpen = false;		//  aKeybdSetInputMode 전용

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ComboBox comboBox;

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
			this.comboBox = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// comboBox
			// 
			this.comboBox.Location = new System.Drawing.Point(44, 78);
			this.comboBox.Name = "comboBox";
			this.comboBox.Size = new System.Drawing.Size(150, 22);
			this.comboBox.TabIndex = 0;
			this.comboBox.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			// 
			// aKeybdSetInputMode
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.comboBox);
			this.Name = "KeybdSetInputMode";
			this.Size = new System.Drawing.Size(240, 200);
			this.Enter += new System.EventHandler(this.OnFocus);
			this.ResumeLayout(false);
		}
		#endregion

		public aKeybdSetInputMode()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// UserControl name
			this.Name = "aKeybdSetInputMode";

			// Insertion order fixes the row indices that both switch statements use, so reordering
			// these lines means changing both switches too.
			comboBox.Items.Add("INPUTMODE_NUMERIC");
			comboBox.Items.Add("INPUTMODE_UPPER");
			comboBox.Items.Add("INPUTMODE_LOWER");
			comboBox.Items.Add("INPUTMODE_FUNCBLUE");
			comboBox.Items.Add("INPUTMODE_CTRLRED");
			comboBox.EndUpdate();
		}

		#region OnControl Event
		private void comboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// For any index outside 0–4, such as -1 when nothing is selected, this stays 0 and
			// that 0 is still sent to the device.
			uint uiMode = 0;

			switch ( comboBox.SelectedIndex )
			{
				case 0: 
					uiMode = (uint)_KEYINPUTMODE_T.INPUTMODE_NUMERIC;
					break;
				case 1: 
					uiMode = (uint)_KEYINPUTMODE_T.INPUTMODE_UPPER;
					break;
				case 2: 
					uiMode = (uint)_KEYINPUTMODE_T.INPUTMODE_LOWER;
					break;
				case 3: 
					uiMode = (uint)_KEYINPUTMODE_T.INPUTMODE_FUNCBLUE;
					break;
				case 4: 
					uiMode = (uint)_KEYINPUTMODE_T.INPUTMODE_CTRLRED;
					break;
			}// end switch()

			// Each change creates its own API object rather than keeping one as a field.
			CDeviceApi api = new CDeviceApi();

			if( null == api )
			{
				ErrorResult.ParamError(Name);
				return;
			}

			// On failure the combo box keeps the new selection, although the device did not take
			// it.
			if( (false == api.aKeybdSetInputMode(uiMode)) )
			{
				ErrorResult.FuncError(Name);
				return;
			}
		}
		private void OnFocus(object sender, System.EventArgs e)
		{
			if( false == m_bOpen )
			{
				// Set before the read, so a failed read is not retried on later Enter events.
				m_bOpen = true;
				CDeviceApi api = new CDeviceApi();

				if( null == api )
				{
					ErrorResult.ParamError(Name);
					return;
				}

				int mode = 0;
				IntPtr pMode = Marshal.AllocHGlobal(sizeof ( UInt32 ));

				try
				{
					if( false == api.aKeybdGetInputMode(pMode) )
					{
						ErrorResult.FuncError(Name);
						return;
					}

					mode = Marshal.ReadInt32(pMode);

					// A mode outside these five cases leaves the selection unchanged, and no write
					// follows.
					switch ( (_KEYINPUTMODE_T)mode )
					{
						case _KEYINPUTMODE_T.INPUTMODE_NUMERIC:
							// Changing SelectedIndex raises SelectedIndexChanged, which writes
							// this same mode back to the device.
							comboBox.SelectedIndex = 0;
							break;

						case _KEYINPUTMODE_T.INPUTMODE_UPPER:
							comboBox.SelectedIndex = 1;
							break;

						case _KEYINPUTMODE_T.INPUTMODE_LOWER:
							comboBox.SelectedIndex = 2;
							break;

						case _KEYINPUTMODE_T.INPUTMODE_FUNCBLUE:
							comboBox.SelectedIndex = 3;
							break;

						case _KEYINPUTMODE_T.INPUTMODE_CTRLRED:
							comboBox.SelectedIndex = 4;
							break;
					}// end switch()
				}
				finally
				{
					// Freed on both the success and the early-return paths.
					Marshal.FreeHGlobal(pMode);
				}
				
			}// end if
		}// end OnFocus()



		#endregion
	}
}
