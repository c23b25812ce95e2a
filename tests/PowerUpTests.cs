using System.Linq;
using UnityEngine;
using Xunit;

// The scripts keep their singletons in static fields, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each job of shared/JOBS.md on the example's scene, then the rules they rest on.
/// </summary>
public class PowerUpTests
{
    static PowerUpController controller => PowerUpController.instance;

    public PowerUpTests()
    {
        Program.BuildScene(false);
    }

    static GameObject[] Balls() => GameObject.FindGameObjectsWithTag("Ball");

    static GameObject[] Falling() => GameObject.FindGameObjectsWithTag("PowerUp");

    static GameObject Prefab(string name) => controller.PowerUps.First(powerUp => powerUp.name == name);

    static GameObject AddBall(float scale)
    {
        GameObject ball = Object.Instantiate(Program.ball, Program.ball.transform.position, Quaternion.identity);
        ball.transform.localScale = new Vector3(scale, scale, scale);
        return ball;
    }

    static bool Shows(GameObject ball, string look) => ball.transform.Find(look).gameObject.activeSelf;

    static float Speed(GameObject ball) => ball.GetComponent<BallController>().speed;

    static void Spawn() => controller.RandomPowerUp(Program.bricks[0].transform.position, Quaternion.identity);

    [Fact]
    public void LifePickUpFallsAndAddsOneLifeOnceHoweverOftenItIsMet()
    {
        GameObject life = Object.Instantiate(Prefab("Life"), new Vector3(0f, 1f, 0f), Quaternion.identity);
        Engine.Frame(Program.FrameTime);
        Assert.Equal(1f - controller.fallSpeed, life.transform.position.y, 4);

        BoxCollider2D racket = Program.racket.GetComponent<BoxCollider2D>();
        life.GetComponent<Life>().OnTriggerEnter2D(racket);
        life.GetComponent<Life>().OnTriggerEnter2D(racket);
        Assert.Equal(4, GameManager.instance.NumberOfLifes());
        Assert.False(life.activeSelf);
        Assert.Empty(Falling());
    }

    [Fact]
    public void BadLuckRaisesTheThresholdAndSetsItTo095Above09()
    {
        Program.Drop("BadLuck");
        Assert.Equal(0.95f, controller.chance);
        controller.chance = 0.5f;
        Program.Drop("BadLuck");
        Assert.Equal(0.7f, controller.chance, 4);
    }

    [Fact]
    public void LuckLowersTheThresholdDownTo05()
    {
        Program.Drop("Luck");
        Assert.Equal(0.6f, controller.chance, 4);
        Program.Drop("Luck");
        Assert.Equal(0.5f, controller.chance);
    }

    /// <summary>
    /// The scales of the scene's ball (35) and of two more balls of 20 and 50 after the pick-up.
    /// </summary>
    static float[] ScalesAfter(string pickUp)
    {
        GameObject[] balls = { Program.ball, AddBall(20f), AddBall(50f) };
        Program.Drop(pickUp);
        return balls.Select(ball => ball.transform.localScale.x).ToArray();
    }

    [Fact]
    public void BigBallGrowsEachBallOneStepAndStopsAt50()
    {
        Assert.Equal(new[] { 50f, 35f, 50f }, ScalesAfter("BigBall"));
    }

    [Fact]
    public void SmallBallShrinksEachBallOneStepAndStopsAt20()
    {
        Assert.Equal(new[] { 20f, 20f, 35f }, ScalesAfter("SmallBall"));
    }

    [Fact]
    public void EnlargeAndShrinkStepTheRacketNoFurtherThanEitherEnd()
    {
        BoxCollider2D collider = Program.racket.GetComponent<BoxCollider2D>();
        SpriteRenderer sprite = Program.racket.GetComponent<SpriteRenderer>();
        string[] steps = { "Enlarge", "Enlarge", "Shrink", "Shrink", "Shrink", "Enlarge" };
        float[] widths = { 2.51f, 2.51f, 1.88f, 1.35f, 1.35f, 1.88f };
        string[] sprites = { "RacketBig", "RacketBig", "RacketStandard", "RacketSmall", "RacketSmall", "RacketStandard" };
        for (int i = 0; i < steps.Length; i++)
        {
            Program.Drop(steps[i]);
            Assert.Equal((widths[i], 0.3f, sprites[i]), (collider.size.x, collider.size.y, sprite.sprite.name));
        }
    }

