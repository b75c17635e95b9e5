namespace Domination.Unmanaged.OpenCV
{
	/// <summary>
	/// Functions taking a <c>cv::Mat</c> argument which have drawing or image modification effects
	/// </summary>
	public class DrawingFunctions
	{
	}
}
