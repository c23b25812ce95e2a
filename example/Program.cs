using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: builds the game's scene in code, plays frames, and hands the racket's
/// collider to a pick-up when it falls onto the racket, as the engine's physics would.
/// Start: dotnet run --project example -- [--held] STEP...
/// </summary>
public static class Program
{
    public const float FrameTime = 1f / 60f;
    public static PowerUpController controller;
    public static GameObject camera;
    public static GameObject racket;
    public static GameObject ball;
    public static GameObject[] bricks;
    public static GameObject popupPrefab;
    public static GameObject popup;

    public static void Main(string[] args)
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        bool held = args.Length > 0 && args[0] == "--held";
        BuildScene(held);
        System.Console.WriteLine($"start: {State()}");
        foreach (string step in args.Skip(held ? 1 : 0))
        {
            Step(step);
        }
    }

    /// <summary>
    /// The scene as the game holds it: a racket, one ball in play (or held on the racket), three
    /// bricks, and a PowerUpController with one prefab for each pick-up.
    /// </summary>
    public static void BuildScene(bool held)
    {
        Engine.NewScene();
        PowerUpController.instance = null;
        GameManager.instance = null;
        RacketController.instance = null;
        camera = new GameObject("Main Camera");
        new GameObject("GameManager").AddComponent<GameManager>().mainCamera = camera;

        Sprite small = new Sprite { name = "RacketSmall" };
        Sprite standard = new Sprite { name = "RacketStandard" };
        Sprite big = new Sprite { name = "RacketBig" };
        GameObject racketGroup = new GameObject("RacketGroup") { tag = "RacketGroup" };
        RacketController racketController = racketGroup.AddComponent<RacketController>();
        racket = Child(racketGroup, "Racket", true);
        racket.transform.position = new Vector3(0f, -4f, 0f);
        racket.AddComponent<BoxCollider2D>().size = new Vector2(1.88f, 0.3f);
        racket.AddComponent<SpriteRenderer>().sprite = standard;
        racketController.racket = racket;
        racketController.magnet = Child(racketGroup, "Magnet", false);
        racketController.spaceGun = Child(racketGroup, "SpaceGun", false);

        ball = new GameObject("Ball");
        ball.transform.localScale = new Vector3(35f, 35f, 35f);
        ball.AddComponent<Rigidbody2D>();
        BallController ballController = ball.AddComponent<BallController>();
        ballController.speed = 300f;
        Child(ball, "FireBall", false);
        Child(ball, "IceBall", true);
        if (held)
        {
            ball.transform.parent = racketGroup.transform;
            ball.GetComponent<Rigidbody2D>().simulated = false;
        }
        else
        {
            ballController.SetUpMoveableBall();
            ballController.MoveBall(new Vector2(0f, 1f));
        }

        bricks = new GameObject[3];
        for (int i = 0; i < bricks.Length; i++)
        {
            bricks[i] = new GameObject("Brick") { tag = "Brick" };
            bricks[i].transform.position = new Vector3(i - 1f, 3f, 0f);
            bricks[i].AddComponent<BoxCollider2D>();
        }

        GameObject sliders = new GameObject("PowerUpSliders");
        sliders.SetActive(false);
        controller = new GameObject("PowerUpController").AddComponent<PowerUpController>();
        controller.PowerUpSliders = sliders;
        controller.FireballSlider = Child(sliders, "FireballSlider", false).AddComponent<Slider>();
        controller.MagneticSlider = Child(sliders, "MagneticSlider", false).AddComponent<Slider>();
        controller.GunSlider = Child(sliders, "GunSlider", false).AddComponent<Slider>();
        controller.fallSpeed = 0.1f;

        EnlargeAndShrink enlarge = PowerUp<EnlargeAndShrink>("Enlarge");
        EnlargeAndShrink shrink = PowerUp<EnlargeAndShrink>("Shrink");
        enlarge.enlargePaddle = true;
        foreach (EnlargeAndShrink resize in new[] { enlarge, shrink })
        {
            resize.spriteRacketSmall = small;
            resize.spriteRacketStandard = standard;
            resize.spriteRacketBig = big;
        }
        Split split = PowerUp<Split>("Split");
        split.numberOfSplits = 3;
        split.explosionEffect = Engine.Prefab(new GameObject("Explosion"));
        controller.PowerUps = new BasePowerUp[]
        {
            PowerUp<BadLuck>("BadLuck"), PowerUp<BigBall>("BigBall"), enlarge, shrink, PowerUp<FireBall>("FireBall"),
            PowerUp<InstantDeath>("InstantDeath"), PowerUp<Life>("Life"), PowerUp<Luck>("Luck"), PowerUp<Magnetic>("Magnetic"),
            PowerUp<SmallBall>("SmallBall"), PowerUp<SpaceGun>("SpaceGun"), PowerUp<SpeedDown>("SpeedDown"), PowerUp<SpeedUp>("SpeedUp"), split
        }.Select(powerUp => powerUp.gameObject).ToArray();
        string[] timed = { "FireBall", "Magnetic", "SpaceGun" };
        controller.lifeTime = controller.PowerUps.Select(powerUp => timed.Contains(powerUp.name) ? 10f : 0f).ToArray();

        popupPrefab = Engine.Prefab(new GameObject("PointUI"));
        PointUIController points = popupPrefab.AddComponent<PointUIController>();
        points.animator = popupPrefab.AddComponent<Animator>();
        points.animator.clip = new AnimationClip { length = 1f };
        points.damageText = popupPrefab.AddComponent<Text>();
        popup = null;

        Engine.Frame(FrameTime);
    }

    /// <summary>
    /// Runs one step and prints the game's state after it.
    /// </summary>
    public static void Step(string step)
    {
        if (step.StartsWith("wait:") && float.TryParse(step.Substring(5), NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            Play(seconds);
        }
        else if (step == "spawn")
        {
            controller.RandomPowerUp(bricks[0].transform.position, Quaternion.identity);
        }
        else if (step == "reset")
        {
            controller.DisableAllPowerUps();
            Engine.Frame(FrameTime);
        }
        else if (step.StartsWith("points:"))
        {
            popup = Object.Instantiate(popupPrefab, racket.transform.position, Quaternion.identity);
            popup.GetComponent<PointUIController>().text = step.Substring(7);
            Engine.Frame(FrameTime);
        }
        else if (controller.PowerUps.Any(powerUp => powerUp.name == step))
        {
            Drop(step);
        }
        else
        {
            System.Console.WriteLine($"{step}: no such step");
            return;
        }

        System.Console.WriteLine($"{step}: {State()}");
    }

    /// <summary>
    /// Drops the pick-up above the racket and plays frames while it falls; when it reaches the
    /// racket, hands it the racket's collider and plays one more frame.
    /// </summary>
    public static GameObject Drop(string name)
    {
        Vector3 above = racket.transform.position;
        above.y += 2f;
        GameObject pickUp = Object.Instantiate(controller.PowerUps.First(powerUp => powerUp.name == name), above, Quaternion.identity);
        while (pickUp.transform.position.y > racket.transform.position.y)
        {
            Engine.Frame(FrameTime);
        }

        Engine.Trigger(pickUp, racket.GetComponent<BoxCollider2D>());
        Engine.Frame(FrameTime);
        return pickUp;
    }

    public static void Play(float seconds)
    {
        for (int frame = 0; frame < System.Math.Round(seconds / FrameTime); frame++)
        {
            Engine.Frame(FrameTime);
        }
    }

    /// <summary>
    /// One line of the game's state, read from the scene's objects.
    /// </summary>
    public static string State()
    {
        IEnumerable<GameObject> balls = GameObject.FindGameObjectsWithTag("Ball");
        GameObject heldBall = RacketController.instance.GetFrozenBall();
        if (heldBall)
        {
            balls = balls.Append(heldBall);
        }

        string ballText = string.Join(", ", balls.Select(each => $"{each.transform.localScale.x} speed {each.GetComponent<BallController>().speed}"
            + $" v {each.GetComponent<Rigidbody2D>().velocity.magnitude:0} {(each.transform.Find("FireBall").gameObject.activeSelf ? "fire" : "ice")}{(each == heldBall ? " held" : "")}"));
        Vector2 size = racket.GetComponent<BoxCollider2D>().size;
        string popupText = popup ? $" | popup {popup.GetComponent<PointUIController>().damageText.text}" : "";
        return $"balls [{ballText}] | racket {size.x}x{size.y} {racket.GetComponent<SpriteRenderer>().sprite.name}"
            + $" magnet {Shown(RacketController.instance.magnet)} gun {Shown(RacketController.instance.spaceGun)}"
            + $" | brick triggers {bricks.Count(brick => brick.GetComponent<BoxCollider2D>().isTrigger)}/{bricks.Length}"
            + $" | lives {GameManager.instance.NumberOfLifes()} | threshold {controller.chance:0.00}"
            + $" | sliders {Shown(controller.PowerUpSliders)}: fire {Shown(controller.FireballSlider)}, magnet {Shown(controller.MagneticSlider)}, gun {Shown(controller.GunSlider)}"
            + $" | falling [{string.Join(", ", GameObject.FindGameObjectsWithTag("PowerUp").Select(pickUp => pickUp.name))}]{popupText}";
    }

    static string Shown(GameObject shown) => shown.activeSelf ? "shown" : "hidden";

    static string Shown(Slider slider) => slider.gameObject.activeSelf ? $"shown {slider.value:0}" : "hidden";

    static GameObject Child(GameObject parent, string name, bool shown)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.SetActive(shown);
        return child;
    }

    static T PowerUp<T>(string name) where T : BasePowerUp, new()
    {
        return Engine.Prefab(new GameObject(name) { tag = "PowerUp" }).AddComponent<T>();
    }
}
