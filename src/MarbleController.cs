/*
 * Moves the marble's child Rigidbody: A and D push its velocity sideways relative to the marble
 * camera, and a force along its current direction keeps it rolling.
 */
using UnityEngine;

public class MarbleController : MonoBehaviour
{
    public float speed;
    public float rotation;
    bool pressingA, pressingD;

    Vector3 velocity;
    public Camera marbleCamera;

    public Rigidbody rB;

    private void Awake()
    {
        rB = GetComponentInChildren<Rigidbody>();
    }

    void Update()
    {
        CheckPressedButtons();
        Rotation();
        ConstantVelocity();
    }

    void CheckPressedButtons()
    {
        if (Input.GetKey(KeyCode.A))
            pressingA = true;
        else
            pressingA = false;

        if (Input.GetKey(KeyCode.D))
            pressingD = true;
        else
            pressingD = false;
    }
    void Rotation()
    {
        if (pressingA) //Left
            rB.velocity -= marbleCamera.transform.right * rotation * Time.deltaTime;

        if (pressingD) //Right
            rB.velocity += marbleCamera.transform.right * rotation * Time.deltaTime;
    }

    void ConstantVelocity()
    {
        // At rest the direction is zero, so this adds no force until the marble already moves.
        Vector3 velocityDir = rB.velocity.normalized;
        rB.AddForce(velocityDir * speed * Time.deltaTime);
        Debug.Log(rB.velocity);
    }

    public void ResetVelocity()
    {
        rB.velocity = Vector3.zero;
    }
}
