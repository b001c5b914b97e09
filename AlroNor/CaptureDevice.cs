/*
 * Wraps one DirectShow video input device. The constructor opens the device once to find its
 * capture and still output pins and their formats, and InitializeDevice then picks the largest
 * format of each. CaptureStart runs a worker thread that builds a filter graph with two sample
 * grabbers and runs it. The worker then polls graph events and the snapshot trigger until
 * Camera_Disconnect sets capStop or the device is lost. Frames and stills reach callers through
 * GetNewFrame and GetSnapshot on the grabber callback thread, and the worker releases the graph
 * objects when it ends. Camera properties are read and written through a fresh filter instance per
 * call, independent of the running graph.
 */
using DSLab;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

namespace AlroNor
{

    /// <summary>
    /// Handler shape shared by the frame and still events; the bitmap in the arguments is disposed
    /// as soon as the handlers return.
    /// </summary>
    public delegate void GetNewFrameEventHandler(object sender, GetNewFrameEventArgs eventArgs);


    /// <summary>
    /// State is split in two: format lists and pin indices come from a probe at construction, while
    /// the graph objects exist only while a worker thread has built them.
    /// </summary>
    public class CaptureDevice
    {

        /// <summary>
        /// Probe filter used only inside SetFormatInfos; it is null outside that method.
        /// </summary>
        private IBaseFilter filter = null;


        // constructor
        /////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// A device without hardware: nothing is enumerated and FilterInfo stays null.
        /// </summary>
        public CaptureDevice() {
        }

        public CaptureDevice(string moniker) {

            CameraReady = false;

            DeviceMoniker = moniker;

            // If several filters share the moniker, the last one wins. If none does, FilterInfo
            // stays null, the format lists stay null and InitializeDevice returns false.
            foreach (CxFilterInfo f in Axi.GetFilterList(category))
                if (f.MonikerString == moniker)
                    FilterInfo = f;

            // Opens the filter once to read its output pins and formats; this filter is separate
            // from the one the capture graph creates, and released once the formats are read.
            SetFormatInfos();
        }

        /// <summary>
        /// Device moniker name
        /// </summary>
        /////////////////////////////////////////////////////////////////////////////////////
        public string DeviceMoniker { get; }


        // Support FormatList
        /////////////////////////////////////////////////////////////////////////////////////
        public List<CxFormatInfo> CaptureFormatInfoList { get; private set; }
        public List<CxFormatInfo> StillFormatInfoList { get; private set; }


        /// <summary>
        /// Device category whose filters are enumerated to find the one with the matching moniker.
        /// </summary>
        private Guid category = new Guid("{860BB310-5D01-11d0-BD3B-00A0C911CE86}");

        /// <summary>
        /// Pin categories compared in PinMatchesCategory and passed to RenderStream, which picks
        /// the output pin that feeds each grabber.
        /// </summary>
        private Guid pinCategoryCapture = new Guid("{fb6c4281-0353-11d1-905f-0000c0cc16ba}");
        private Guid pinCategoryStill = new Guid("{fb6c428a-0353-11d1-905f-0000c0cc16ba}");
        /// <summary>
        /// Indices count output pins only. They are found on the probe filter and reused on the
        /// graph's own Source, a separate instance of the same device.
        /// </summary>
        private int capturePinIndex;
        private int stillPinIndex;
        /// <summary>
        /// True when the still pin yields a format list, even an empty one; together with
        /// isSnapshotSupported it gates the still stream and the trigger.
        /// </summary>
        private bool provideSnapshots;

        /////////////////////////////////////////////////////////////////////////////////////

        public List<CxPinInfo> PinInfoList { get; set; }

        /// <summary>
        /// Releases the probe filter and nulls the field, so a second call does nothing.
        /// </summary>
        private void Filter_Dispose() {
            if (filter != null && Marshal.IsComObject(filter))
                Marshal.ReleaseComObject(filter);
            filter = null;
        }

