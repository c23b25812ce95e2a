/*
 * Singleton kept across scene loads that runs the pickup system: RandomPowerUp decides whether to
 * spawn a prefab and which one, pickups report a catch through SetPowerUp, and Update counts down
 * timed kinds, drives their sliders and calls DisablePowerUp on expiry. PowerUps, lifeTime,
 * timelefts and hasPowerUps are parallel arrays indexed per pickup kind.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerUpController : MonoBehaviour
{
    // default propability to spawn power ups
    private const float DEFAULT_CHANCE = 0.8f;
    // Singleton
    public static PowerUpController instance = null;
    // List of all possible power ups
    public GameObject[] PowerUps;
    // Time for pick up to appear and be available
    public float[] lifeTime;
    /// <summary>
    /// Seconds left per kind; -1 is the idle value set in Awake and DisableAllPowerUps, and it is
    /// also the point at which a running kind expires.
    /// </summary>
    private float[] timelefts;
    private bool[] hasPowerUps;
    // Minimum time between pick ups
    private float powerUpRate;
    // UI for displaying Time left
    public GameObject PowerUpSliders;
    public Slider FireballSlider;
    public Slider MagneticSlider;
    public Slider GunSlider;
    // Speed for pick up to move down the screen
    public float fallSpeed = 1f;
    /// <summary>
    /// Spawns need Random.value above this; the default 0.8 passes about one roll in five.
    /// </summary>
    [HideInInspector]
    public float chance;

    private void Update()
    {
        for (int i = 0; i < PowerUps.Length; i++)
        {
            // Pick Up lifetime
            if (timelefts[i] > -1f)
            {
                timelefts[i] -= Time.deltaTime;
                PowerUpSliders.SetActive(true);

                if (hasPowerUps[i])
                {
                    if (PowerUps[i].gameObject.name.Contains("FireBall"))
                    {
                        FireballSlider.gameObject.SetActive(true);
                        // The slider runs from 100 to 0: with lifeTime 10 a fresh pickup starts at
                        // 9 seconds left, giving 10 * (9 + 1) = 100, and it reaches 0 as the
                        // countdown hits -1.
                        FireballSlider.value = (100f / lifeTime[i]) * (timelefts[i] + 1f);
                    }

                    if (PowerUps[i].gameObject.name.Contains("Magnetic"))
                    {
                        MagneticSlider.gameObject.SetActive(true);
                        MagneticSlider.value = (100f / lifeTime[i]) * (timelefts[i] + 1f);
                    }

                    if (PowerUps[i].gameObject.name.Contains("SpaceGun"))
                    {
                        GunSlider.gameObject.SetActive(true);
                        GunSlider.value = (100f / lifeTime[i]) * (timelefts[i] + 1f);
                    }
                }
            }

            // Only kinds whose name contains FireBall, Magnetic or SpaceGun have end behaviour
            // here; other kinds just stop counting.
            if (hasPowerUps[i] && timelefts[i] <= -1f)
            {
                if (PowerUps[i].gameObject.name.Contains("FireBall"))
                {
                    PowerUps[i].GetComponent<FireBall>().DisablePowerUp();
                    FireballSlider.gameObject.SetActive(false);
                }
                if (PowerUps[i].gameObject.name.Contains("Magnetic"))
                {
                    PowerUps[i].GetComponent<Magnetic>().DisablePowerUp();
                    MagneticSlider.gameObject.SetActive(false);
                }
                if (PowerUps[i].gameObject.name.Contains("SpaceGun"))
                {
                    PowerUps[i].GetComponent<SpaceGun>().DisablePowerUp();
                    GunSlider.gameObject.SetActive(false);
                }
            }
        }
        // Decrease Pick up Rate
        if (powerUpRate > 0f)
        {
            powerUpRate -= Time.deltaTime;
        }
    }
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);

        // lifeTime is read with the same index, so it needs at least as many entries as PowerUps.
        timelefts = new float[PowerUps.Length];
        hasPowerUps = new bool[PowerUps.Length];

        for (int i = 0; i < PowerUps.Length; i++)
        {
            timelefts[i] = -1f;
            hasPowerUps[i] = false;
        }

        DisableAllPowerUps();

        powerUpRate = Random.Range(10f, 20f);
    }

    public void RandomPowerUp(Vector3 position, Quaternion rotation, int sample = 0)
    {
        // Each retry below calls again with sample + 1, so at most 31 attempts are made before
        // giving up.
        if (powerUpRate > 0f || sample > 30)
        {
            // to many re calls
            return;
        }
        // pick random power up
        GameObject powerup = PowerUps[Random.Range(0, PowerUps.Length)];

        GameObject[] powerups = GameObject.FindGameObjectsWithTag("PowerUp");
        foreach (GameObject existing in powerups)
        {
            // pick up already exists
            if (existing.name.Contains(powerup.name))
            {
                RandomPowerUp(position, rotation, sample + 1);
                return;
            }

        }
        // already has all lifes, so life ball is useless 
        if (powerup.name == "Life" && GameManager.instance.NumberOfLifes() > 4)
        {
            RandomPowerUp(position, rotation, sample + 1);
            return;
        }
        // if there are already more than one ball
        if (powerup.name.Contains("Split"))
        {
            GameObject[] activeBalls = GameObject.FindGameObjectsWithTag("Ball");

            if (activeBalls.Length > 1)
            {
                RandomPowerUp(position, rotation, sample + 1);
                return;
            }
        }
        // A failed roll returns without retrying and leaves the cooldown at zero, so the next call
        // may spawn.
        if (Random.value > chance)
        {
            Instantiate(powerup, position, Quaternion.identity);
            powerUpRate = Random.Range(7.5f, 15f);
        }
    }

    public void SetPowerUp(string powerUpName)
    {
        for (int i = 0; i < PowerUps.Length; i++)
        {
            // The caught pickup's name, such as a clone name, contains the prefab name; kinds with
            // no positive lifeTime are instant and get no timer.
            if (powerUpName.Contains(PowerUps[i].gameObject.name) && lifeTime[i] > 0f)
            {
                // Time stacks: from idle -1 with lifeTime 10 the timer reads 9, and catching it
                // again with 5 left gives 15.
                timelefts[i] += lifeTime[i];
                hasPowerUps[i] = true;
            }
        }
    }
    public void DisableAllPowerUps()
    {
        for (int i = 0; i < PowerUps.Length; i++)
        {
            timelefts[i] = -1f;
        }
        chance = DEFAULT_CHANCE;
        // GameManager may not exist yet when this runs from Awake, so the combo reset is skipped
        // then.
        if (GameManager.instance)
        {
            GameManager.instance.ResetCombo();
        }
    }
}