    [Fact]
    public void FireBallLetsBallsThroughBricksAndShakesTheCameraUntilItsTimeRunsOut()
    {
        Vector3 cameraPosition = Program.camera.transform.position;
        Program.Drop("FireBall");
        Assert.All(Program.bricks, brick => Assert.True(brick.GetComponent<BoxCollider2D>().isTrigger));
        Assert.True(Shows(Program.ball, "FireBall") && !Shows(Program.ball, "IceBall"));
        Assert.NotEqual(cameraPosition, Program.camera.transform.position);

        Program.Play(10f);
        Assert.All(Program.bricks, brick => Assert.False(brick.GetComponent<BoxCollider2D>().isTrigger));
        Assert.True(!Shows(Program.ball, "FireBall") && Shows(Program.ball, "IceBall"));
        Assert.Equal(cameraPosition, Program.camera.transform.position);
    }

    [Fact]
    public void FireBallLightsTheHeldBallWhenNoneIsInPlay()
    {
        Program.BuildScene(true);
        Program.Drop("FireBall");
        Assert.True(Shows(Program.ball, "FireBall") && !Shows(Program.ball, "IceBall"));
    }

    [Fact]
    public void InstantDeathDestroysOneBallPerWaitThenDisappears()
    {
        AddBall(35f);
        GameObject pickUp = Program.Drop("InstantDeath");
        Assert.Single(Balls());
        Assert.True(pickUp.activeSelf);
        Engine.Frame(Program.FrameTime);
        Assert.Empty(Balls());
        Assert.False(pickUp.activeSelf);
    }

    /// <summary>
    /// Catches the pick-up and checks that what it shows on the racket is hidden again after 10 s.
    /// </summary>
    static void ShownUntilItsTimeRunsOut(string pickUp, GameObject shown)
    {
        Program.Drop(pickUp);
        Assert.True(shown.activeSelf);
        Program.Play(10f);
        Assert.False(shown.activeSelf);
    }

    [Fact]
    public void MagneticShowsTheMagnetUntilItsTimeRunsOut()
    {
        ShownUntilItsTimeRunsOut("Magnetic", RacketController.instance.magnet);
    }

    [Fact]
    public void MagneticIsNotShownOnARacketHoldingABall()
    {
        Program.BuildScene(true);
        Program.Drop("Magnetic");
        Assert.False(RacketController.instance.magnet.activeSelf);
    }

    [Fact]
    public void SpaceGunShowsTheGunUntilItsTimeRunsOut()
    {
        ShownUntilItsTimeRunsOut("SpaceGun", RacketController.instance.spaceGun);
    }

    [Fact]
    public void SpeedDownSlowsOnlyBallsFasterThan300AtOnce()
    {
        GameObject fast = AddBall(35f);
        fast.GetComponent<BallController>().AddSpeed(100);
        Program.Drop("SpeedDown");
        Assert.Equal((300f, 300f), (Speed(fast), Speed(Program.ball)));
        Assert.Equal(300f, fast.GetComponent<Rigidbody2D>().velocity.magnitude, 3);
    }

    [Fact]
    public void SpeedUpAddsOneHundredAtOnce()
    {
        Program.Drop("SpeedUp");
        Assert.Equal(400f, Speed(Program.ball));
        Assert.Equal(400f, Program.ball.GetComponent<Rigidbody2D>().velocity.magnitude, 3);
    }

