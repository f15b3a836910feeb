using System;
using System.Runtime.InteropServices;

using DeviceApi;

namespace DeviceApiSample.Sources
{
	public partial class aDeviceGetManufactureDate
	{
		private void OnFocus(object sender, System.EventArgs e)
		{
			if (m_bOpen == false)
			{
				m_bOpen = true;
				CDeviceApi api = new CDeviceApi();
				if (api == null)
				{
					ErrorResult.ParamError(this.Name);
					return;
				}

				// Holds one DATETIME; freed in finally, including on the early return.
				IntPtr pDateTime = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(DATETIME)));
				try
				{
					if (!api.aDeviceGetManufactureDate(pDateTime))
					{
						ErrorResult.FuncError(this.Name);
						return;
					}

					DATETIME date = (DATETIME)Marshal.PtrToStructure(pDateTime, typeof(DATETIME));

					// Shown as month/day/year with the day padded, like the image dates, e.g.
					// 3/07/2010.
					textBox.Text = string.Format("{0}/{1:D2}/{2}", date.dwMonth, date.dwDay, date.dwYear);
				}
				finally
				{
					Marshal.FreeHGlobal(pDateTime);
				}
			}
		}
	}
}
