using System;
using Domination.Unmanaged.OpenCV;

// Makes a matrix with each constructor, finds the circle in a painted ring and makes a video
// capture on the device given as the first argument.
foreach (var mat in new[] { new Mat(3, 4, MatrixType.S16Bit), new Mat(2, 5, 6), new Mat() })
{
	Console.WriteLine($"total {mat.total()}, type {mat.type()}, depth {mat.depth()}, channels {mat.channels()}, elemSize1 {mat.elemSize1()}");
	mat.Dispose();
}
using (var image = Ring.Paint(120, 30))
{
	FeatureDetection.HoughCircles(image, out var circles, 1, 20);
	for (int i = 0; i < circles.GetLength(0); i++)
	{
		Console.WriteLine($"circle at ({circles[i, 0]}, {circles[i, 1]}), radius {circles[i, 2]}");
	}
}
var device = args.Length > 0 ? int.Parse(args[0]) : 0;
using (new VideoCapture(device))
{
	Console.WriteLine($"video capture made on device {device}");
}
