// The native half of Domination.Unmanaged.OpenCV: the entry points that its C# half calls.
#include <new>
#include <string>
#include <opencv2/imgproc.hpp>
#include <opencv2/videoio.hpp>

#define EXPORT extern "C"

static thread_local std::string error;

// Runs f so that no C++ exception crosses into .NET: its message is kept for the calling thread
// and null is returned instead.
template <class F> static cv::Mat* guard(F f)
{
	try
	{
		return f();
	}
	catch (const std::exception& e)
	{
		error = e.what();
		return nullptr;
	}
}

EXPORT const char* Domination_Unmanaged_error()
{
	return error.c_str();
}

EXPORT cv::Mat* Domination_Unmanaged_mat_New()
{
	return (cv::Mat*)::operator new(sizeof(cv::Mat), std::nothrow);
}

EXPORT cv::Mat* Domination_Unmanaged_mat_Constructor(cv::Mat* d)
{
	return new (d) cv::Mat();
}

EXPORT cv::Mat* Domination_Unmanaged_mat_Constructor_int32_int32_type(cv::Mat* d, int rows, int cols, int type)
{
	return guard([=] { return new (d) cv::Mat(rows, cols, type); });
}

EXPORT void Domination_Unmanaged_mat_Delete(cv::Mat* d)
{
	::operator delete(d);
}

EXPORT void Domination_Unmanaged_mat_destructor(cv::Mat* m)
{
	delete m;
}

EXPORT size_t Domination_Unmanaged_mat_arrow_total(cv::Mat* m)
{
	return m->total();
}

EXPORT cv::Mat* Domination_Unmanaged_HoughCircles(cv::Mat* image, cv::Mat* circles, double dp, double minDist, double param1, double param2, int minRadius, int maxRadius)
{
	return guard([=]
	{
		cv::HoughCircles(*image, *circles, cv::HOUGH_GRADIENT, dp, minDist, param1, param2, minRadius, maxRadius);
		return circles;
	});
}

EXPORT cv::VideoCapture* Domination_Unmanaged_VideoCapture_New()
{
	return (cv::VideoCapture*)::operator new(sizeof(cv::VideoCapture), std::nothrow);
}

EXPORT cv::VideoCapture* Domination_Unmanaged_VideoCapture_Constructor(cv::VideoCapture* d)
{
	return new (d) cv::VideoCapture();
}

EXPORT cv::VideoCapture* Domination_Unmanaged_VideoCapture_Constructor_int32(cv::VideoCapture* d, int device)
{
	return new (d) cv::VideoCapture(device);
}

EXPORT void Domination_Unmanaged_VideoCapture_Delete(cv::VideoCapture* d)
{
	::operator delete(d);
}

EXPORT void Domination_Unmanaged_VideoCapture_dtor(cv::VideoCapture* v)
{
	delete v;
}
