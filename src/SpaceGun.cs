/*
 * Shows the gun on every racket group via RacketController.ShowSpaceGunPowerUp when caught;
 * PowerUpController calls DisablePowerUp once the countdown started by SetPowerUp runs out, which
 * hides it on each racket.
 */
using UnityEngine;

public class SpaceGun : BasePowerUp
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
    /// <summary>
    /// Rackets are looked up by tag again here, so any racket in the scene at expiry is covered,
    /// not only those present at pickup.
    /// </summary>
    public void DisablePowerUp()
    {
        GameObject[] rackets = GameObject.FindGameObjectsWithTag("RacketGroup");

        foreach (GameObject racket in rackets)
        {
            if (racket.gameObject)
            {
                racket.GetComponent<RacketController>().HideSpaceGunPowerUp();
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
                racket.GetComponent<RacketController>().ShowSpaceGunPowerUp();
            }
        }
    }
}
