namespace Crosstales.Models.V1_0
{
    /// <summary>An action trace for the backend's trace service.</summary>
    public class Trace
    {
        public int gameId;

        public string deviceUniqueIdentifier;

        public string action;

        public string message;

        public string level;

        public string mode;
    }
}
