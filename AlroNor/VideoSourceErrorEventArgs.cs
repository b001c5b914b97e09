/*
 * Declares the device-lost and source-error handler types, and the arguments carrying the
 * exception caught in the capture worker.
 */
using System;

namespace AlroNor
{
    public delegate void DeviceLostHandler(object sender);

    public delegate void VideoSourceErrorEventHandler(object sender, VideoSourceErrorEventArgs eventArgs);

    public class VideoSourceErrorEventArgs : EventArgs
    {
        public VideoSourceErrorEventArgs(Exception ex)
        {
            Exception = ex;
        }
        public Exception Exception { get; }
    }
}
