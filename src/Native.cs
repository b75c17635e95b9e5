using System.Runtime.InteropServices;

namespace Domination.Unmanaged.OpenCV
{
	namespace cv
	{
		/// <summary>
		/// The native <c>cv::Mat</c>, only ever held by pointer
		/// </summary>
		internal struct Mat
		{
		}

		/// <summary>
		/// The native <c>cv::VideoCapture</c>, only ever held by pointer
		/// </summary>
		internal struct VideoCapture
		{
		}
	}

	/// <summary>
	/// The native half of this library, built from Native.cpp
	/// </summary>
	internal static class Native
	{
		internal const string Library = "Domination.Unmanaged.OpenCV.Native";

		[DllImport(Library)]
		static extern System.IntPtr Domination_Unmanaged_error();

		/// <summary>
		/// Raises the C++ exception that a native call caught and kept, as a native exception reaches
		/// .NET, when that call returned null
		/// </summary>
		unsafe internal static void* Check(void* result)
		{
			if (result == null)
			{
				throw new SEHException(Marshal.PtrToStringUTF8(Domination_Unmanaged_error()));
			}
			return result;
		}
	}
}
