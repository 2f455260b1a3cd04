namespace Crosstales.Enums
{
    /// <summary>Where a configuration is read from: a file under the persistent data path, or a text resource.</summary>
    public enum DataSource
    {
        FILE,
        RESOURCE
    }
}
