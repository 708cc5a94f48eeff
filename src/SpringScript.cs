/*
 * Plays the spring's Play animation trigger whenever anything collides with it, and also on the T
 * key.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class SpringScript : DeviceBase {
    public DeviceDiretion direction;
    public Transform springSprite;
    public Animator anim;
    public float forceCoef = 1;
    private void PlayAnimation() {
        anim.SetTrigger("Play");
    }
    void Update() {
        if (Input.GetKeyDown(KeyCode.T))
        { 
            PlayAnimation();
        }
    }
    void OnCollisionEnter2D(Collision2D coll) {
        PlayAnimation();
        Debug.Log("Collision");
    }
}
