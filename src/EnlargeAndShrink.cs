/*
 * Steps each racket one size along small, standard and big when the racket catches this pickup,
 * changing the paddle's BoxCollider2D width and sprite together so the hit area matches the
 * picture.
 */
using UnityEngine;

public class EnlargeAndShrink : BasePowerUp
{
    /// <summary>
    /// Picks the direction per instance: true moves a racket one step up, false one step down.
    /// </summary>
    public bool enlargePaddle = false;

    public Sprite spriteRacketStandard;
    public Sprite spriteRacketSmall;
    public Sprite spriteRacketBig;
    /// <summary>
    /// Widths are matched with exact float equality against collider.size.x, so a racket at any
    /// other width keeps its size and sprite.
    /// </summary>
    float colliderRacketStandardX = 1.88f;
    float colliderRacketSmallX = 1.35f;
    float colliderRacketBigX = 2.51f;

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
        GameObject[] rackets = GameObject.FindGameObjectsWithTag("RacketGroup");

        foreach (GameObject racket in rackets)
        {
            if (racket.gameObject)
            {

                // Tagged objects are racket groups; the paddle whose collider and sprite change is
                // the racket field of their RacketController.
                GameObject paddle = racket.GetComponent<RacketController>().racket;
                BoxCollider2D collider = paddle.GetComponent<BoxCollider2D>();
                SpriteRenderer sprite = paddle.GetComponent<SpriteRenderer>();
                Sprite newSprite = sprite.sprite;
                float racketSize = collider.size.x;
                // Starting from the current size and sprite means a racket already at the end of
                // the ladder, big when enlarging or small when shrinking, is left as it is.
                float newSize = racketSize;

                // Enlarge or shrink standard racket
                if (racketSize == colliderRacketStandardX)
                {
                    if (enlargePaddle)
                    {
                        newSize = colliderRacketBigX;
                        newSprite = spriteRacketBig;
                    }
                    else
                    {
                        newSize = colliderRacketSmallX;
                        newSprite = spriteRacketSmall;
                    }
                }

                // Shrink
                if (racketSize == colliderRacketBigX && !enlargePaddle)
                {
                    newSize = colliderRacketStandardX;
                    newSprite = spriteRacketStandard;
                }

                // Enlarge small racket to standard racket
                if (racketSize == colliderRacketSmallX && enlargePaddle)
                {
                    newSize = colliderRacketStandardX;
                    newSprite = spriteRacketStandard;
                }

                collider.size = new Vector2(newSize, collider.size.y);
                sprite.sprite = newSprite;

            }
        }
    }

}
