/*
 * Replaces a lone ball with several smaller, faster balls when the racket catches this pickup,
 * with an explosion effect and a camera shake at the split point.
 */
using UnityEngine;

public class Split : BasePowerUp
{
    public int numberOfSplits;
    public GameObject explosionEffect;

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
        GameObject[] balls = GameObject.FindGameObjectsWithTag("Ball");

        // Nothing happens unless exactly one ball is in play; RandomPowerUp already avoids
        // spawning Split while more than one ball exists.
        if (balls.Length == 1)
        {
            foreach (GameObject ball in balls)
            {
                if (ball.gameObject)
                {
                    // Instantiate Explosion Animation
                    Vector3 explosionSpawnLocation = ball.transform.position;
                    explosionSpawnLocation.z = 10f;
                    GameObject objAnimation = Instantiate(explosionEffect, explosionSpawnLocation, ball.transform.rotation);
                    Destroy(objAnimation, 3.0f);

                    // Shake Camera
                    GameManager.instance.ShakeCamera();

                    for (int i = 0; i < numberOfSplits; i++)
                    {
                        // Angles span 0 to 240 degrees: 3 splits give 0, 80 and 160, so x is 1,
                        // about 0.17 and about -0.94 with y at 1, fanning the balls upward from
                        // right to left.
                        float angle = 240f / numberOfSplits * i;
                        Vector2 forceVector = new Vector2(Mathf.Cos(Mathf.Deg2Rad * angle), 1);
                        GameObject newBall = Instantiate(ball.gameObject, ball.gameObject.transform.position, ball.gameObject.transform.rotation);
                        newBall.transform.localScale = new Vector3(20f, 20f, 20f);
                        newBall.GetComponent<BallController>().AddSpeed(200);
                        newBall.GetComponent<BallController>().MoveBall(forceVector);
                        newBall.GetComponent<BallController>().SetUpMoveableBall();
                        newBall.GetComponent<Rigidbody2D>().simulated = true;
                        // Clearing the parent makes each copy a root object, independent of
                        // whatever held the original.
                        newBall.transform.parent = null;
                    }

                    // Copies are made before the original is removed; with numberOfSplits 0 the
                    // ball is destroyed and none replaces it.
                    Destroy(ball.gameObject);
                }
            }
        }

    }
}
