/*
 * Grows every ball tagged Ball by one size step, 20 to 35 or 35 to 50, when the racket catches
 * this pickup.
 */
using UnityEngine;

public class BigBall : BasePowerUp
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
            // increase size
            if (ball.gameObject)
            {
                // The 35 check runs before the 20 check, so a ball at 20 ends at 35 rather than
                // going on to 50; scales other than 20 and 35 stay as they are.
                if (ball.transform.localScale.x == 35f)
                {
                    ball.transform.localScale = new Vector3(50f, 50f, 50f);
                }

                if (ball.transform.localScale.x == 20f)
                {
                    ball.transform.localScale = new Vector3(35f, 35f, 35f);
                }
            }
        }
    }

}
