/*
 * Reads a version and a build date from the device through aDeviceGetSbootInfo, once, when the
 * page first gains focus, and shows them in two read-only text boxes. OnFocus has the device API
 * fill an unmanaged buffer, copies it into an IMAGEINFO_T, formats its fields, and frees the
 * buffer in a finally block.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace DeviceApiSample.Sources
{
	public class aDeviceGetSbootVersion : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox textBox;
		private System.Windows.Forms.TextBox textBox2;
		private bool m_bOpen = false;

		public aDeviceGetSbootVersion()
		{
			InitializeComponent();
			// This name, not the class name, is what the error reports receive.
			this.Name = "aDeviceGetSbootInfo";
		}


		/// <summary>
		/// Enter is raised each time the page gains focus. The flag is set before the device
		/// call, so the read runs only once, and a failed read is not retried.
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

				// The 40-byte buffer is freed in the finally block, also on the early return after
				// a failed device call.
				IntPtr ptrRet = Marshal.AllocHGlobal(40);
				try
				{
					if(MyDeviceApi.aDeviceGetSbootInfo(ptrRet) == false)
					{
						ErrorResult.FuncError(this.Name);
						return;
					}

					IMAGEINFO_T ImageInfo;
					ImageInfo = (IMAGEINFO_T)Marshal.PtrToStructure(ptrRet, typeof(IMAGEINFO_T));

					// Major and Minor are zero-padded to two digits, so Major 1 and Minor 5 give
					// "01.05 ".
					textBox.Text = String.Format("{0:D2}.", ImageInfo.Major);
					textBox.Text += string.Format("{0:D2} ", ImageInfo.Minor);
					if(ImageInfo.Distri != 0)
					{
						// A nonzero Distri is appended as two characters: the low byte first, then
						// the value shifted right by eight.
						char[] strDistri = new char[2];
						strDistri[0] = Convert.ToChar(ImageInfo.Distri & 0xFF);
						strDistri[1] = Convert.ToChar(ImageInfo.Distri>>8);
						textBox.Text += strDistri[0];
						textBox.Text += strDistri[1];
					}

					// Month is not padded but Day is, so month 3 and day 7 start the text as
					// "3/07/".
					textBox2.Text = string.Format("{0}/", ImageInfo.Month);
					textBox2.Text += string.Format("{0:D2}/", ImageInfo.Day);
					textBox2.Text += string.Format("{0}", ImageInfo.Year);

				}
				finally
				{
					Marshal.FreeHGlobal(ptrRet);
				}
			}
		}

		/// <summary>
		/// 리소스를 해제합니다.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region 구성 요소 디자이너에서 생성한 코드 
		/// <summary>
		/// 디자이너 지원에 필요한 메서드입니다.
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			this.textBox = new System.Windows.Forms.TextBox();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// textBox
			// 
			this.textBox.Location = new System.Drawing.Point(50, 70);
			this.textBox.Name = "textBox";
			this.textBox.ReadOnly = true;
			this.textBox.Size = new System.Drawing.Size(140, 24);
			this.textBox.TabIndex = 0;
			// 
			// textBox2
			// 
			this.textBox2.Location = new System.Drawing.Point(50, 100);
			this.textBox2.Name = "textBox2";
			this.textBox2.ReadOnly = true;
			this.textBox2.Size = new System.Drawing.Size(140, 24);
			this.textBox2.TabIndex = 0;
			// 
			// aDeviceGetSbootVersion
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.textBox);
			this.Controls.Add(this.textBox2);
			this.Name = "aDeviceGetSbootInfo";
			this.Size = new System.Drawing.Size(240, 200);
			this.Enter += new System.EventHandler(this.OnFocus);
			this.ResumeLayout(false);

		}
		#endregion

	}
}
