using System;
using System.Text;
using System.Runtime.InteropServices;

using DeviceApi;

namespace DeviceApiSample.Sources
{
	public partial class aDeviceGetScannerSN
	{
		private void OnFocus(object sender, System.EventArgs e)
		{
			CDeviceApi api = new CDeviceApi();
			if (api == null)
			{
				ErrorResult.ParamError(this.Name);
				return;
			}

			// Read like the model number: the size passed must match this allocation, and exactly
			// 64 bytes are decoded with the ANSI code page.
			IntPtr pData = Marshal.AllocHGlobal(260);
			try
			{
				if (!api.aDeviceGetScannerSN(pData, 260))
				{
					ErrorResult.FuncError(this.Name);
					return;
				}

				byte[] dest = new byte[64];
				Marshal.Copy(pData, dest, 0, 64);
				textBox.Text = Encoding.Default.GetString(dest, 0, 64);
			}
			finally
			{
				Marshal.FreeHGlobal(pData);
			}
		}
	}
}
