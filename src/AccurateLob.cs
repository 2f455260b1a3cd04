using UnityEngine;
 
public class AccurateLob : MonoBehaviour {
 
  public Transform target;
  public GameObject bomb;
 
  void Update() 
  {
    // Find the target of the click on the ground using raycasts.
 	RaycastHit hit = new RaycastHit();
	Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
    // Rays reach at most 1000 units; on a miss the target keeps its last position and a click
    // still fires at it.
    if(Physics.Raycast(ray.origin, ray.direction, out hit, 1000.0f)) 
	{
      target.position = hit.point;
      transform.LookAt(new Vector3(target.position.x, 0.0f, target.position.z));
	}
     
    // On click let the missile fire.
    if (Input.GetMouseButtonDown(0)) 
	{
	  GameObject bombObj = (GameObject)Instantiate(bomb, transform.position, Quaternion.identity);
      Bomb ms = bombObj.GetComponent<Bomb>();
      ms.targetPosition = target.position;
    }
  }
 
}
