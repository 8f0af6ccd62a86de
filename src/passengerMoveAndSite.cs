/*
 * Moves a rigidbody through WayPoints in order by setting its velocity toward the current point
 * each frame. After the last point it stops, activates CompleteLeve_3 and destroys itself.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class passengerMoveAndSite : MonoBehaviour {

	private bool ReachAtShip;
	public Transform[] WayPoints;
	public float Speed;
	public int CurWaypoint;
	public Vector3 Target, MoveDirection, Velocity;
	public GameObject CompleteLeve_3;

	void Update () {
		if(!ReachAtShip){
			if(CurWaypoint < WayPoints.Length) {
				
				Target = WayPoints[CurWaypoint].position;
				
				MoveDirection = Target - this.transform.position;
				Velocity =GetComponent<Rigidbody>().velocity;
				
				// Within 1 unit the point counts as reached and the index advances; for that frame
				// the velocity stays as read from the rigidbody.
				if(MoveDirection.magnitude < 1) {
					CurWaypoint++;
				}
				else {
					Velocity = MoveDirection.normalized * Speed;
				}
				
			}
			else {
				Velocity = Vector3.zero;
				

				ReachAtShip = true;
				
			}
			GetComponent<Rigidbody>().velocity = Velocity;
			transform.LookAt(Target);
			
			if(ReachAtShip){
				
					Sit ();
				
				
			}
		}
				
		
	}
	void Sit(){
		
		CompleteLeve_3.SetActive (true);
		Destroy (this.gameObject);
		}
}
