/*
 * Catching this pickup destroys every ball through BallController.DestroyCurrentBall, one ball per
 * short wait, and only hides the pickup after the last one.
 */
using System.Collections;
using UnityEngine;

public class InstantDeath : BasePowerUp
{
    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Racket" && !triggered)
        {
            triggered = true;
            PowerUpController.instance.SetPowerUp(gameObject.name);
            // A coroutine stops when its GameObject is deactivated, so hiding waits until the end
            // of EnablePowerUp.
            StartCoroutine(EnablePowerUp());
        }
    }

    IEnumerator EnablePowerUp()
    {
        GameObject[] balls = GameObject.FindGameObjectsWithTag("Ball");

        foreach (GameObject ball in balls)
        {
            // wait for a few frames to wake other power ups
            yield return new WaitForSeconds(0.005f);

            if (ball.gameObject)
            {
                ball.GetComponent<BallController>().DestroyCurrentBall();
            }
        }

        HideAndDisableGameObject();
    }
}
