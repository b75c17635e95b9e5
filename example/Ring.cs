using System;

namespace Domination.Unmanaged.OpenCV
{
	/// <summary>
	/// Paints input for <see cref="FeatureDetection.HoughCircles(Mat, out float[,], double, double)"/>,
	/// which the library has no call for
	/// </summary>
	static class Ring
	{
		/// <summary>
		/// A new 8-bit single-channel square of <paramref name="size"/> holding a soft ring of
		/// <paramref name="radius"/> around its centre
		/// </summary>
		unsafe public static Mat Paint(int size, int radius)
		{
			var mat = new Mat(size, size, 0);
			var data = *(byte**)((byte*)mat.@ref + 16);
			var centre = size / 2;
			for (int y = 0; y < size; y++)
			{
				for (int x = 0; x < size; x++)
				{
					var d = Math.Sqrt((x - centre) * (x - centre) + (y - centre) * (y - centre)) - radius;
					data[y * size + x] = (byte)(255 * Math.Exp(-d * d / 2));
				}
			}
			return mat;
		}
	}
}