        /////////////////////////////////////////////////////////////////////////////////////
        private void SetFormatInfos() {
            if (FilterInfo != null) {

                CaptureFormatInfoList = null;
                StillFormatInfoList = null;

                IPin captureOutputPin = null;
                IPin snapshotOutputPin = null;



                Filter_Dispose();
                filter = (IBaseFilter)Axi.CreateFilterFromMoniker(FilterInfo.MonikerString);

                List<CxPinInfo> pinInfos = Axi.GetPinList(filter);
                // Only output pins are kept, so the loop index below counts output pins, the same
                // way FindPin is asked for them.
                PinInfoList = pinInfos.FindAll(item => item.Direction == PIN_DIRECTION.PINDIR_OUTPUT);

                // Every output pin is tested; when several match a category, the last one is kept.
                for (int index = 0; index < PinInfoList.Count(); index++) {
                    IPin pin = Axi.FindPin(filter, index, PIN_DIRECTION.PINDIR_OUTPUT);

                    if (PinMatchesCategory(pin, pinCategoryCapture)) {
                        captureOutputPin = pin;
                        capturePinIndex = index;
                    }
                    if (PinMatchesCategory(pin, pinCategoryStill)) {
                        snapshotOutputPin = pin;
                        stillPinIndex = index;
                    }
                }

                // Without a category match, both streams fall back to output pin 0, so a one-pin
                // camera reports the same formats in both lists.
                if (captureOutputPin == null) {
                    captureOutputPin = Axi.FindPin(filter, 0, PIN_DIRECTION.PINDIR_OUTPUT);
                    capturePinIndex = 0;
                }
                if (snapshotOutputPin == null) {
                    snapshotOutputPin = Axi.FindPin(filter, 0, PIN_DIRECTION.PINDIR_OUTPUT);
                    stillPinIndex = 0;
                }


                CaptureFormatInfoList = Axi.GetFormatList(captureOutputPin);
                StillFormatInfoList = Axi.GetFormatList(snapshotOutputPin);

                if (StillFormatInfoList != null)
                    provideSnapshots = true;

                // The probe is released here; Camera_Connect later opens its own instance of the
                // device.
                Filter_Dispose();

            }
        }


        /// <summary>
        /// Reads the pin's category through its property set and compares it. A null pin, or a pin
        /// without that interface, counts as no match.
        /// </summary>
        private bool PinMatchesCategory(IPin pin, Guid Category) {
            if (pin == null) return false;

            bool boResult = false;
            if (pin is IKsPropertySet propSet) {

                // Property set and property id queried for the pin category.
                Guid guidPropSet = new Guid("{9B00F101-1567-11d1-B3F1-00AA003761C5}");
                int idProp = 0;


                // Allocate memory for return value
                IntPtr pPinCategory = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(Guid)));

                // Retrieve pin category property 
                propSet.Get(guidPropSet, idProp, IntPtr.Zero, 0, pPinCategory, Marshal.SizeOf(typeof(Guid)), out int returnSize);

                // The category is copied out, and the buffer is freed before the comparison.
                Guid g = (Guid)Marshal.PtrToStructure(pPinCategory, typeof(Guid));
                Marshal.FreeCoTaskMem(pPinCategory);

