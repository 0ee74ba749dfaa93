// Stand-in for the Android platform's graphics (Android.Graphics, Android.Graphics.Drawables): colours,
// bitmaps that know their size, and drawables that keep what was set on them. Nothing is drawn.
using System;
using System.Buffers.Binary;
using System.IO;
using System.Linq;
using Android.Content.Res;
using Android.Views;

namespace Android.Graphics
{
	public struct Color
	{
		readonly int _argb;

		public Color(int argb) => _argb = argb;

		public static Color Transparent => new Color(0);

		public int ToArgb() => _argb;

		public static explicit operator int(Color color) => color._argb;

		public override string ToString() => $"#{_argb:X8}";
	}

	public class Paint
	{
		public Color Color { get; set; }
	}

	public class Canvas { }

	public class Rect
	{
		public int Left, Top, Right, Bottom;

		public int Width() => Right - Left;

		public int Height() => Bottom - Top;
	}

	public class Bitmap
	{
		internal Bitmap(int width, int height)
		{
			Width = width;
			Height = height;
		}

		public int Width { get; }
		public int Height { get; }

		/// <summary>
		/// Keeps no pixels, only the new size; Android resamples the source bitmap.
		/// </summary>
		public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter) => new Bitmap(dstWidth, dstHeight);
	}

	/// <summary>Decodes PNG data as far as its size (the IHDR header); anything else gives null, as Android does.</summary>
	public static class BitmapFactory
	{
		static readonly byte[] PngSignature = { 0x89, (byte)'P', (byte)'N', (byte)'G', 0x0D, 0x0A, 0x1A, 0x0A };

		public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
		{
			if (length < 24 || !data.AsSpan(offset, 8).SequenceEqual(PngSignature))
				return null;
			return new Bitmap(BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(offset + 16)), BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(offset + 20)));
		}

		public static Bitmap DecodeFile(string pathName)
		{
			var data = File.ReadAllBytes(pathName);
			return DecodeByteArray(data, 0, data.Length);
		}
	}
}

namespace Android.Graphics.Drawables
{
	public class Drawable : Java.Lang.Object
	{
		public Rect Bounds { get; } = new Rect();
		public virtual int IntrinsicWidth => -1;
		public virtual int IntrinsicHeight => -1;

		public virtual void Draw(Canvas canvas) { }

		public void SetBounds(int left, int top, int right, int bottom) => (Bounds.Left, Bounds.Top, Bounds.Right, Bounds.Bottom) = (left, top, right, bottom);
	}

	public class BitmapDrawable : Drawable
	{
		public BitmapDrawable() { }

		/// <summary>
		/// The resources are ignored, so no density scaling applies; Android uses them to set the
		/// bitmap's target density.
		/// </summary>
		public BitmapDrawable(Resources res, Bitmap bitmap) => Bitmap = bitmap;

		public Bitmap Bitmap { get; }
		public GravityFlags Gravity { get; set; }
		public override int IntrinsicWidth => Bitmap?.Width ?? -1;
		public override int IntrinsicHeight => Bitmap?.Height ?? -1;
	}

	public class ShapeDrawable : Drawable
	{
		public Paint Paint { get; } = new Paint();
	}

	public class LayerDrawable : Drawable
	{
		readonly Drawable[] _layers;
		readonly int[][] _insets;

		public LayerDrawable(Drawable[] layers)
		{
			_layers = layers;
			_insets = layers.Select(_ => new int[4]).ToArray();
		}

		public Drawable GetDrawable(int index) => _layers[index];

		public void SetLayerInset(int index, int l, int t, int r, int b) => _insets[index] = new[] { l, t, r, b };

		public int GetLayerInsetRight(int index) => _insets[index][2];
	}

	public class GradientDrawable : Drawable
	{
		float[] _radii;

		public int FillColor { get; private set; }
		public int StrokeWidth { get; private set; }
		public Color StrokeColor { get; private set; }
		public float StrokeDashWidth { get; private set; }
		public float StrokeDashGap { get; private set; }

		public void SetCornerRadii(float[] radii) => _radii = radii;

		public float[] GetCornerRadii() => _radii;

		public void SetColor(int argb) => FillColor = argb;

		public void SetStroke(int width, Color color, float dashWidth, float dashGap) =>
			(StrokeWidth, StrokeColor, StrokeDashWidth, StrokeDashGap) = (width, color, dashWidth, dashGap);
	}
}
