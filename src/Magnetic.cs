/*
 * Turns on each racket's magnet display through RacketController.ShowMagneticPowerUp when caught,
 * and DisablePowerUp, called by PowerUpController when the timed countdown expires, hides it
 * again.
 */
using UnityEngine;

public class Magnetic : BasePowerUp
{
    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Racket" && !triggered)
        {
            // The triggered flag stops a second collision from applying the pickup twice before it
            // is hidden.
            triggered = true;
            PowerUpController.instance.SetPowerUp(gameObject.name);
            EnablePowerUp();
            HideAndDisableGameObject();
        }
    }
    public void DisablePowerUp()
    {
        GameObject[] rackets = GameObject.FindGameObjectsWithTag("RacketGroup");

        foreach (GameObject racket in rackets)
        {
            if (racket.gameObject)
            {
                racket.GetComponent<RacketController>().HideMagneticPowerUp();
            }
        }
    }

    public void EnablePowerUp()
    {
        GameObject[] rackets = GameObject.FindGameObjectsWithTag("RacketGroup");

        foreach (GameObject racket in rackets)
        {
            if (racket.gameObject)
            {
                RacketController racketController = racket.GetComponent<RacketController>();
                // A racket already holding a ball gets no magnet shown; it still receives the hide
                // call on expiry.
                if (!racketController.HasFrozenBall())
                {
                    racketController.ShowMagneticPowerUp();
                }
            }
        }
    }


}
