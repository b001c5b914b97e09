namespace AlroNor
{
    /// <summary>
    /// The camera models.
    /// </summary>
    public enum CameraType
    {
        Unknown,
        See3Cam_CU130,
        Logicool_Brio
    }
}
