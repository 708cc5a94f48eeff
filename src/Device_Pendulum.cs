/*
 * Runs a pendulum made of a Ball child hanging from a Point child. Start caches both children and
 * records the ball's start position. Game start frees a kinematic ball, and reset or replay put it
 * back at rest with its starting kinematic state. Each frame the point turns toward the ball and
 * the ball's z rotation follows it.
 */
using UnityEngine;

public class Device_Pendulum : MonoBehaviour {

    private Transform ball;
    private Transform connectPoint;
    private SpriteRenderer chain;
    private Vector3 ballOrigionPos;
    public bool initIsKinm;
    public float mass;
    void OnEnable() {
        UFEventCenter.AddListener(UFGameEvent.OnGameStart, OnGameStart);
        UFEventCenter.AddListener(UFGameEvent.OnGameReset, OnGameReset);
        UFEventCenter.AddListener(UFGameEvent.OnGameReplay, OnGameReplay);
    }
    void Start() {
        Initial();
    }
    void OnDisable() {
        UFEventCenter.RemoveListener(UFGameEvent.OnGameStart, OnGameStart);
        UFEventCenter.RemoveListener(UFGameEvent.OnGameReset, OnGameReset);
        UFEventCenter.RemoveListener(UFGameEvent.OnGameReplay, OnGameReplay);
    }
    void Initial() {
        ball = transform.Find("Ball");
        ballOrigionPos = ball.transform.position;
        connectPoint = transform.Find("Point");

        ball.GetComponent<Rigidbody2D>().isKinematic = initIsKinm;
        ball.GetComponent<Rigidbody2D>().mass = mass;

        ball.transform.position = ballOrigionPos;
    }

    void OnGameStart() {
        if(ball.GetComponent<Rigidbody2D>().isKinematic == true) {
            ball.GetComponent<Rigidbody2D>().isKinematic = false;
        } 
    }
    void OnGameReplay() {
        ResetData();
    }
    void OnGameReset() {
        ResetData();
    }
    void ResetData() {
        ball.GetComponent<Rigidbody2D>().isKinematic = initIsKinm;
        ball.transform.position = ballOrigionPos;
        ball.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }
    void Update() {
        // LookAt aims the point's forward axis at the ball, so the tilt lands in its x euler
        // angle; subtracting 90 gives a z angle, mirrored by side. Example: ball straight below
        // gives x 90, so z 0; ball 45 degrees below on the right gives x 45, so z 45.
        connectPoint.LookAt(ball);
        if(ball.transform.position.x < connectPoint.transform.position.x)
        {
            ball.transform.eulerAngles = new Vector3(0, 0, connectPoint.transform.eulerAngles.x - 90);
        }
        else
        {
             ball.transform.eulerAngles = new Vector3(0, 0, -(connectPoint.transform.eulerAngles.x - 90));
        }
    }
}
