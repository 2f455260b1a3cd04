/*
 * Reads and writes flat key=value settings held as text in Entries. Load throws away the current
 * entries and parses them anew from either a text resource or a file, and Save writes Entries to
 * the file path whatever DataSource says. SetValue turns values into invariant-culture text.
 * GetValue and GetValueAsFloat read that text back. Values set before a Load are lost, so Load
 * comes first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Crosstales.Enums;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Crosstales.Utilities
{
    /// <summary>
    /// Key-value settings in INI lines, read from the file "&lt;persistentDataPath&gt;/&lt;Filename&gt;.ini" or from the
    /// text resource Filename. Numbers and dates are written in the invariant culture.
    /// </summary>
    public class Configuration
    {
        #region Properties

        public Dictionary<string, ObscuredString> Entries { get; set; } = new Dictionary<string, ObscuredString>();

        public string Filename { get; set; } = "config";

        public DataSource DataSource { get; set; } = DataSource.FILE;

        public DataFormat DataFormat { get; set; } = DataFormat.INI;

        /// <summary>Kept as the caller sets it; the INI text is read and written as it is.</summary>
        public bool Obfuscated { get; set; }

        /// <summary>
        /// With the default Filename this is "&lt;persistentDataPath&gt;/config.ini".
        /// </summary>
        private string FilePath => Path.Combine(Application.persistentDataPath, Filename + ".ini");

        #endregion

        #region Public methods

        /// <summary>A missing or unreadable source leaves Entries empty.</summary>
        public virtual void Load()
        {
            // Replaced before reading, so a failed or missing read still drops every earlier
            // entry.
            Entries = new Dictionary<string, ObscuredString>();

            string text = null;

            try
            {
                if (DataSource == DataSource.RESOURCE)
                {
                    text = (Resources.Load(Filename) as TextAsset)?.text;
                }
                else if (File.Exists(FilePath))
                {
                    text = File.ReadAllText(FilePath);
                }
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                Debug.LogWarning("Could not read " + FilePath + ": " + ex.Message);
            }

            // Trim also strips the '\r' of CRLF lines. A null text parses as no lines.
            foreach (string line in (text ?? "").Split('\n').Select(l => l.Trim()).Where(l => l.Contains('=') && !l.StartsWith(";") && !l.StartsWith("#")))
            {
                // The split is at the first '=', so "a = b=c" gives key "a" and value "b=c". A
                // later duplicate key overwrites an earlier one.
                int split = line.IndexOf('=');

                Entries[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
            }
        }

        public void Save()
        {
            // Overwrites the file with one line per entry, in the dictionary's order; comments and
            // blank lines are not kept.
            File.WriteAllLines(FilePath, Entries.Select(e => e.Key + "=" + e.Value));
        }

        public void SetValue(string key, object value)
        {
            // In the invariant culture, 1.5f is stored as "1.5" whatever the system's locale.
            Entries[key] = Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public string GetValue(string key)
        {
            return Entries.TryGetValue(key, out ObscuredString value) ? value : null;
        }

        public float GetValueAsFloat(string key)
        {
            // A missing key passes null, which makes float.Parse throw.
            return float.Parse(GetValue(key), CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