                // Check whether the pin matches the requested category
                if (g == Category)
                    boResult = true;
                else
                    boResult = false;
            }
            return boResult;
        }


        // Support Video Format info
        /////////////////////////////////////////////////////////////////////////////////////
        public CxFormatInfo VideoFormatInfo { get; set; }
        public CxFormatInfo SnapshotFormatInfo { get; set; }

        /////////////////////////////////////////////////////////////////////////////////////
        public CxFilterInfo FilterInfo { get; set; }

        public bool DebugFlag;
        public bool calibrating { get; set; }
        public bool IsUSB30 { get; private set; }
        public bool provideAutoFocus { get; private set; }

        /// <summary>
        /// The camera model; the model classes override it.
        /// </summary>
        public virtual CameraType type { get { return CameraType.Unknown; } }

        /// <summary>
        /// Chooses the largest video and still formats. A still larger than Full HD only comes
        /// over USB 3.0, and the focus can be set when the camera answers for it. False when the
        /// device has no video or no still formats.
        /// </summary>
        public bool InitializeDevice() {
            if (CaptureFormatInfoList == null || CaptureFormatInfoList.Count == 0 || StillFormatInfoList == null || StillFormatInfoList.Count == 0)
                return false;

            // Sorted by pixel area, and Last takes the largest. For example, 640x480 (307200) and
            // 1920x1080 (2073600) give 1920x1080. With equal areas, the later entry in the list
            // wins.
            VideoFormatInfo = CaptureFormatInfoList.OrderBy(f => f.VideoSize.Width * f.VideoSize.Height).Last();
            SnapshotFormatInfo = StillFormatInfoList.OrderBy(f => f.VideoSize.Width * f.VideoSize.Height).Last();
            // A still of 2592x1944 (5038848 pixels) exceeds 1920*1080 = 2073600 and sets the flag;
            // 1920x1080 itself does not.
            IsUSB30 = SnapshotFormatInfo.VideoSize.Width * SnapshotFormatInfo.VideoSize.Height > 1920 * 1080;

            int value = 0, flag = 0;
            // Only the success of the call matters; value and flag are discarded.
            provideAutoFocus = GetCameraProperty(CameraControlProperty.Focus, ref value, ref flag);
            return true;
        }


        // Start capture
        // Not to block the capture, use thread
        /////////////////////////////////////////////////////////////////////////////////////
        public bool CameraReady { get; private set; }
        public bool CameraReadySoft { get { return CameraReady; } }

        /// <summary>
        /// The graph is running: false once the device is lost, has failed or was stopped.
        /// </summary>
        public bool CameraReadyHard { get { return CameraReady && Camera_IsRunning; } }

        /// <summary>
        /// Last worker started by CaptureStart; WaitToFinishThread joins only this one.
        /// </summary>
        private Thread th;

        /// <summary>
        /// capStop is cleared before the thread exists, so an earlier Camera_Disconnect does not
        /// end the new loop at once. Each call starts a new worker.
        /// </summary>
        public void CaptureStart() {
            capStop = false;
            lock (sync) {
                th = new Thread(this.ThreadWorker);
                th.Name = DeviceMoniker;
                th.Start();
            }
        }

        /// <summary>
        /// Waits up to 5 seconds for the last started worker to end.
        /// </summary>
        public bool WaitToFinishThread() {
            // Null when CaptureStart was never called, which counts as finished.
            return th == null || th.Join(5000);
        }


        // Event
        // FrameCapture
        /////////////////////////////////////////////////////////////////////////////////////
        public event GetNewFrameEventHandler GetNewFrame;

        /// <summary>
        /// Runs synchronously on the grabber's callback thread.
        /// </summary>
        private void OnGetNewFrame(Bitmap image) {
            if (GetNewFrame != null)
                GetNewFrame(this, new GetNewFrameEventArgs(image));
        }

        public event GetNewFrameEventHandler GetSnapshot;

        /// <summary>
        /// Set when the worker enables the still trigger. Before that it holds its default value,
        /// far enough in the past for the 4-second check to pass.
        /// </summary>
        private DateTime startTime;
        /// <summary>
        /// Public flag polled by the worker loop; setting it true asks for one still, and the loop
        /// clears it. Volatile, as the caller's thread sets it while the worker reads it.
        /// </summary>
        public volatile bool snapshotTrigger;

        /// <summary>
        /// Set by the caller while it waits for a still; cleared when a still has arrived.
        /// </summary>
        public bool Snapshooting { get; set; }

        /// <summary>
        /// A still arriving 2.5 s after startTime is dropped, yet SnapshotGrabberCB_Notify still
        /// clears Snapshooting.
        /// </summary>
        private void OnGetSnapshot(Bitmap image) {
            // Snapshot shouldn't be provided within 4 seconds after Capture start.
            if ((DateTime.Now - startTime).TotalSeconds >= 4)
                if (GetSnapshot != null)
                    GetSnapshot(this, new GetNewFrameEventArgs(image));
        }

        /// <summary>
        /// Raised on the worker thread when connecting, starting or polling throws; the worker then
        /// releases the graph.
        /// </summary>
        public event VideoSourceErrorEventHandler VideoSourceError;
        public event DeviceLostHandler DeviceLost;
        public event Action RetryToConnect;

        /// <summary>
        /// Raised from the worker thread, also when nobody listens to DeviceLost.
        /// </summary>
        private void OnDeviceLost() {
            DeviceLost?.Invoke(this);
            // On another thread, since the handler waits for this worker to end.
            ThreadPool.QueueUserWorkItem(state => RetryToConnect?.Invoke());
        }


        // DSLab Capture
        /////////////////////////////////////////////////////////////////////////////////////

        private IGraphBuilder Graph = null;
        /// <summary>
        /// Created in Camera_Connect on the worker thread and released by ReleaseCOM when the
        /// worker ends. Graph being non-null is what Camera_Connected reports.
        /// </summary>
        private ICaptureGraphBuilder2 Builder = null;
        private IBaseFilter Source = null;
        private IBaseFilter VideoGrabberBase = null;
        private IBaseFilter SnapshotGrabberBase = null;
        private IAMCameraControl CameraControl = null;
        private IAMVideoControl VideoControl = null;


        // Frame grabber filter call-back function for Video Renderer
        /////////////////////////////////////////////////////////////////////////////////////
        CxSampleGrabberCB VideoGrabberCB = new CxSampleGrabberCB();
        /// <summary>
        /// These callbacks live as long as the device. Each Camera_Connect adds Notify handlers to
        /// them, and Camera_Disconnect removes them.
        /// </summary>
        CxSampleGrabberCB SnapshotGrabberCB = new CxSampleGrabberCB();


        /// <summary>
        /// Taken from each grabber's connected media type and used by ToImage to decode frames;
        /// each keeps its default when the connected type cannot be read.
        /// </summary>
        private VIDEOINFOHEADER VideoInfoHeader_video;
        private VIDEOINFOHEADER VideoInfoHeader_snapshot;
        private Bitmap[] Buffer = new Bitmap[5];
        private int BufferIndex = 0;
        /// <summary>
        /// Serializes worker creation and the temporary filters of the property calls.
        /// </summary>
        private object sync = new object();


        /// <summary>
        /// Called for each video frame; the frame is decoded with the header read after the graph
        /// was connected.
        /// </summary>
        private void VideoGrabberCB_Notify(object sender, CxSampleGrabberEventArgs e) {
            int nextIndex = (BufferIndex + 1) % Buffer.Length;
            Bitmap newBitmap = e.ToImage(VideoInfoHeader_video);
            Buffer[nextIndex] = newBitmap;
            BufferIndex = nextIndex;

            OnGetNewFrame(newBitmap);
            // Handlers must copy the frame to keep it, since it is disposed as soon as they
            // return.
            newBitmap.Dispose();
        }

        /// <summary>
        /// Called for each still sample; the frame is decoded with the still pin's header.
        /// </summary>
        private void SnapshotGrabberCB_Notify(object sender, CxSampleGrabberEventArgs e) {
            int nextIndex = (BufferIndex + 1) % Buffer.Length;
            Bitmap newBitmap = e.ToImage(VideoInfoHeader_snapshot);
            Buffer[nextIndex] = newBitmap;
            BufferIndex = nextIndex;

            OnGetSnapshot(newBitmap);
            // Cleared even when OnGetSnapshot dropped the still within the first 4 seconds.
            Snapshooting = false;
            newBitmap.Dispose();
        }



        // Begin the Device
        /////////////////////////////////////////////////////////////////////////////////////
        private void Camera_Connect() {

            // Any failure throws to ThreadWorker, which releases whatever was already created. The
            // capture stream is always rendered; the still stream only when supported.
            try {
                AM_MEDIA_TYPE type = new AM_MEDIA_TYPE();
                ISampleGrabber snapshotGrabber = null;

                Graph = (IGraphBuilder)Axi.CoCreateInstance("{E436EBB3-524F-11CE-9F53-0020AF0BA770}");
                if (Graph == null) throw new IOException("Failed to create a GraphBuilder.");

                Builder = (ICaptureGraphBuilder2)Axi.CoCreateInstance("{BF87B6E1-8C27-11d0-B3F0-00AA003761C5}");
                if (Builder == null) throw new IOException("Failed to create a GraphBuilder.");

                Builder.SetFiltergraph(Graph);

                // A second instance of the device, separate from the probe; the pin indices found
                // on the probe apply to it.
                Source = (IBaseFilter)Axi.CreateFilterFromMoniker(FilterInfo.MonikerString);
                if (Source == null) throw new IOException("Failed to create a VideoSource.");

                Graph.AddFilter(Source, "VideoSource");

                VideoControl = (IAMVideoControl)Source;

                // The formats chosen by InitializeDevice are set before rendering, so the pins
                // connect with them.
                Axi.SetFormatSize(Axi.FindPin(Source, capturePinIndex, PIN_DIRECTION.PINDIR_OUTPUT), VideoFormatInfo);
                IPin pinStill = Axi.FindPin(Source, stillPinIndex, PIN_DIRECTION.PINDIR_OUTPUT);
                Axi.SetFormatSize(pinStill, SnapshotFormatInfo);

                VideoControlFlags CapsFlags;

                // When no still pin is found, isSnapshotSupported keeps its previous value.
                if (pinStill != null) {
                    VideoControl.GetCaps(pinStill, out CapsFlags);

                    // The still pin must report the external trigger capability for stills to be
                    // enabled.
                    if ((CapsFlags & VideoControlFlags.ExternalTriggerEnable) == VideoControlFlags.ExternalTriggerEnable)
                        isSnapshotSupported = true;
                    else
                        isSnapshotSupported = false;
                }

                // Create base for video renderer
                VideoGrabberBase = (IBaseFilter)Axi.CoCreateInstance("{C1F400A0-3F08-11D3-9F0B-006008039E37}");
                if (VideoGrabberBase == null) throw new IOException("Failed to create a VideoGrabberBase.");
                Graph.AddFilter(VideoGrabberBase, "VideoGrabberBase");

                SnapshotGrabberBase = (IBaseFilter)Axi.CoCreateInstance("{C1F400A0-3F08-11D3-9F0B-006008039E37}");
                if (SnapshotGrabberBase == null) throw new IOException("Failed to create a SnapshotGrabberBase.");
                Graph.AddFilter(SnapshotGrabberBase, "SnapshotGrabberBase");

                // Create VideoBase Media Type;
                type.majortype = new Guid("{73646976-0000-0010-8000-00AA00389B71}");
                type.subtype = new Guid("{E436EB7D-524F-11CE-9F53-0020AF0BA770}");
                type.formattype = new Guid("{05589F80-C356-11CE-BF01-00AA0055595A}");


                // Set Media Type for VideoGrabberBase
                ISampleGrabber videoGrabber = (ISampleGrabber)VideoGrabberBase;
                // Both grabbers get the same media type, so frames and stills share one pixel
                // format.
                videoGrabber.SetMediaType(type);

                // Setting SampleGrabber    
                videoGrabber.SetBufferSamples(false);
                videoGrabber.SetOneShot(false);
                videoGrabber.SetCallback(VideoGrabberCB, 1);


                // Set Media Type for Picture Base
                snapshotGrabber = (ISampleGrabber)SnapshotGrabberBase;
                snapshotGrabber.SetMediaType(type);

                // Setting SampleGrabber    
                snapshotGrabber.SetBufferSamples(true);
                snapshotGrabber.SetOneShot(false);
                snapshotGrabber.SetCallback(SnapshotGrabberCB, 1);



                Guid mediaType = new Guid("{73646976-0000-0010-8000-00AA00389B71}");
                Guid captureCategory = pinCategoryCapture;
                Guid snapshotCategory = pinCategoryStill;



                // The category GUIDs are passed by address, so they are copied to stack locals
                // whose addresses stay fixed during the call.
                unsafe {
                    HRESULT hr = (HRESULT)Builder.RenderStream(
                    // VideoPort / VBI / Interleaved / Video / Audio / Picture
                    new IntPtr(&captureCategory),     // Pin category
                    new IntPtr(&mediaType),                    // Audio, Video...
                    Source,                    // Source Filter
                    null,                      // Intermediate filter (optional, may be NULL)
                    VideoGrabberBase);

                    if (hr < 0) throw new CxDSException(hr);


                    // Both flags are needed: the pin must accept the trigger, and the probe must
                    // have found still formats.
                    if (isSnapshotSupported && provideSnapshots) {
                        hr = (HRESULT)Builder.RenderStream(
                        new IntPtr(&snapshotCategory),     // Pin category
                        new IntPtr(&mediaType),                    // Audio, Video...
                        Source,                    // Source Filter
                        null,                      // Intermediate filter (optional, may be NULL)
                        SnapshotGrabberBase);
                    }

                    // When the still branch is skipped, hr still holds the first call's
                    // non-negative result, so nothing is thrown.
                    if (hr < 0) throw new CxDSException(hr);

                }

                //===== VIDEO BASE =====//
                VideoGrabberCB.Enable = true;
                VideoGrabberCB.Notify += new CxSampleGrabberEventHandler(VideoGrabberCB_Notify);

                // Read after RenderStream, because a grabber has a connected type only once its
                // pin is connected; 0 means success.
                if (videoGrabber.GetConnectedMediaType(type) == 0)
                    VideoInfoHeader_video = Axi.GetVideoInfo((ISampleGrabber)VideoGrabberBase);


                //===== SnapshotGrabberCB =====//
                SnapshotGrabberCB.Enable = true;
                SnapshotGrabberCB.Notify += new CxSampleGrabberEventHandler(SnapshotGrabberCB_Notify);

                if (snapshotGrabber.GetConnectedMediaType(type) == 0)
                    VideoInfoHeader_snapshot = Axi.GetVideoInfo((ISampleGrabber)SnapshotGrabberBase);




                // Camera control
                CameraControl = Axi.GetInterface<IAMCameraControl>(Graph);
            }
            catch (Exception ex) {
                // Rethrows the original exception.
                throw (ex);
            }
        }


        // Stop and Release device
        /////////////////////////////////////////////////////////////////////////////////////
        public void Camera_Disconnect() {
            // The graph is stopped first and the callbacks detached. Setting capStop ends the
            // worker loop, which then releases the COM objects on its own thread.
            if (Camera_IsRunning) Camera_Stop();

            VideoGrabberCB.Enable = false;
            // A new delegate for the same method on this instance equals the one added, so the
            // removal succeeds.
            VideoGrabberCB.Notify -= new CxSampleGrabberEventHandler(VideoGrabberCB_Notify);

            SnapshotGrabberCB.Enable = false;
            SnapshotGrabberCB.Notify -= new CxSampleGrabberEventHandler(SnapshotGrabberCB_Notify);

            capStop = true;
        }


        // DS Basic

        /////////////////////////////////////////////////////////////////////////////////////
        public bool Camera_Connected { get { return Graph != null; } }


        /////////////////////////////////////////////////////////////////////////////////////
        private bool Camera_IsRunning {
            // The zero timeout returns the current state at once. Paused counts as running, and a
            // null graph reads as not running.
            get {
                IMediaControl control = (IMediaControl)Graph;
                if (control == null) { return false; }
                try {
                    int pfs = 0;
                    //pfs: 0=Stopped, 1=Running, 2=Pause
                    if (control.GetState(0, out pfs) < 0) { return false; }
                    return (pfs == 2 || pfs == 1);

                }
                catch (Exception) {
                    return false;
                }
            }
        }


        /////////////////////////////////////////////////////////////////////////////////////
        private void Camera_Start() {
            // Does nothing when no graph exists.
            IMediaControl control = (IMediaControl)Graph;
            if (control == null) { return; }

            int hresult = control.Run();
            // A negative HRESULT is a failure; the message carries its value.
            if (hresult < 0) { throw new Exception(Properties.Resources.ErrCameraStart + "[" + hresult.ToString() + "]"); }
            int pfs = 0;
            // Waits up to 3 s for the graph to reach the running state; the outcome is not
            // checked.
            control.GetState(3000, out pfs);
        }

        /// <summary>
        /// Set in Camera_Connect from the still pin's capabilities.
        /// </summary>
        bool isSnapshotSupported = false;

        // Thread Workers
        /////////////////////////////////////////////////////////////////////////////////////

        private bool capStop = false;

        /////////////////////////////////////////////////////////////////////////////////////
        private void ThreadWorker() {
            // Runs the whole device life on this thread: connect, start, poll, then release in
            // every case.
            try {
                CameraReady = false;

                Camera_Connect();
                // Camera_Connect keeps no still pin, so it is looked up again on Source by the
                // same index.
                IPin pinStill = Axi.FindPin(Source, stillPinIndex, PIN_DIRECTION.PINDIR_OUTPUT);

                Camera_Start();

                IMediaEventEx mediaEvent = (IMediaEventEx)Graph;
                EventCode eventCode = 0;

                if (isSnapshotSupported && provideSnapshots) {
                    startTime = DateTime.Now;
                    // Arms the still pin for external triggers and starts the 4-second window that
                    // OnGetSnapshot checks.
                    VideoControl.SetMode(pinStill, VideoControlFlags.ExternalTriggerEnable);
                }

                // Set only after the graph runs, so CameraReady means the graph was started at
                // least once.
                CameraReady = true;

                do {
                    if (mediaEvent != null) {
                        // The zero timeout keeps the loop from blocking, so the trigger and
                        // capStop are checked on every pass.
                        if (mediaEvent.GetEvent(out eventCode, out IntPtr param1, out IntPtr param2, 0) >= 0) {


                            // Event parameters must be freed after each GetEvent, whatever the
                            // event.
                            mediaEvent.FreeEventParams(eventCode, param1, param2);
                            // A lost device leaves the loop without capStop; the graph is still
                            // released below.
                            if (eventCode == EventCode.DeviceLost) {
                                OnDeviceLost();
                                break;
                            }
                        }
                    }

                    // Consumed before acting, so one request yields at most one trigger.
                    if (snapshotTrigger) {
                        snapshotTrigger = false;

                        if (isSnapshotSupported && provideSnapshots)
                            VideoControl.SetMode(pinStill, VideoControlFlags.TriggerEnable);
                    }


                } while (capStop == false);

            }
            catch (Exception ee) {
                // Errors reach callers only through this event, never as an exception from the
                // thread.
                if (VideoSourceError != null)
                    VideoSourceError(this, new VideoSourceErrorEventArgs(ee));
            }

            // Runs after a normal end, a device loss or an error, including after a partly built
            // graph.
            ReleaseCOM();

        }

        /// <summary>
        /// Each object is released if set and its field nulled, so this works on a partly built
        /// graph. Graph goes last, and nulling it makes Camera_Connected false.
        /// </summary>
        private void ReleaseCOM() {

            if (CameraControl != null && Marshal.IsComObject(CameraControl)) Marshal.ReleaseComObject(CameraControl); CameraControl = null;
            if (VideoControl != null && Marshal.IsComObject(VideoControl)) Marshal.ReleaseComObject(VideoControl); VideoControl = null;
            if (Source != null && Marshal.IsComObject(Source)) Marshal.ReleaseComObject(Source); Source = null;
            if (VideoGrabberBase != null && Marshal.IsComObject(VideoGrabberBase)) Marshal.ReleaseComObject(VideoGrabberBase); VideoGrabberBase = null;
            if (SnapshotGrabberBase != null && Marshal.IsComObject(SnapshotGrabberBase)) Marshal.ReleaseComObject(SnapshotGrabberBase); SnapshotGrabberBase = null;
            if (Builder != null && Marshal.IsComObject(Builder)) Marshal.ReleaseComObject(Builder); Builder = null;
            if (Graph != null && Marshal.IsComObject(Graph)) Marshal.ReleaseComObject(Graph); Graph = null;
        }

        ////////////////////////////////////////////////////////////////////////
        private void Camera_Stop() {
            // Waits up to 3 s for the stop to complete; the result is not checked.
            IMediaControl control = (IMediaControl)Graph;
            if (control == null) { return; }

            control.Stop();

            int pfs = 0;
            control.GetState(3000, out pfs);
        }


        /////////////////////////////////////////////////////////////////////////////////////
        public void Camera_Pause() {
            // Does not wait; Camera_IsRunning counts the paused state as running.
            IMediaControl control = (IMediaControl)Graph;
            if (control == null) { return; }
            control.Pause();
        }

        /////////////////////////////////////////////////////////////////////////////////////
        public bool SetCameraProperty(CameraControlProperty property, int value, int flag) {
            // Each call opens, uses and releases its own filter instance, so it works with or
            // without a running graph. Success means a non-negative HRESULT.
            bool result = true;
            lock (sync) {
                object filter = Axi.CreateFilterFromMoniker(FilterInfo.MonikerString);
                result = ((IAMCameraControl)filter).Set(property, value, flag) >= 0;
                if (Marshal.IsComObject(filter)) Marshal.ReleaseComObject(filter);
            }
            return result;
        }

        /////////////////////////////////////////////////////////////////////////////////////
        public bool GetCameraProperty(CameraControlProperty property, ref int value, ref int flag) {
            // Same pattern as SetCameraProperty; on success, value and flag receive the device's
            // current setting.
            bool result = true;
            lock (sync) {
                object filter = Axi.CreateFilterFromMoniker(FilterInfo.MonikerString);
                result = ((IAMCameraControl)filter).Get(property, ref value, ref flag) >= 0;
                if (Marshal.IsComObject(filter)) Marshal.ReleaseComObject(filter);
            }
            return result;
        }
    }
}
