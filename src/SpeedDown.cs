/*
 * Slows every ball tagged Ball by 100 when the racket catches this pickup, down to a floor.
 */
using UnityEngine;

public class SpeedDown : BasePowerUp
{
    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Racket" && !triggered)
        {
            triggered = true;
            PowerUpController.instance.SetPowerUp(gameObject.name);
            EnablePowerUp();
            HideAndDisableGameObject();
        }
    }

    public void EnablePowerUp()
    {
        GameObject[] balls = GameObject.FindGameObjectsWithTag("Ball");

        foreach (GameObject ball in balls)
        {
            // Only balls faster than 300 are slowed, so 350 becomes 250 while 300 stays; the
            // ball's current Rigidbody2D velocity is then passed to MoveBall.
            if (ball.gameObject && ball.GetComponent<BallController>().speed > 300f)
            {
                ball.GetComponent<BallController>().speed -= 100f;
                ball.GetComponent<BallController>().MoveBall(ball.GetComponent<Rigidbody2D>().velocity);
            }
        }
    }
}
