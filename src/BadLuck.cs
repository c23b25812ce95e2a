/*
 * Raises PowerUpController.chance on pickup; since spawns need a random value above it, pickups
 * get rarer.
 */
using UnityEngine;

public class BadLuck : BasePowerUp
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
        float newChance = PowerUpController.instance.chance + 0.2f;

        // Sums over 0.9 become 0.95: the default 0.8 gives 1.0, which is stored as 0.95.
        if (newChance > 0.9f)
        {
            newChance = 0.95f;
        }

        PowerUpController.instance.chance = newChance;
    }
}
