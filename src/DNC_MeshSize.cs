using UnityEngine;

/// <summary>
/// Resizes the current game object according to it's position in the sky.  Objects that are lower in the sky
/// get larger and objects that are higher up in the sky get smaller.
/// </summary>
[AddComponentMenu("Day-Night Cycle/Mesh Size")]
public class DNC_MeshSize : MonoBehaviour
{

  /// <summary>
  /// The minimum size when this mesh is at its highest point in the skybox.
  /// </summary>
  public float minSize = 10.0f;
  /// <summary>
  /// The maximum size when this mesh is at its lowest point in the skybox.
  /// </summary>
  public float maxSize = 20.0f;


	void Update ()
	{
    Vector3 pos = transform.position;
    float angle = Vector3.Angle(pos, Vector3.up);

    float sc = 1.0f;
    // Angle from straight up: at or under 45 degrees gives minSize, over 90 gives maxSize, linear
    // between. With defaults, 67.5 degrees gives 10 + 0.5 * 10 = 15.
    if (angle > 90.0f)
      sc = maxSize;
    else if (angle < 45.0f)
      sc = minSize;
    else
      sc = minSize + ((angle - 45.0f) / 45.0f) * (maxSize - minSize);

    transform.localScale = new Vector3(sc, sc, sc);
	}
}
