/*
 * Moves the cat with W and S and turns it with A and D, setting the animator's Walking flag while
 * either move key is held.
 */
using UnityEngine;

public class PlayerAliveMovement : MonoBehaviour
{
    public float speed;
    public float angleRotation;

    Rigidbody rB;
    Animator animator;

    void Awake()
    {
        rB = GetComponent<Rigidbody>();
        animator = GetComponentInChildren<Animator>();
    }

    void Update()
    {
        Movement();
        Rotation();
    }

    void Movement()
    {
        // W wins when both W and S are held because S is only checked in the else branch.
        if (Input.GetKey(KeyCode.W))
        {
            rB.AddForce(transform.forward * speed * Time.deltaTime);
            animator.SetBool("Walking", true);
        }
        else if (Input.GetKey(KeyCode.S))
        {
            rB.AddForce(-transform.forward * speed * Time.deltaTime);
            animator.SetBool("Walking", true);
        }
        else
            animator.SetBool("Walking", false);
    }

    void Rotation()
    {
        if (Input.GetKey(KeyCode.A))
        {
            // Not scaled by Time.deltaTime, so angleRotation is degrees per frame; holding A and D
            // together cancels out.
            transform.Rotate(new Vector3(0, -1, 0) * angleRotation);
        }

        if (Input.GetKey(KeyCode.D))
        {
            transform.Rotate(new Vector3(0, 1, 0) * angleRotation);
        }
    }
}
