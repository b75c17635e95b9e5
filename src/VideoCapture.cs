/*
 * Wraps a native OpenCV video capture object behind a pointer. Each constructor first allocates it
 * with New, then constructs it in place, either with a device index or with no arguments; if that
 * step throws, the raw allocation is freed with Delete. Dispose destroys the native object and
 * clears the pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace Domination.Unmanaged.OpenCV
{
	public partial class VideoCapture : IDisposable
	{
		unsafe protected virtual void Dispose(bool disposing)
		{
			// Only an explicit Dispose call releases the native object; Dispose(false) does
			// nothing here.
			if (disposing)
			{
				Domination_Unmanaged_VideoCapture_dtor(@ref);
				@ref = null;
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Null if New returned null or after Dispose.
		/// </summary>
		private unsafe cv.VideoCapture* @ref;

		unsafe public VideoCapture(int device)
		{
			var d = Domination_Unmanaged_VideoCapture_New();
			bool d_ok = false;
			try
			{
				// If New returned null, no construction is attempted and @ref stays null.
				@ref = d != null ? Domination_Unmanaged_VideoCapture_Constructor_int32(d, device) : null;
				// Set only after construction returns, so if it throws, the finally block frees
				// the allocation.
				d_ok = true;
			}
			finally
			{
				if (!d_ok)
				{
					Domination_Unmanaged_VideoCapture_Delete(d);
				}
			}
		}

		unsafe public VideoCapture()
		{
			var d = Domination_Unmanaged_VideoCapture_New();
			bool d_ok = false;
			try
			{
				@ref = d != null ? Domination_Unmanaged_VideoCapture_Constructor(d) : null;
				d_ok = true;
			}
			finally
			{
				if (!d_ok)
				{
					Domination_Unmanaged_VideoCapture_Delete(d);
				}
			}
		}

		[DllImport(Native.Library)]
		unsafe static extern cv.VideoCapture* Domination_Unmanaged_VideoCapture_New();

		[DllImport(Native.Library)]
		unsafe static extern cv.VideoCapture* Domination_Unmanaged_VideoCapture_Constructor(cv.VideoCapture* d);

		[DllImport(Native.Library)]
		unsafe static extern cv.VideoCapture* Domination_Unmanaged_VideoCapture_Constructor_int32(cv.VideoCapture* d, int device);

		[DllImport(Native.Library)]
		unsafe static extern void Domination_Unmanaged_VideoCapture_Delete(cv.VideoCapture* d);

		[DllImport(Native.Library)]
		unsafe static extern void Domination_Unmanaged_VideoCapture_dtor(cv.VideoCapture* v);
	}
}
