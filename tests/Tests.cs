/*
 * Xunit checks that the managed wrappers return what native OpenCV computes for matrices, capture
 * and circle detection, and that OpenCV failures surface as SEHException with OpenCV's own
 * message.
 */
using System.Runtime.InteropServices;
using Xunit;

namespace Domination.Unmanaged.OpenCV
{
	public class Tests
	{
		[Fact]
		public void MatReadsTheNativeMatrix()
		{
			using (var mat = new Mat(3, 4, MatrixType.S16Bit))
			{
				Assert.Equal(12ul, mat.total());
				// OpenCV packs a type as depth plus (channels - 1) * 8, so 16 is depth 0 with
				// three channels of one byte each.
				Assert.Equal(16, mat.type());
				Assert.Equal(0, mat.depth());
				Assert.Equal(3, mat.channels());
				Assert.Equal(1ul, mat.elemSize1());
				mat.Dispose();
			}
			using (var empty = new Mat())
			{
				Assert.Equal(0ul, empty.total());
			}
		}

		[Fact]
		public void ElemSize1FollowsTheDepth()
		{
			// Bytes per channel for each OpenCV depth code from 0 to 6.
			var sizes = new ulong[] { 1, 1, 2, 2, 4, 4, 8 };
			for (int depth = 0; depth < sizes.Length; depth++)
			{
				using (var mat = new Mat(2, 5, depth))
				{
					Assert.Equal(depth, mat.depth());
					Assert.Equal(sizes[depth], mat.elemSize1());
				}
			}
		}

		[Fact]
		public void VideoCaptureIsMadeAndReleasedWithoutACamera()
		{
			using (var capture = new VideoCapture(0))
			{
				capture.Dispose();
			}
			new VideoCapture().Dispose();
		}

		[Fact]
		public void HoughCirclesFindsThePaintedRing()
		{
			using (var image = Ring.Paint(120, 30))
			{
				FeatureDetection.HoughCircles(image, out var circles, 1, 20);
				Assert.Equal(1, circles.GetLength(0));
				// Paint centres the ring at 120 / 2 = 60 with radius 30, and each bound allows 3
				// pixels either side.
				Assert.InRange(circles[0, 0], 57, 63);
				Assert.InRange(circles[0, 1], 57, 63);
				Assert.InRange(circles[0, 2], 27, 33);
			}
		}

		[Fact]
		public void OpenCVErrorsReachTheCallerAsExceptions()
		{
			// A negative row count fails OpenCV's size assertion, and the exception message
			// carries that assertion's text.
			var bad = Assert.Throws<SEHException>(() => new Mat(-1, 3, 0));
			Assert.Contains("Assertion failed) s >= 0", bad.Message);
			using (var empty = new Mat())
			{
				var wrong = Assert.Throws<SEHException>(() => FeatureDetection.HoughCircles(empty, out _, 2, 20));
				Assert.Contains("!_image.empty()", wrong.Message);
			}
		}
	}
}
