using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using DecodeApi;
using DecodeApi.net;

namespace tCapture
{
  public partial class Form1 : Form
  {
    public DecodeApi.net.CDecodeApi DecodeApi;
    private Graphics _formGraphics;

    // Decoder Module Type
    private UInt32 dwModuleType;
    // Support 2D Module
    private UInt32 isSupported2D;


    // Capture Parameters
    private ushort m_captureWidth;                      // Width of Cpature image
    private ushort m_captureHeight;                       // Height of Cpature image
    byte[] m_pCaptureData;                          // Pointer to Capture Image Data received from library
    private UInt32 m_captureDataSize;                     // Size of Capture Image received from Library
    DecodeApi.net.CDecodeApi.BMP_FORMAT   m_CaptureBmp;     // Structure to store serial Handler, dib pointer for bitmap
    private IntPtr m_hCaptureBitmap;                     // Blank BItmap handler

    public unsafe Form1()
    {
      InitializeComponent();

      // Created once and reused for every preview draw.
      _formGraphics = this.CreateGraphics();

      // Get Decode Library Handler
      DecodeApi = new CDecodeApi();

      // 1D or 2D or 5MP Module ?
      UInt32 dwModuleType;
      DecodeApi.aDecodeGetModuleType(&dwModuleType);
      this.dwModuleType = dwModuleType;
      // Only these module types are asked about 2D support. Any other type counts as unsupported.
      if( (dwModuleType == 8) || (dwModuleType == 7) || (dwModuleType == 4) || (dwModuleType == 5) )
      {
        UInt32 result2D;
        DecodeApi.aDecodeGetSupport2D(&result2D);
        this.isSupported2D	= result2D;
      }
      else
      {
        this.isSupported2D	= 0;
      }

      if( 0==this.isSupported2D )
      {
      	DecodeApi.Close();
      	
        Application.Exit();
        return;
      }

      DecodeApi.aDecodeSetDecodeEnable(1);
      DecodeApi.aDecodeSetScanImageMode(1);
      DecodeApi.aDecodeImageSetLightMode(3);

      // Type 8 captures into a managed buffer sized at capture time. Other types capture into a
      // DIB that is created once here and reused.
      if( dwModuleType == 8 )
      {
        ushort width, height;
        DecodeApi.aDecodeImageCaptureGetWidthHeight(&width, &height);
        m_captureWidth	= width;
        m_captureHeight	= height;

        m_pCaptureData = null;
        m_captureDataSize = 0;
      }
      else
      {
        CDecodeApi.BMP_FORMAT	cbmp;
        m_hCaptureBitmap = DecodeApi.aDecodeImageCreateDibBMPFORMAT(&cbmp ,752,480);
        m_CaptureBmp=cbmp;
      }
    }

    void buttonPreviewCapture_Click(object sender, EventArgs e)
    {
      // For Testing with HW trigger or alognthis Aming
      DecodeApi.aDecodeSetAimOn(0x01);
      DecodeApi.aDecodeSetIllumOn(0x01);

      // If preview started, stop
      PreviewStop();

      // Preview and capture
      PreviewCapture();

      DecodeApi.aDecodeSetAimOn(0x0);
      DecodeApi.aDecodeSetIllumOn(0x0);
    }

    /// <summary>
    /// Also runs on the form's Closed event, unless Exit has run it already. The device is reset in
    /// this order and then the library is closed.
    /// </summary>
    void buttonExit_Click(object sender, EventArgs e)
    {
      PreviewStop();
      DecodeApi.aDecodeSetScanImageMode(0);
      DecodeApi.aDecodeSetAimOn(0x0);
      DecodeApi.aDecodeSetIllumOn(0x0);

      DecodeApi.aDecodeSetTriggerMode(0);//NORMAL

      	DecodeApi.Close();
      _formGraphics.Dispose();
      this.Closed -= new EventHandler(this.buttonExit_Click);
      Application.Exit();
    }

    // Preview Camera Image Stop
    private void PreviewStop()
    {
      DecodeApi.aDecodeImageStreamStop();
    }

    ////
    // Preview and capture
    ////
    private unsafe void PreviewCapture()
    {
      UInt32 dwCaptureDataSize = 0;

      if ( dwModuleType == 8 )
      {
        // A null buffer only asks for the required size. The second call below fills the buffer.
        DecodeApi.aDecodeImageCapture(null, &dwCaptureDataSize);

        // The buffer only grows. It is reused across captures while it is big enough.
        if ( m_captureDataSize < dwCaptureDataSize )
        {
          m_captureDataSize = dwCaptureDataSize;
          m_pCaptureData = new byte[m_captureDataSize];
        }

        // A zero size means no buffer was ever allocated, so indexing it would throw.
        if(m_captureDataSize!=0) {
          unsafe {
            fixed(byte* ptr = &m_pCaptureData[0]) {
              DecodeApi.aDecodeImageCapture(ptr, null);
            }

            Bitmap bitmapImage = new Bitmap( m_captureWidth, m_captureHeight, PixelFormat.Format24bppRgb);
	unsafe {
            System.Drawing.Imaging.BitmapData bitmapData = bitmapImage.LockBits(new Rectangle(0,0,bitmapImage.Width,bitmapImage.Height), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
            IntPtr ptr = bitmapData.Scan0;
            
            byte[] isrc = m_pCaptureData;
            // Each grey byte after the 1078-byte BMP header becomes one 24-bit pixel: its value is
            // written to the blue, green and red bytes.
            for (int i=0; i<(m_captureDataSize-1078); ++i)
            {
	            Marshal.Copy(isrc, 1078 + i, ptr, 1);
	            ptr = ptr + 1;
	            Marshal.Copy(isrc, 1078 + i, ptr, 1);
	            ptr = ptr + 1;
	            Marshal.Copy(isrc, 1078 + i, ptr, 1);
	            ptr = ptr + 1;
            }
            bitmapImage.UnlockBits(bitmapData);
            DrawBitmap(bitmapImage);

            // Save CAptured Image
        bitmapImage.Save("\\Captured.jpg", System.Drawing.Imaging.ImageFormat.Jpeg);
        bitmapImage.Dispose();
        	}

          }
        }
      }
      else
      {
        DecodeApi.aDecodeImageCapture(m_CaptureBmp.pImageData, &dwCaptureDataSize);

        // The DIB filled by the capture call above is shown through its bitmap handle.
        using (Bitmap bitmap = Bitmap.FromHbitmap(m_hCaptureBitmap))
          DrawBitmap(bitmap);
      }

    }
    private void DrawBitmap(Bitmap bitmap)
    {
			// The preview is always scaled from a 752x480 source area into a 240x200 area of the
			// form.
			Rectangle destRect = new Rectangle(0,0,240,200);
			Rectangle srcRect = new Rectangle(0,0,752,480);
			GraphicsUnit units = GraphicsUnit.Pixel;
			_formGraphics.DrawImage(bitmap,destRect,srcRect,units);
    }
  }
}
