// Stand-in for the SkiaSharp.Views.Forms package: SKCanvasView, a Xamarin.Forms view whose
// InvalidateSurface draws at once into a SkiaSharp raster surface of the view's laid-out size
// (nothing while the view has no size), raising PaintSurface on it; the last drawing is kept
// in Snapshot. Also SKPaintSurfaceEventArgs and the ToSKColor extension of Xamarin.Forms.Color.
using System;
using Xamarin.Forms;

namespace SkiaSharp.Views.Forms
{
    public class SKPaintSurfaceEventArgs : EventArgs
    {
        public SKPaintSurfaceEventArgs(SKSurface surface, SKImageInfo info)
        {
            Surface = surface;
            Info = info;
        }

        public SKSurface Surface { get; }
        public SKImageInfo Info { get; }
    }

    public class SKCanvasView : View
    {
        public bool IgnorePixelScaling { get; set; }

        // The last picture drawn (a new bitmap whenever the size changes), null before the first.
        public SKBitmap Snapshot { get; private set; }

        public event EventHandler<SKPaintSurfaceEventArgs> PaintSurface;

        public void InvalidateSurface()
        {
            // There is no screen here, so a view unit is one pixel with or without IgnorePixelScaling.
            int width = (int)Math.Round(Width);
            int height = (int)Math.Round(Height);
            if (width <= 0 || height <= 0)
            {
                return;
            }
            var info = new SKImageInfo(width, height, SKImageInfo.PlatformColorType, SKAlphaType.Premul);
            var bitmap = Snapshot;
            if (bitmap == null || bitmap.Width != width || bitmap.Height != height)
            {
                bitmap = new SKBitmap(info);
            }
            using (var surface = SKSurface.Create(info, bitmap.GetPixels(), bitmap.RowBytes))
            {
                PaintSurface?.Invoke(this, new SKPaintSurfaceEventArgs(surface, info));
                surface.Canvas.Flush();
            }
            Snapshot = bitmap;
        }
    }

    public static class Extensions
    {
        public static SKColor ToSKColor(this Color color)
        {
            return new SKColor(Byte(color.R), Byte(color.G), Byte(color.B), Byte(color.A));
        }

        static byte Byte(double part)
        {
            return (byte)Math.Round(Math.Max(0, Math.Min(1, part)) * 255);
        }
    }
}
