/*
 * Each time the panel gets focus, it reads the scanner focus into four unmanaged bytes and shows
 * it as a signed decimal; unlike the date panel there is no once-only flag, so every focus
 * re-reads it.
 */
using System;
using System.Runtime.InteropServices;

using DeviceApi;

namespace DeviceApiSample.Sources
{
	public partial class aDeviceGetScannerFocus
	{
		private void OnFocus(object sender, System.EventArgs e)
		{
			CDeviceApi api = new CDeviceApi();
			if (api == null)
			{
				ErrorResult.ParamError(this.Name);
				return;
			}

			// Four bytes receive the 32-bit focus value.
			IntPtr pFocus = Marshal.AllocHGlobal(4);
			try
			{
				if (!api.aDeviceGetScannerFocus(pFocus))
				{
					ErrorResult.FuncError(this.Name);
					return;
				}

				textBox.Text = string.Format("{0}", Marshal.ReadInt32(pFocus));
			}
			finally
			{
				Marshal.FreeHGlobal(pFocus);
			}
		}
	}
}
