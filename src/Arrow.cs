/*
 * Destroys its own GameObject when the game-reset event fires. On each collision with anything not
 * tagged Player, it turns its z rotation by a small random whole-degree amount.
 */
using UnityEngine;

public class Arrow : MonoBehaviour
{
    #region LifeCycle
    private void Awake()
    {
        UFEventCenter.AddListener(UFGameEvent.OnGameReset, GameResetHandler);
    }

    private void OnDestroy()
    {
        UFEventCenter.RemoveListener(UFGameEvent.OnGameReset, GameResetHandler);
    }

    #endregion

    #region Methods

    void GameResetHandler()
    {
        Destroy(gameObject);
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col!=null)
        {
            if (col.collider.CompareTag("Player"))
            {
                return;
            }
            Vector3 speed = gameObject.GetComponent<Rigidbody2D>().velocity;

            // Random.Range with int arguments excludes the upper bound, so the turn is one of -5
            // to 4 degrees.
            transform.eulerAngles += new Vector3(0f, 0f, Random.Range(0, 10) - 5);
        }
    }
    #endregion
}
