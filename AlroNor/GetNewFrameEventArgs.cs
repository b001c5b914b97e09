/*
 * Event arguments carrying the bitmap that CaptureDevice passes with each video frame or still.
 */
using System;
using System.Drawing;

namespace AlroNor
{
    public class GetNewFrameEventArgs : EventArgs
    {
        private Bitmap frame;

        public GetNewFrameEventArgs(Bitmap frame)
        {
            this.frame = frame;
        }
        public Bitmap Frame { get { return frame; } }
    }
}
