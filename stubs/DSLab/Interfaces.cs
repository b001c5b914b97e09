// Stand-in for the DirectShow interfaces as the DSLab wrapper declares them: the members that
// AlroNor.CaptureDevice calls, implemented by the stand-in camera (StandInCamera.cs).
using System;

namespace DSLab
{
	/// <summary>
	/// Declares no methods, unlike DirectShow's IBaseFilter, which has EnumPins, FindPin and
	/// QueryFilterInfo.
	/// </summary>
	public interface IBaseFilter { }

	public interface IPin { }

	public interface IKsPropertySet
	{
		int Get(Guid guidPropSet, int dwPropID, IntPtr pInstanceData, int cbInstanceData, IntPtr pPropData, int cbPropData, out int pcbReturned);
	}

	public interface IGraphBuilder
	{
		int AddFilter(IBaseFilter pFilter, string pName);
	}

	public interface ICaptureGraphBuilder2
	{
		int SetFiltergraph(IGraphBuilder pfg);
		int RenderStream(IntPtr pCategory, IntPtr pType, object pSource, IBaseFilter pfCompressor, IBaseFilter pfRenderer);
	}

	public interface IMediaControl
	{
		int Run();
		int Pause();
		int Stop();
		int GetState(int msTimeout, out int pfs);
	}

	public interface IMediaEventEx
	{
		int GetEvent(out EventCode lEventCode, out IntPtr lParam1, out IntPtr lParam2, int msTimeout);
		int FreeEventParams(EventCode lEvCode, IntPtr lParam1, IntPtr lParam2);
	}

	public interface IAMVideoControl
	{
		int GetCaps(IPin pPin, out VideoControlFlags pCapsFlags);
		int SetMode(IPin pPin, VideoControlFlags Mode);
	}

	public interface IAMCameraControl
	{
		int Set(CameraControlProperty Property, int lValue, int Flags);
		int Get(CameraControlProperty Property, ref int lValue, ref int Flags);
	}

	public interface ISampleGrabber
	{
		int SetOneShot(bool OneShot);
		int SetMediaType(AM_MEDIA_TYPE pType);
		int GetConnectedMediaType(AM_MEDIA_TYPE pType);
		int SetBufferSamples(bool BufferThem);
		int SetCallback(ISampleGrabberCB pCallback, int WhichMethodToCallback);
	}

	/// <summary>
	/// Only BufferCB here; DirectShow's ISampleGrabberCB also declares SampleCB.
	/// </summary>
	public interface ISampleGrabberCB
	{
		int BufferCB(double SampleTime, IntPtr pBuffer, int BufferLen);
	}
}
