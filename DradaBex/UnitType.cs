namespace DradaBex
{
    /// <summary>
    /// The unit in which lengths are shown (the rulers and the size and crop fields).
    /// </summary>
    public enum UnitType
    {
        Inch,
        Centimeter,
        Millimeter
    }
}
