namespace AlroNor
{
    /// <summary>
    /// The camera models; names that mean the same model share a value.
    /// </summary>
    public enum CameraType
    {
        Unknown,
        See3Cam_CU130,
        Logicool_Brio,
        See3CAM_CU130 = See3Cam_CU130,
        Logitech_C930e = Logicool_Brio
    }
}
