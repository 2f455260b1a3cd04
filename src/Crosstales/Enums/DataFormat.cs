namespace Crosstales.Enums
{
    /// <summary>Format of a configuration: INI lines "key=value".</summary>
    public enum DataFormat
    {
        INI
    }
}
