using UnityEngine;

/// <summary>
/// Moves a ball at its speed. A ball in play is tagged "Ball"; the one held on the racket is not.
/// </summary>
public class BallController : MonoBehaviour
{
    public float speed;

    /// <summary>
    /// Sets the ball's velocity to the direction at the ball's speed.
    /// </summary>
    public void MoveBall(Vector2 direction)
    {
        GetComponent<Rigidbody2D>().velocity = direction.normalized * speed;
    }

    /// <summary>
    /// Raises the speed and applies it to the current velocity at once.
    /// </summary>
    public void AddSpeed(int amount)
    {
        speed += amount;
        MoveBall(GetComponent<Rigidbody2D>().velocity);
    }

    public void SetUpMoveableBall()
    {
        gameObject.tag = "Ball";
    }

    public void DestroyCurrentBall()
    {
        Destroy(gameObject);
    }
}
