using UnityEngine;

/// <summary>
/// Trails the marble from behind its direction of travel and keeps looking at it.
/// </summary>
public class FollowMarble : MonoBehaviour
{
    public GameObject target;
    public Vector3 offset;
    public float distance;

    public bool following;
    public float cameraSpeed;

    Rigidbody marbleRigidBody;

    private void Awake()
    {
        marbleRigidBody = target.GetComponent<Rigidbody>();
    }

    void Update()
    {
        Follow();
        RotateCamera();
    }

    void Follow()
    {
        if (following)
        {
            // Unit velocity times distance, so the camera stays distance behind; at rest the vector
            // is zero and only offset applies.
            Vector3 behind = marbleRigidBody.velocity.normalized * distance;
            Vector3 newPos = target.transform.position - behind + offset;
            // cameraSpeed is a per-frame fraction, 0 freezes the camera and 1 snaps it.
            transform.position = Vector3.Lerp(transform.position, newPos, cameraSpeed);
        }
    }

    void RotateCamera()
    {
        if (following)
        {
            transform.LookAt(target.transform);
        }
    }
}
