/*
 * Adds one life through GameManager when the racket catches it; RandomPowerUp stops choosing it
 * once the player has more than four lives.
 */
using UnityEngine;

public class Life : BasePowerUp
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
        GameManager.instance.AddLife();
    }

}
