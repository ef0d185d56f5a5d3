/*
 * Tests pixel similarity and dispatches hqx upscaling for ARGB int arrays. diff converts both
 * colors with RgbYuv.getYuv into packed values with Y, U and V in the bytes the masks select. It
 * compares each channel, then alpha, against its threshold and returns true at the first excess.
 * YUV1 and YUV2 are static and overwritten on every call.
 */
using System;

public abstract class Hqx
{
  private const int Ymask = 16711680;

  private const int Umask = 65280;

  private const int Vmask = 255;

  public static int YUV1;

  public static int YUV2;

  public static bool diff(int c1, int c2, int trY, int trU, int trV, int trA)
  {
    YUV1 = RgbYuv.getYuv(c1);
    YUV2 = RgbYuv.getYuv(c2);

    // Channels are compared in place without shifting, so trY is in units of 65536 and trU in
    // units of 256: Y values 10 apart give a delta of 655360.
    int delta = Math.abs((YUV1 & Ymask) - (YUV2 & Ymask));
    if (delta <= trY)
    {
      delta = Math.abs((YUV1 & Umask) - (YUV2 & Umask));
      if (delta <= trU)
      {
        delta = Math.abs((YUV1 & Vmask) - (YUV2 & Vmask));
        if (delta <= trV)
        {
          delta = Math.abs(((c1 >> 24) & 255) - ((c2 >> 24) & 255));
          return delta > trA;
        }
      }
    }

    return true;
  }

  public static int[] HqxZoom(int zoom, int[] source, int Xres, int Yres)
  {
    int[] source1 = null;
    switch (zoom)
    {
      case 2:
        source1 = new int[Xres * Yres * zoom * zoom];
        Hqx_2x.hq2x_32_rb(source, source1, Xres, Yres);
        break;
      case 3:
        source1 = new int[Xres * Yres * zoom * zoom];
        Hqx_3x.hq3x_32_rb(source, source1, Xres, Yres);
        break;
      case 4:
        source1 = new int[Xres * Yres * zoom * zoom];
        Hqx_4x.hq4x_32_rb(source, source1, Xres, Yres);
        break;
      // Any other zoom returns the input array itself rather than a new one.
      default:
        source1 = source;
        break;
    }
    return source1;
  }
}
