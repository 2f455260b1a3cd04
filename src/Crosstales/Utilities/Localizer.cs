using UnityEngine;
using Crosstales.Enums;

namespace Crosstales.Utilities
{
    /// <summary>Translations from the text resource "Localization/&lt;system language&gt;"; none ships, so it loads empty.</summary>
    public class Localizer : Configuration
    {
        public Localizer()
        {
            Filename = "Localization/" + Application.systemLanguage;

            DataSource = DataSource.RESOURCE;
        }
    }
}
