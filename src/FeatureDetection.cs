using System;
using System.Runtime.InteropServices;

namespace Domination.Unmanaged.OpenCV
{
	public partial class FeatureDetection
	{
		public static void HoughCircles(Mat image, out float[,] circles, double dp, double minDist)
		{
			// Passes 100, 100, 0, 0 for the remaining parameters of the full overload.
			HoughCircles(image, out circles, dp, minDist, 100, 100, 0, 0);
		}

		/// <summary>
		/// Finds circles in an 8-bit single-channel <paramref name="image"/> with <c>cv::HoughCircles</c>,
		/// method <c>HOUGH_GRADIENT</c>
		/// </summary>
		/// <param name="circles">One row x, y, radius for each circle found</param>
		/// <exception cref="SEHException">OpenCV rejected the arguments</exception>
		unsafe public static void HoughCircles(Mat image, out float[,] circles, double dp, double minDist, double param1, double param2, int minRadius, int maxRadius)
		{
			using (var found = new Mat())
			{
				Native.Check(Domination_Unmanaged_HoughCircles(image.@ref, found.@ref, dp, minDist, param1, param2, minRadius, maxRadius));
				circles = new float[found.total(), 3];
				fixed (float* p = circles)
				{
					// The data pointer of a cv::Mat follows its flags, dims, rows and cols.
					Buffer.MemoryCopy(*(float**)((byte*)found.@ref + 16), p, circles.Length * 4, circles.Length * 4);
				}
			}
		}

		[DllImport(Native.Library)]
		unsafe static extern cv.Mat* Domination_Unmanaged_HoughCircles(cv.Mat* image, cv.Mat* circles, double dp, double minDist, double param1, double param2, int minRadius, int maxRadius);
	}
}
