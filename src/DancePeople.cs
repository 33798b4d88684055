/*
 * Starts the "dance" state at a random point so figures move out of step. After WalkToTarget,
 * Update steers along the given points, rises on the last leg and deactivates the figure past the
 * final point.
 */
using UnityEngine;

public class DancePeople : MonoBehaviour {

	public string[] danceArray;

	public Transform[] walkPoints;

	public int nowPoint;

	public bool walkToTarget;

	void Start()
	{
		PlayDance();
	}

	void PlayDance()
	{
		GetComponent<Animator>().Play("dance",-1,Random.Range(0f,0.9f));
	}

	public void WalkToTarget(Transform[] points)
	{
		walkPoints = points;
		walkToTarget = true;
		GetComponent<Animator>().CrossFade("IdleWalk",0.1f);
		// A positive local x relative to the last point resumes from the second-to-last point.
		// Otherwise the figure moves to the first point's x and z and is dropped onto the downward
		// ray's hit.
		if(walkPoints[walkPoints.Length-1].InverseTransformPoint(transform.position).x>0)
		{
			nowPoint = walkPoints.Length-2;
		}
		else
		{
			transform.position = new Vector3(walkPoints[0].position.x,transform.position.y,walkPoints[0].position.z);
			RaycastHit hit;
			if ( Physics.Raycast ( transform.position, -transform.up, out hit) )
			{
				transform.position = hit.point;
			}
		}
	}

	void SetSpeed()
	{
		GetComponent<Animator>().speed = 1;
	}

	void Update()
	{
		if(walkToTarget)
		{
			Quaternion oldRot = transform.rotation;
			// Forward is set only to read the yaw toward the target. The old rotation is then
			// restored and turned toward that yaw at 300 degrees per second.
			transform.forward = walkPoints[nowPoint].position - transform.position;
			Vector3 newv3 = new Vector3(0,transform.eulerAngles.y,0);
			transform.rotation = oldRot;
			transform.rotation = Quaternion.RotateTowards(transform.rotation,Quaternion.Euler(newv3),300*Time.deltaTime);

			transform.Translate(0,0,1*Time.deltaTime);

			if(nowPoint==walkPoints.Length-1)
			{
				transform.Translate(0,0.5f*Time.deltaTime,0f);
			}

			if(Vector2.Distance(new Vector2(transform.position.x,transform.position.z),new Vector2(walkPoints[nowPoint].position.x,walkPoints[nowPoint].position.z))<0.3f)
			{
				nowPoint++;
				if(nowPoint==walkPoints.Length-1)
				{
					GetComponent<Animator>().CrossFade("UphillWalk",0.5f);
				}
				if(nowPoint==walkPoints.Length)
				{
					walkToTarget = false;
					gameObject.SetActive(false);
				}
			}
		}
	}
}
