/*
 * An abstract capture device that opens and closes a vendor extension unit through eCAMFwSw and
 * records whether the unit is initialized. Init_Extension turns the device moniker into a char
 * array only once and reuses it on later calls. Both methods return true or throw; they never
 * return false.
 */
using System;
using SelvaLix.VideoDevices.Info;

namespace SelvaLix.VideoDevices
{
    public abstract class E_ConSystemsCamera : AlroNor.CaptureDevice
    {
        public CameraInfo Info { get; set; }

        protected bool extensionsInitialized = false;
        protected bool extensionsInitializedExternally = false;

        protected char[] deviceMonikerArray;

        public E_ConSystemsCamera()
        {

        }

        public E_ConSystemsCamera(string deviceMoniker) : base(deviceMoniker)
        {
            
        }

        protected bool Init_Extension()
        {
            if(deviceMonikerArray == null)
            {
                deviceMonikerArray = DeviceMoniker.ToCharArray();
            }

            if (eCAMFwSw.InitExtensionUnit(deviceMonikerArray))
            {
                this.extensionsInitialized = true;
                return true;
            }

            // A failed init leaves extensionsInitialized unchanged and shows up as an exception.
            throw new Exception("Initialization failed.");
        }

        protected bool Deinit_Extension()
        {
            if (eCAMFwSw.DeinitExtensionUnit())
            {
                this.extensionsInitialized = false;
                return true;
            }

            throw new Exception("Deinit failed.");
        }
    }
}
