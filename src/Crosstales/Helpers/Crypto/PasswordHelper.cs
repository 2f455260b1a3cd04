namespace Crosstales.Helpers.Crypto
{
    public static class PasswordHelper
    {
        /// <summary>No decoder is written here: the stored text is handed back as it is.</summary>
        public static string Deobfuscate(string text)
        {
            return text;
        }
    }
}
