using UnityEngine;

/// <summary>
/// Base of every pick-up: it falls down the screen until the racket catches it.
/// </summary>
public class BasePowerUp : MonoBehaviour
{
    // Set when the racket first meets the pick-up, so its effect runs only once
    public bool triggered = false;

    private void Update()
    {
        Vector3 position = transform.position;
        position.y -= PowerUpController.instance.fallSpeed;
        transform.position = position;
    }

    /// <summary>
    /// Hides the pick-up and takes it out of the falling pick-ups, so another of its kind may drop.
    /// </summary>
    public void HideAndDisableGameObject()
    {
        gameObject.SetActive(false);
    }
}
