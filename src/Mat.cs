using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Domination.Unmanaged.OpenCV
{
	/// <summary>
	/// Hints what type to assume for data in a <see cref="Mat"/>.
	/// Individual values are not orthogonal since they contain data bit-wise.
	/// 
	/// </summary>
	public enum MatrixType
	{
		Empty = -1,
		/// <summary>
		/// Signed 8-bit int (0x08 1000)
		/// </summary>
		S8Bit = 0x08,
		/// <summary>
		/// Unsigned 16-bit int (0x11 0000)
		/// </summary>
		U16Bit = 0x30,
		/// <summary>
		/// Signed 16-bit int (0x10 0000)
		/// </summary>
		S16Bit = 0x10,
		/// <summary>
		/// 32-bit float (0x101)
		/// </summary>
		F32Bit = 0x101,
	}

	/// <summary>
	/// Wrapper class for cv::Mat, the base data structure of OpenCV
	/// </summary>
	/// <remarks>
	/// Not all features of <c>cv::Mat</c> are exposed in this interface, only those
	/// needed to implement other functionality are wrapped. Thus, this class does not
	/// support all the overloads of the <c>cv::Mat</c> construction and may not be
	/// copy-constructed
	/// </remarks>
	public partial class Mat : IDisposable
	{
		/* Meta */
		~Mat()
		{
			Dispose(false);
		}

		private void OnFinalize()
		{
		}

		[HandleProcessCorruptedStateExceptions]
		unsafe protected virtual void Dispose(bool disposing)
		{
			// The native object is destroyed only on an explicit Dispose. The finalizer path calls
			// OnFinalize instead.
			if (disposing)
			{
				Domination_Unmanaged_mat_destructor(@ref);
				@ref = null;
			}
			else
			{
				OnFinalize();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			// Once the native object is released, the finalizer has no work to do.
			GC.SuppressFinalize(this);
		}

		/* Accessors */
		unsafe internal cv.Mat* @ref;

		/* Constructors */
		/// <summary>
		/// Creates a new matrix by constructing a backing <c>cv::Mat</c> object
		/// </summary>
		/// <remarks>
		/// After completed use of the new object, it *must* have its <c>Dispose</c>
		/// method called for memory management purposes
		/// </remarks>
		/// <param name="rows">The number of rows to allocate in the matrix</param>
		/// <param name="cols">The number of columns to allocate in the matrix</param>
		/// <param name="type">The <see cref="MatrixType"/> of the allocation</param>
		unsafe public Mat(int rows, int cols, MatrixType type)
		{
			var d = Domination_Unmanaged_mat_New();
			bool d_ok = false;
			try
			{
				// If the native constructor throws, d_ok stays false and the raw allocation is
				// deleted in finally. If New returns null, @ref is left null.
				@ref = d != null ? Domination_Unmanaged_mat_Constructor_int32_int32_type(d, rows, cols, (int)type) : null;
				d_ok = true;
			}
			finally
			{
				if (!d_ok)
				{
					Domination_Unmanaged_mat_Delete(d);
				}
			}
		}

		/// <summary>
		/// Creates a new matrix by constructing a backing <c>cv::Mat</c> object
		/// </summary>
		/// <remarks>
		/// After completed use of the new object, it *must* have its <c>Dispose</c>
		/// method called for memory management purposes
		/// </remarks>
		/// <param name="rows">The number of rows to allocate in the matrix</param>
		/// <param name="cols">The number of columns to allocate in the matrix</param>
		/// <param name="type">A number corresponding to <see cref="MatrixType"/></param>
		unsafe public Mat(int rows, int cols, int type)
		{
			var d = Domination_Unmanaged_mat_New();
			bool d_ok = false;
			try
			{
				@ref = d != null ? Domination_Unmanaged_mat_Constructor_int32_int32_type(d, rows, cols, type) : null;
				d_ok = true;
			}
			finally
			{
				if (!d_ok)
				{
					Domination_Unmanaged_mat_Delete(d);
				}
			}
		}
		/// <summary>
		/// Creates a new matrix by constructing a backing <c>cv::Mat</c> object
		/// </summary>
		/// <remarks>
		/// After completed use of the new object, it *must* have its <c>Dispose</c>
		/// method called for memory management purposes
		/// </remarks>
		unsafe public Mat()
		{
			var d = Domination_Unmanaged_mat_New();
			bool d_ok = false;
			try
			{
				@ref = d != null ? Domination_Unmanaged_mat_Constructor(d) : null;
				d_ok = true;
			}
			finally
			{
				if (!d_ok)
				{
					Domination_Unmanaged_mat_Delete(d);
				}
			}
		}
		/* Pseudo Properties */
		unsafe public ulong total()
		{
			return Domination_Unmanaged_mat_arrow_total(@ref);
		}

		unsafe public ulong elemSize1()
		{
			// Shifts a packed table right by depth * 4 bits and keeps the low 4 bits, so each
			// depth picks one nibble. For example, depth 2 shifts by 8 bits.
			return (2286166545ul >> ((*(int*)@ref & 7) * 4)) & 15ul;
		}

		unsafe public int type()
		{
			// The first int of a native cv::Mat is its flags word. Its low 12 bits hold the type,
			// which is depth plus channel bits.
			return (*(int*)@ref) & 4095;
		}

		unsafe public int depth()
		{
			// The depth is the low 3 bits of the flags word, giving 0 to 7.
			return (*(int*)@ref) & 7;
		}

		unsafe public int channels()
		{
			// Bits 3 to 11 store the channel count minus one. A flags value of 0x10 gives (0x10 >>
			// 3) & 511 = 2, so 3 channels.
			return ((*(int*)@ref >> 3) & 511) + 1;
		}

		/* Native */
		[DllImport(Native.Library)]
		unsafe static extern cv.Mat* Domination_Unmanaged_mat_New();

		[DllImport(Native.Library)]
		unsafe static extern cv.Mat* Domination_Unmanaged_mat_Constructor(cv.Mat* d);

		[DllImport(Native.Library, EntryPoint = "Domination_Unmanaged_mat_Constructor_int32_int32_type")]
		unsafe static extern cv.Mat* Construct(cv.Mat* d, int rows, int cols, int type);

		unsafe static cv.Mat* Domination_Unmanaged_mat_Constructor_int32_int32_type(cv.Mat* d, int rows, int cols, int type)
		{
			return (cv.Mat*)Native.Check(Construct(d, rows, cols, type));
		}

		[DllImport(Native.Library)]
		unsafe static extern void Domination_Unmanaged_mat_Delete(cv.Mat* d);

		[DllImport(Native.Library)]
		unsafe static extern void Domination_Unmanaged_mat_destructor(cv.Mat* m);

		[DllImport(Native.Library)]
		unsafe static extern ulong Domination_Unmanaged_mat_arrow_total(cv.Mat* m);
	}

}
