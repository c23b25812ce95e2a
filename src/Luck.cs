/*
 * Lowers PowerUpController.chance on pickup, so more random rolls beat it and pickups spawn more
 * often.
 */
using UnityEngine;

public class Luck : BasePowerUp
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
        float newChance = PowerUpController.instance.chance - 0.2f;

        // Floor of 0.5: from the default 0.8 one pickup gives 0.6, and a second gives 0.4, which
        // is stored as 0.5.
        if (newChance < 0.5f)
        {
            newChance = 0.5f;
        }

        PowerUpController.instance.chance = newChance;
    }
}
