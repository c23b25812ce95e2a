/*
 * Shrinks every ball tagged Ball by one size step, 50 to 35 or 35 to 20, when the racket catches
 * this pickup.
 */
using UnityEngine;

public class SmallBall : BasePowerUp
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
            // reduce size
            if (ball.gameObject)
            {
                // The 35 check runs first, so a ball at 50 ends at 35 rather than going on to 20;
                // scales other than 35 and 50 stay as they are.
                if (ball.transform.localScale.x == 35f)
                {
                    ball.transform.localScale = new Vector3(20f, 20f, 20f);
                }
                if (ball.transform.localScale.x == 50f)
                {
                    ball.transform.localScale = new Vector3(35f, 35f, 35f);
                }
            }
        }
    }
}
