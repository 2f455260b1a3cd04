/*
 * Fills PermittedLocalHosts with local file and loopback URL prefixes when Unity resets the
 * component in the editor. Prefixes ending in a colon leave room for a port number, and those
 * ending in a slash are followed by a path on the default port.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class StringTest : MonoBehaviour
{
    #region Variables

    public ObscuredString[] PermittedLocalHosts;

    #endregion

    #region MonoBehaviour methods

    void Reset()
    {
        PermittedLocalHosts = new ObscuredString[]
            {
                "file://",
                "http://localhost/",
                "https://localhost/",
				"http://localhost:",
                "https://localhost:",
                "http://127.0.0.1/",
                "https://127.0.0.1/",
				"http://127.0.0.1:",
                "https://127.0.0.1:"
            };
    }

    #endregion
}
