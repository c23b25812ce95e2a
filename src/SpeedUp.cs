/*
 * Adds 100 speed to every ball tagged Ball through BallController.AddSpeed when the racket catches
 * this pickup.
 */
using UnityEngine;

public class SpeedUp : BasePowerUp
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
            if (ball.gameObject)
            {
                // Unlike SpeedDown, this method applies no bound of its own, so repeated pickups
                // keep adding speed.
                ball.GetComponent<BallController>().AddSpeed(100);
            }
        }
    }
}
