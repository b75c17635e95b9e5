namespace Domination.Unmanaged.OpenCV
{
	public partial class FeatureDetection
	{
		public static void HoughCircles(Mat image, out float[,] circles, double dp, double minDist)
		{
			// Passes 100, 100, 0, 0 for the remaining parameters of the full overload.
			HoughCircles(image, out circles, dp, minDist, 100, 100, 0, 0);
		}
	}
}
