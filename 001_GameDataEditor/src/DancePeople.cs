/*
 * Plays a "dance" animation from a random start until WalkToTarget hands over a path of points.
 * Update then turns the character and moves it from point to point, switches to "UphillWalk" for
 * the last leg, and deactivates the object once the last point is reached.
 */
using UnityEngine;

public class DancePeople : MonoBehaviour
{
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
        // A random start time between 0 and 0.9 of the clip keeps several dancers out of step.
        GetComponent<Animator>().Play("dance", -1, Random.Range(0f, 0.9f));
    }

    public void WalkToTarget(Transform[] points)
    {
        walkPoints = points;
        walkToTarget = true;
        GetComponent<Animator>().CrossFade("IdleWalk", 0.1f);

        // On the positive local-x side of the last point, walking starts at the second-to-last
        // point (this needs at least two points). Otherwise the character is placed at the first
        // point's x and z and dropped onto whatever a downward raycast hits.
        if(walkPoints[walkPoints.Length-1].InverseTransformPoint(transform.position).x >0)
        {
            nowPoint = walkPoints.Length - 2;
        }
        else
        {
            nowPoint = 0;
            transform.position = new Vector3(walkPoints[0].position.x, transform.position.y, walkPoints[0].position.z);

            RaycastHit hit;
            if (Physics.Raycast(transform.position, -transform.up, out hit))
            {
                transform.position = hit.point;
            }
        }

    }
    void SetSpeed()
    {
     GetComponent<Animator>().speed = 1f;
    }

    void Update()
    {
        if (walkToTarget == true)
        {
            // Aims forward at the point only to read the yaw, then restores the rotation and turns
            // toward that yaw at up to 300 degrees per second, so the body stays upright.
            Quaternion tempAngle = transform.rotation;
            transform.forward = walkPoints[nowPoint].position - transform.position;
            Vector3 targetDir = new Vector3(0, transform.eulerAngles.y, 0);
         

            transform.rotation = tempAngle;

            transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(targetDir), 300 * Time.deltaTime);
            transform.Translate(0, 0, 1 * Time.deltaTime);

            // On the last leg the character also climbs 0.5 units per second next to the forward 1
            // unit per second.
            if (nowPoint == walkPoints.Length-1)
            {
                transform.Translate(0, 0.5f * Time.deltaTime, 0);
            }

            // Arrival is tested on x and z only, within 0.3 units, so height differences do not
            // block it; moving past the final index ends the walk.
            if (Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(walkPoints[nowPoint].position.x, walkPoints[nowPoint].position.z)) < 0.3f)
            {
                nowPoint++;
                if (nowPoint == walkPoints.Length - 1)
                {

                    GetComponent<Animator>().CrossFade("UphillWalk", 0.5f);
                }
                if (nowPoint == walkPoints.Length)
                {
                    walkToTarget = false;
                    gameObject.SetActive(false);
                }
            }

        }
       
    }
}
