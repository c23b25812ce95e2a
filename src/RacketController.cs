using UnityEngine;

/// <summary>
/// Sits on each racket group: the racket, its magnet and gun, and the ball held on it.
/// </summary>
public class RacketController : MonoBehaviour
{
    // Singleton
    public static RacketController instance = null;
    // Child named "Racket" with the BoxCollider2D and the SpriteRenderer
    public GameObject racket;
    // Shown while the Magnetic and SpaceGun pick-ups last
    public GameObject magnet;
    public GameObject spaceGun;

    private void Awake()
    {
        instance = this;
    }

    public void ShowMagneticPowerUp()
    {
        magnet.SetActive(true);
    }

    public void HideMagneticPowerUp()
    {
        magnet.SetActive(false);
    }

    public void ShowSpaceGunPowerUp()
    {
        spaceGun.SetActive(true);
    }

    public void HideSpaceGunPowerUp()
    {
        spaceGun.SetActive(false);
    }

    /// <summary>
    /// The ball held on the racket, parented to it with its physics off, or null.
    /// </summary>
    public GameObject GetFrozenBall()
    {
        foreach (Transform child in transform)
        {
            if (child.GetComponent<BallController>() && !child.GetComponent<Rigidbody2D>().simulated)
            {
                return child.gameObject;
            }
        }

        return null;
    }

    public bool HasFrozenBall()
    {
        return GetFrozenBall() != null;
    }
}
