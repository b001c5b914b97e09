// Stand-in for the camera maker's extension unit library (eCAMFwSw): opening and closing the
// extension unit of the camera whose device path is given, here the stand-in camera.
using DSLab;

public static class eCAMFwSw
{
	static bool initialized;

	public static bool InitExtensionUnit(char[] devicePath)
	{
		initialized = new string(devicePath).TrimEnd('\0') == StandInCamera.Moniker && StandInCamera.Present;
		return initialized;
	}

	public static bool DeinitExtensionUnit()
	{
		bool wasInitialized = initialized;
		initialized = false;
		return wasInitialized;
	}
}