    [Fact]
    public void SplitReplacesTheOnlyBallWithSmallFastBallsLaunchedUpward()
    {
        Vector3 cameraPosition = Program.camera.transform.position;
        Program.Drop("Split");
        GameObject[] balls = Balls();
        Assert.False(Program.ball);
        Assert.NotEqual(cameraPosition, Program.camera.transform.position);
        Assert.Equal(3, balls.Length);
        for (int i = 0; i < balls.Length; i++)
        {
            Vector2 velocity = balls[i].GetComponent<Rigidbody2D>().velocity;
            Assert.Equal((20f, 500f, 500f), (balls[i].transform.localScale.x, Speed(balls[i]), (float)System.Math.Round(velocity.magnitude, 3)));
            Assert.Equal(Mathf.Cos(Mathf.Deg2Rad * 80f * i), velocity.x / velocity.y, 4);
        }
    }

    [Fact]
    public void SplitDoesNothingWithMoreThanOneBall()
    {
        AddBall(35f);
        Program.Drop("Split");
        Assert.True(Program.ball);
        Assert.Equal(2, Balls().Length);
    }

    [Fact]
    public void RandomPowerUpDropsOnlyAfterItsCooldownAndStartsANewOne()
    {
        controller.chance = -1f;
        Spawn();
        Assert.Empty(Falling());

        Program.Play(20f);
        Spawn();
        Assert.Equal(Program.bricks[0].transform.position, Assert.Single(Falling()).transform.position);
        Spawn();
        Assert.Single(Falling());
    }

    [Fact]
    public void RandomPowerUpRefusesWhatCannotBeUsedAndAFailedRoll()
    {
        GameObject life = Prefab("Life");
        GameObject split = Prefab("Split");
        GameObject bigBall = Prefab("BigBall");
        Program.Play(20f);
        controller.chance = -1f;
        controller.PowerUps = new[] { life };
        GameManager.instance.AddLife();
        GameManager.instance.AddLife();
        Spawn();
        Assert.Empty(Falling());

        controller.PowerUps = new[] { split };
        AddBall(35f);
        Spawn();
        Assert.Empty(Falling());

        controller.PowerUps = new[] { bigBall };
        GameObject falling = Object.Instantiate(bigBall, Program.bricks[1].transform.position, Quaternion.identity);
        Spawn();
        Assert.Single(Falling());

        falling.SetActive(false);
        controller.chance = 1f;
        Spawn();
        Assert.Empty(Falling());
        controller.chance = -1f;
        Spawn();
        Assert.Single(Falling());
    }

    [Fact]
    public void TimedPickUpRunsForItsLifeTimeWithItsSliderAndRepeatsStack()
    {
        Program.Drop("BigBall");
        Assert.False(controller.PowerUpSliders.activeSelf);

        Program.Drop("FireBall");
        Program.Play(5f);
        Assert.True(controller.PowerUpSliders.activeSelf && controller.FireballSlider.gameObject.activeSelf);
        Assert.Equal(50f, controller.FireballSlider.value, 0);

        Program.Drop("FireBall");
        Program.Play(10f);
        Assert.True(Program.bricks[0].GetComponent<BoxCollider2D>().isTrigger);
        Program.Play(5f);
        Assert.False(Program.bricks[0].GetComponent<BoxCollider2D>().isTrigger);
        Assert.False(controller.FireballSlider.gameObject.activeSelf);
    }

    [Fact]
    public void DisableAllPowerUpsEndsEveryTimerAndResetsThresholdAndCombo()
    {
        Program.Drop("Magnetic");
        Program.Drop("Luck");
        GameManager.instance.combo = 5;
        Program.Step("reset");
        Assert.False(RacketController.instance.magnet.activeSelf);
        Assert.Equal((0.8f, 0), (controller.chance, GameManager.instance.combo));
    }

    [Fact]
    public void ASecondPowerUpControllerDestroysItself()
    {
        PowerUpController first = controller;
        Assert.False(Object.Instantiate(first.gameObject, first.transform.position, Quaternion.identity));
        Assert.Same(first, PowerUpController.instance);
    }

    [Fact]
    public void PointsPopupShowsItsTextUntilItsClipHasPlayed()
    {
        Program.Step("points:150");
        Assert.Equal("150", Program.popup.GetComponent<PointUIController>().damageText.text);
        Program.Play(0.9f);
        Assert.True(Program.popup);
        Program.Play(0.2f);
        Assert.False(Program.popup);
    }
}
