using System;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using DeviceApiSample.Sources;

namespace DeviceApiSample
{
	/// <summary>
	/// Main window: the list names every panel in Sources, and the chosen panel is shown below it.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ComboBox comboBox;
		private System.Windows.Forms.Panel panelArea;

		/// <summary>
		/// List order; a panel is created on its first pick and kept, so it keeps its state.
		/// </summary>
		private static readonly Type[] m_types = {
			typeof(AccelerometerFunction), typeof(GyroscopeSetIntTarget), typeof(SensorCalibration),
			typeof(SensorEnable), typeof(SensorGetCurrentValue1), typeof(SensorGetCurrentValue2),
			typeof(aBacklightSetValueOnBattery), typeof(aBacklightSetValueOnExternal), typeof(aBtEnable),
			typeof(aBtGetMacAddress), typeof(aBtPairing), typeof(aBuzzerPlay), typeof(aBuzzerVolume),
			typeof(aDeviceGetCameraType), typeof(aDeviceGetCpldVersion), typeof(aDeviceGetDisplayType),
			typeof(aDeviceGetGpsType), typeof(aDeviceGetHardwareInfo), typeof(aDeviceGetIplInfo),
			typeof(aDeviceGetIplVersion), typeof(aDeviceGetLicenseKey), typeof(aDeviceGetManufactureDate),
			typeof(aDeviceGetModelNumber), typeof(aDeviceGetNandType), typeof(aDeviceGetOsDateTime),
			typeof(aDeviceGetOsInfo), typeof(aDeviceGetRfidType), typeof(aDeviceGetSbootVersion),
			typeof(aDeviceGetScannerFocus), typeof(aDeviceGetScannerSN), typeof(aDeviceGetTouchType),
			typeof(aDeviceGetXldrInfo), typeof(aDeviceSetBatterySuspendTime), typeof(aDisplaySetBkltBrightness),
			typeof(aGPSSetPoweredTimeInSuspend), typeof(aKeybdGetKeymapID), typeof(aKeybdSetBacklightBrightness),
			typeof(aKeybdSetInputMode), typeof(aKeybdSetKeyEnable), typeof(aKeybdSetKeyInputState),
			typeof(aLedSet), typeof(aPhoneSetPowerOn), typeof(aWiFiGetModuleName),
		};
		private UserControl[] m_panels = new UserControl[m_types.Length];

		/// <summary>
		/// Model family read from the device, passed to the panels whose constructor takes it.
		/// </summary>
		private uint m_dwVersion;

		public MainForm()
		{
			InitializeComponent();

			m_dwVersion = GetVersion();
			foreach (Type type in m_types)
			{
				comboBox.Items.Add(type.Name);
			}
		}

		/// <summary>
		/// The model family is the first two digits of the model number, e.g. "DEV-6000" gives 60.
		/// A failed read gives 0.
		/// </summary>
		private uint GetVersion()
		{
			DeviceApi.CDeviceApi oDeviceAPI = new DeviceApi.CDeviceApi();
			IntPtr pData = Marshal.AllocHGlobal(260);
			try
			{
				if (!oDeviceAPI.aDeviceGetModelNumber(pData, 260))
				{
					ErrorResult.FuncError("aDeviceGetModelNumber");
					return 0;
				}

				byte[] dest = new byte[64];
				Marshal.Copy(pData, dest, 0, 64);

				string digits = "";
				foreach (char c in Encoding.Default.GetString(dest, 0, 64))
				{
					if (char.IsDigit(c))
						digits += c;
				}
				return (digits.Length < 2) ? 0 : uint.Parse(digits.Substring(0, 2));
			}
			finally
			{
				Marshal.FreeHGlobal(pData);
			}
		}

		private void comboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// While the list is open the arrow keys only browse; the pick is shown when it closes.
			int nIndex = comboBox.SelectedIndex;
			if (nIndex < 0 || comboBox.DroppedDown)
				return;

			if (m_panels[nIndex] == null)
			{
				Type type = m_types[nIndex];
				// Only the model-dependent panels have a constructor taking the version.
				if (type.GetConstructor(new Type[] { typeof(uint) }) != null)
					m_panels[nIndex] = (UserControl)Activator.CreateInstance(type, m_dwVersion);
				else
					m_panels[nIndex] = (UserControl)Activator.CreateInstance(type);
			}

			panelArea.Controls.Clear();
			panelArea.Controls.Add(m_panels[nIndex]);

			// Focusing the panel raises its Enter, which most panels use to read the device.
			m_panels[nIndex].Focus();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.comboBox = new System.Windows.Forms.ComboBox();
			this.panelArea = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// comboBox
			// 
			this.comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox.Location = new System.Drawing.Point(0, 0);
			this.comboBox.Name = "comboBox";
			this.comboBox.Size = new System.Drawing.Size(240, 22);
			this.comboBox.TabIndex = 0;
			this.comboBox.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			this.comboBox.DropDownClosed += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			// 
			// panelArea
			// 
			this.panelArea.Location = new System.Drawing.Point(0, 24);
			this.panelArea.Name = "panelArea";
			this.panelArea.Size = new System.Drawing.Size(240, 220);
			this.panelArea.TabIndex = 1;
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(240, 244);
			this.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.Controls.Add(this.panelArea);
			this.Controls.Add(this.comboBox);
			this.Name = "MainForm";
			this.Text = "DeviceApiSample";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
