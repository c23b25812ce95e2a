/*
 * Lets balls pass through bricks for a limited time: EnablePowerUp turns every brick's
 * BoxCollider2D into a trigger, so balls no longer bounce off them, and switches each ball's
 * FireBall child on and IceBall child off. DisablePowerUp, called by PowerUpController when the
 * countdown set in SetPowerUp expires, restores solid colliders and the ice visual.
 */
using UnityEngine;

public class FireBall : BasePowerUp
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
    public void DisablePowerUp()
    {

        GameObject[] bricks = GameObject.FindGameObjectsWithTag("Brick");

        foreach (GameObject brick in bricks)
        {
            if (brick.gameObject)
            {
                brick.GetComponent<BoxCollider2D>().isTrigger = false;
            }
        }

        GameObject[] balls = GameObject.FindGameObjectsWithTag("Ball");

        foreach (GameObject ball in balls)
        {
            if (ball.gameObject)
            {
                // Children are found by name, so a ball without FireBall and IceBall children
                // makes the gameObject access throw a NullReferenceException.
                ball.transform.Find("FireBall").gameObject.SetActive(false);
                ball.transform.Find("IceBall").gameObject.SetActive(true);
            }
        }
    }

    public void EnablePowerUp()
    {
        GameObject[] bricks = GameObject.FindGameObjectsWithTag("Brick");

        foreach (GameObject brick in bricks)
        {
            if (brick.gameObject)
            {
                brick.GetComponent<BoxCollider2D>().isTrigger = true;
            }
        }

        GameObject[] balls = GameObject.FindGameObjectsWithTag("Ball");

        // With no ball tagged Ball in play, the visual goes to the ball returned by
        // RacketController.GetFrozenBall instead.
        if (balls.Length == 0)
        {
            RacketController.instance.GetFrozenBall().transform.Find("FireBall").gameObject.SetActive(true);
            RacketController.instance.GetFrozenBall().transform.Find("IceBall").gameObject.SetActive(false);
        }
        else
        {
            foreach (GameObject ball in balls)
            {
                //change visuals for each ball
                if (ball.gameObject)
                {
                    ball.transform.Find("FireBall").gameObject.SetActive(true);
                    ball.transform.Find("IceBall").gameObject.SetActive(false);
                }
            }
        }

        GameManager.instance.ShakeCamera();
    }
}
