// Stand-in for the imager module's decode library (DecodeApi.net): a simulated 2D imager of
// module type 8 that gives a new synthetic 752x480 grey frame on every capture.
using System;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace DecodeApi
{
  /// <summary>Size of the imager's frames.</summary>
  public static class ImagerFrame
  {
    public const ushort Width = 752, Height = 480;
  }
}

namespace DecodeApi.net
{
  public unsafe class CDecodeApi
  {
    /// <summary>A DIB made by the library: pImageData points at its pixels.</summary>
    public struct BMP_FORMAT
    {
      public byte* pImageData;
    }

    /// <summary>Module type the simulated device reports (8 unless set otherwise).</summary>
    public static uint ModuleType = 8;

    public uint DecodeEnable, ScanImageMode, LightMode, AimOn, IllumOn, TriggerMode;
    public int Frames;
    public bool Closed;

    const int BmpHeaderSize = 1078;
    IntPtr dibBits;
    int dibWidth, dibHeight;

    public void aDecodeGetModuleType(UInt32* pType) { *pType = ModuleType; }
    public void aDecodeGetSupport2D(UInt32* pResult) { *pResult = 1; }
    public void aDecodeSetDecodeEnable(uint enable) { DecodeEnable = enable; }
    public void aDecodeSetScanImageMode(uint mode) { ScanImageMode = mode; }
    public void aDecodeImageSetLightMode(uint mode) { LightMode = mode; }
    public void aDecodeSetAimOn(uint on) { AimOn = on; }
    public void aDecodeSetIllumOn(uint on) { IllumOn = on; }
    public void aDecodeSetTriggerMode(uint mode) { TriggerMode = mode; }

    public void aDecodeImageCaptureGetWidthHeight(ushort* pWidth, ushort* pHeight)
    {
      *pWidth = ImagerFrame.Width;
      *pHeight = ImagerFrame.Height;
    }

    /// <summary>
    /// Into the library's DIB: 32-bit pixels. Elsewhere: an 8-bit grey top-down BMP (1078-byte
    /// header, then width*height bytes); a null buffer only gets the size.
    /// </summary>
    public void aDecodeImageCapture(byte* pData, UInt32* pSize)
    {
      bool toDib = pData != null && pData == (byte*)dibBits;
      int w = toDib ? dibWidth : ImagerFrame.Width, h = toDib ? dibHeight : ImagerFrame.Height;
      uint size = (uint)(toDib ? w * h * 4 : BmpHeaderSize + w * h);
      if (pSize != null)
        *pSize = size;
      if (pData == null)
        return;
      Frames++;
      if (toDib)
      {
        for (int i = 0; i < w * h; i++)
          ((uint*)pData)[i] = 0xFF000000u | Grey(i % w, i / w) * 0x010101u;
        return;
      }
      using (BinaryWriter bw = new BinaryWriter(new UnmanagedMemoryStream(pData, size, size, FileAccess.Write)))
      {
        bw.Write((ushort)0x4D42); bw.Write(size); bw.Write(0); bw.Write(BmpHeaderSize);
        bw.Write(40); bw.Write(w); bw.Write(-h); bw.Write((ushort)1); bw.Write((ushort)8);
        bw.Write(0); bw.Write(w * h); bw.Write(2835); bw.Write(2835); bw.Write(256); bw.Write(0);
        for (uint g = 0; g < 256; g++)
          bw.Write(g * 0x010101u);
        for (int i = 0; i < w * h; i++)
          bw.Write(Grey(i % w, i / w));
      }
    }

    // Diagonal stripes that grow narrower from one frame to the next (five widths in turn).
    byte Grey(int x, int y)
    {
      return (byte)((x + y) * (Frames % 5 + 1));
    }

    /// <summary>
    /// Makes a DIB of the given size. The handle is a libgdiplus bitmap over pImageData, which is
    /// what Mono's Bitmap.FromHbitmap takes.
    /// </summary>
    public IntPtr aDecodeImageCreateDibBMPFORMAT(BMP_FORMAT* pBmp, int width, int height)
    {
      dibWidth = width; dibHeight = height;
      dibBits = Marshal.AllocHGlobal(width * height * 4);
      pBmp->pImageData = (byte*)dibBits;
      IntPtr bitmap;
      GdipCreateBitmapFromScan0(width, height, width * 4, PixelFormat.Format32bppRgb, dibBits, out bitmap);
      return bitmap;
    }

    // No preview stream is ever started here, so there is none to stop.
    public void aDecodeImageStreamStop() { }
    public void Close() { Closed = true; }

    [DllImport("gdiplus")]
    static extern int GdipCreateBitmapFromScan0(int width, int height, int stride, PixelFormat format, IntPtr scan0, out IntPtr bitmap);
  }
}
