using UnityEngine;

/// <summary>
/// Walks its unit forward at a steady speed while walking; ResetPosition puts it back where it started.
/// </summary>
public class Walker : MonoBehaviour
{
  public float Speed = 2.0f;

  private bool _walking;
  private Vector3 _startPosition;


  private void Start()
  {
    _startPosition = transform.position;
  }

  private void Update()
  {
    if (_walking)
      transform.position = transform.position + transform.forward * (Speed * Time.deltaTime);
  }

  public void StartWalking()
  {
    _walking = true;
  }

  public void StopWalking()
  {
    _walking = false;
  }

  public void ResetPosition()
  {
    transform.position = _startPosition;
  }
}
