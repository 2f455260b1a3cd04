namespace Crosstales.Models.V1_0
{
    /// <summary>A log record for the backend's log service.</summary>
    public class Log
    {
        public int gameId;

        public string deviceUniqueIdentifier;

        public string type;

        public string message;
    }
}
