using UnityEngine;

/// <summary>
/// Moves toward the target every frame, rereading its position each time so a moving target is
/// followed, and snaps onto it once it is within one frame's step.
/// </summary>
public class MoveTowardsTarget : MonoBehaviour
{
    /// <summary>
    /// Must be assigned before the first Update, which reads it every frame without a null check.
    /// </summary>
    public Transform target;
    private Transform _transform;
    /// <summary>
    /// World units per second, since Update multiplies it by Time.deltaTime.
    /// </summary>
    public float speed = 10f;


    // Start is called before the first frame update
    void Start()
    {
        // Caching access to the Transform component for performance reasons
        _transform = GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update()
    {
       

        //First, we are comparing our transform's position to the target's position.
        //This is a good optimization since calculating the direction of the target is a bit
        //computationally expensive.It only requires two subtractions and a comparison to do this.
        if (_transform.position != target.position)
        {
            //Before we can start working on the direction and movement, we need to determine
            //how far we can actually move this frame. There is no guarantee that we will be
            //able to reach the target this frame, but we must not overshoot it.
            //We get our distance for this frame by multiplying by the speed and Time.deltaTime.
            float distanceThisFrame = speed * Time.deltaTime;

            //Subtracting our position from the target's position gives us a vector that
            //describes the direction we need to move, as well as the distance. Comparing its
            //sqrMagnitude (the square of the magnitude) with the squared distance for this
            //frame avoids calculating a square root.
            Vector3 diff = target.position - _transform.position;
            // For example, speed 10 at a deltaTime of 0.02 gives a step of 0.2, squared 0.04; a
            // target 0.15 away has a sqrMagnitude of 0.0225, so it snaps.
            if (diff.sqrMagnitude <= distanceThisFrame * distanceThisFrame)
            {
                //The distance to the target is less than or equal to the distance we can move
                //this frame, so we can safely move there without overshooting.
                _transform.position = target.position;
            }
            else
            {
                //Because our difference vector is not normalized (magnitude not equal to 1),
                //we retrieve the pure direction via the normalized property. This gives us the
                //direction vector but without any scaling to the distance.
                //Now we can safely multiply by the speed and Time.deltaTime and move in world
                //space by exactly the distance we can travel this frame.
                _transform.Translate(diff.normalized * speed * Time.deltaTime, Space.World);
            }
        }
    }
}
