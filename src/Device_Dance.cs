/*
 * When something tagged Body collides with this object, it looks for PlayerMovement on that
 * collider's parent transform and calls AddVerticalForce on it.
 */
using UnityEngine;

public class Device_Dance : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col!=null&&col.collider.CompareTag("Body"))
        {
            PlayerMovement player = col.collider.transform.parent.GetComponent<PlayerMovement>();
            if (player != null)
            {
                player.AddVerticalForce();
            }
        }
    }

    private void OnCollisionStay2D(Collision2D col)
    {
    }
}
