/*
 * Spins its object each frame by RotateDegreesPerSecond times deltaTime, about local forward for
 * projectors and local up otherwise; SelectorHelper sets Rotate and the speed and reads BaseScale.
 */
using System;
using UnityEngine;

[Serializable]
public class SelectorBase : MonoBehaviour
{
  public bool Rotate;
  public bool IsProjector;

  public float RotateDegreesPerSecond = 15.0f;
  public Vector3 BaseScale = Vector3.one;


  private void Reset()
  {
    Rotate = true;
    IsProjector = false;
    RotateDegreesPerSecond = 15.0f;
    BaseScale = Vector3.one;
  }

  private void Start()
  {
  }

  private void Update()
  {
    if (Rotate)
    {
      float deg = RotateDegreesPerSecond * UnityEngine.Time.deltaTime;
      if (IsProjector)
        this.transform.Rotate(Vector3.forward, deg);
      else
        this.transform.Rotate(Vector3.up, deg);
    }
  }

}
