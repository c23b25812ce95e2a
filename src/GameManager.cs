using UnityEngine;

/// <summary>
/// Singleton that keeps the lives and the combo, and shakes the camera.
/// </summary>
public class GameManager : MonoBehaviour
{
    // Singleton
    public static GameManager instance = null;
    public int lifes = 3;
    // Bricks hit in a row
    public int combo = 0;
    // Camera that ShakeCamera moves
    public GameObject mainCamera;
    // How long and how far the camera shakes
    public float shakeDuration = 0.3f;
    public float shakeMagnitude = 0.1f;
    private float shakeTimeLeft = 0f;
    private Vector3 cameraPosition;

    private void Awake()
    {
        instance = this;
    }

    private void Update()
    {
        if (shakeTimeLeft > 0f)
        {
            shakeTimeLeft -= Time.deltaTime;
            Vector3 position = cameraPosition;

            // The last step puts the camera back where it was.
            if (shakeTimeLeft > 0f)
            {
                position.x += Random.Range(-shakeMagnitude, shakeMagnitude);
                position.y += Random.Range(-shakeMagnitude, shakeMagnitude);
            }

            mainCamera.transform.position = position;
        }
    }

    public void AddLife()
    {
        lifes++;
    }

    public int NumberOfLifes()
    {
        return lifes;
    }

    public void ResetCombo()
    {
        combo = 0;
    }

    /// <summary>
    /// Shakes the camera for shakeDuration seconds; a shake during a shake lasts longer.
    /// </summary>
    public void ShakeCamera()
    {
        if (shakeTimeLeft <= 0f)
        {
            cameraPosition = mainCamera.transform.position;
        }

        shakeTimeLeft = shakeDuration;
    }
}
