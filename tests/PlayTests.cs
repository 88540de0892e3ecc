/*
 * Tests the basic play mechanics: running and jumping, the camera clamp, pickups, enemies and
 * hazards, fades and particle bursts. Each test builds a level with LevelRig.Load, and a callback
 * adds that test's extra objects before play starts. The test then drives input through ETCInput,
 * time through Engine.Run and Engine.Step, and contacts through Host.Collide and Host.Trigger, and
 * reads the results off components. Dies both checks a player and revives it, so one test can
 * cause several deaths in a row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DigitalRuby.WeatherMaker;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class PlayTests
{
    /// <summary>
    /// xUnit creates a new instance for every test, so Host.Fresh runs before each test and no
    /// scene state carries over between tests.
    /// </summary>
    public PlayTests() => Host.Fresh();

    [Fact]
    public void PlayerRunsFlipsJumpsOnlyOnGroundStaysInViewAndLandsHardInACloud()
    {
        Button jump = null;
        // The callback runs while the level is built, so the jump button, the cloud prefab and its
        // registered resource exist before the first step.
        LevelRig rig = Rig(r =>
        {
            jump = JumpButton(r);
            GameObject cloud = Host.Go("Cloud");
            Engine.MakePrefab(cloud);
            // The cloud is registered under the resource path that a hard landing is expected to
            // load, which is why its copies are later found by the name "Cloud(Clone)".
            Engine.RegisterResource("Prefabs/Cloud", cloud);
        });
        Rigidbody2D rb = rig.big.GetComponent<Rigidbody2D>();
        SpriteRenderer sp = rig.big.GetComponent<SpriteRenderer>();
        // Run speed scales with the axis: axis 1 gives 6 and axis -0.5 gives -3, and only the
        // negative direction flips the sprite.
        ETCInput.SetAxis("BigHor", 1);
        Engine.Run(0.04f);
        Assert.Equal(6, rb.velocity.x);
        Assert.False(sp.flipX);
        ETCInput.SetAxis("BigHor", -0.5f);
        Engine.Run(0.04f);
        Assert.Equal(-3, rb.velocity.x);
        Assert.True(sp.flipX);

        jump.onClick.Invoke(); // on the ground: 1000 over one fixed step on mass 2
        Assert.Equal(10, rb.velocity.y, 3);
        // Velocity is cleared and the player is lifted to y 3, so after one step it is in the air
        // and a second press must leave vertical velocity at 0.
        rb.velocity = Vector2.zero;
        rig.big.transform.position = new Vector3(-1, 3, 0);
        Engine.Step();
        jump.onClick.Invoke();
        Assert.Equal(0, rb.velocity.y);

        // x -50 lies left of the view, and the player is expected to be held exactly at the view's
        // left edge.
        Assert.Equal(ClampedAfterStepAt(rig, -50), rig.big.transform.position.x, 3);

        // A landing speed of 20 is not hard enough to spawn anything; 21 is, and the single cloud
        // appears exactly at the player's position.
        Host.Collide(rig.big.transform, rig.ground.transform, speed: 20);
        Assert.Empty(Named("Cloud(Clone)"));
        Host.Collide(rig.big.transform, rig.ground.transform, speed: 21);
        Assert.True(rig.big.transform.position == Assert.Single(Named("Cloud(Clone)")).transform.position);
    }

    [Fact]
    public void ControlLossDropsTheHeldInputAndTheJumpButKeepsTheClampAndCanJumpFalseBlocksJumps()
    {
        Button jump = null;
        LevelRig rig = Rig(r => jump = JumpButton(r));
        Rigidbody2D rb = rig.big.GetComponent<Rigidbody2D>();
        ETCInput.SetAxis("BigHor", 1);
        Engine.Run(0.04f);
        // With control off, the jump press is ignored, but the clamp to the view's edge still
        // applies.
        rig.gm.SetPlayerCon(false);
        jump.onClick.Invoke();
        Assert.Equal(ClampedAfterStepAt(rig, -50), rig.big.transform.position.x, 3);
        rig.gm.SetPlayerCon(true);
        Engine.Step(); // FixedUpdate runs before Update reads the stick again
        // The axis of 1 held from before the loss is not applied again, so velocity is zero after
        // the step.
        Assert.True(rb.velocity == Vector2.zero);

        // Setting CanJump to false blocks a press even while the player has control.
        rig.big.GetComponent<PlayerController>().CanJump = false;
        jump.onClick.Invoke();
        Assert.Equal(0, rb.velocity.y);
    }

    [Fact]
    public void KeysAndGoldTouchedByAPlayerHideAndCount()
    {
        PickObject key = null, gold = null;
        LevelRig rig = Rig(r =>
        {
            key = Pick<Key>();
            gold = Pick<Gold>();
        });
        // Contact with something that is not a player (the ground) leaves the key visible; only a
        // player's touch hides it.
        Host.Trigger("OnTriggerEnter2D", key, rig.ground.transform);
        Assert.True(key.GetComponent<SpriteRenderer>().enabled);
        Host.Trigger("OnTriggerEnter2D", key, rig.big.transform);
        Host.Trigger("OnTriggerEnter2D", gold, rig.small.transform);
        // Each pickup loses its sprite and trigger collider and adds one to its count in the game
        // manager, whichever player touched it.
        foreach (PickObject p in new[] { key, gold })
        {
            Assert.False(p.GetComponent<SpriteRenderer>().enabled);
            Assert.False(p.GetComponent<CircleCollider2D>().enabled);
        }
        Assert.Equal(1, rig.gm.KeyNum);
        Assert.Equal(1, rig.gm.GoldNum);
        Engine.Run(0.5f); // coins start their animation after a random delay
        Assert.True(gold.GetComponent<Animator>().enabled);
    }

    [Fact]
    public void EnemiesPatrolWithWaitsDieOnlyToBigStompingFromAboveAndDeadBodiesBrakeOnGround()
    {
        EnemyPro enemy = null;
        EnemybodyPro body = null;
        LevelRig rig = Rig(r =>
        {
            // The enemy starts at x 4, is tagged "Enemy", and patrols between points at x 5 and x
            // 3 with a 0.5 s wait at each.
            GameObject go = Host.Go("Enemy", null, "Enemy");
            go.transform.position = new Vector3(4, 0, 0);
            go.AddComponent<SpriteRenderer>();
            go.AddComponent<Animator>();
            go.AddComponent<BoxCollider2D>();
            go.AddComponent<Rigidbody2D>();
            AIPatrol patrol = go.AddComponent<AIPatrol>();
            patrol.patrolPos = new List<Transform> { At("P0", 5, 0).transform, At("P1", 3, 0).transform };
            patrol.delayTime = 0.5f;
            enemy = go.AddComponent<EnemyPro>();
            enemy.bounceForce = 1000;
            enemy.groundDectataion = Feet(go);
            enemy.whatIsGround = 1 << LevelRig.GroundLayer;
            // A separate dead body at x 8 is used to check the same ground braking.
            GameObject b = At("Body", 8, 0);
            b.AddComponent<Rigidbody2D>();
            body = b.AddComponent<EnemybodyPro>();
            body.groundDectataion = Feet(b);
            body.whatIsGround = 1 << LevelRig.GroundLayer;
        });
        Transform t = enemy.transform;
        SpriteRenderer sp = enemy.GetComponent<SpriteRenderer>();
        Rigidbody2D erb = enemy.GetComponent<Rigidbody2D>();
        Engine.Run(0.6f); // at the first point by about 0.46 s, then waits 0.5 s
        Assert.InRange(t.position.x, 4.9f, 5f);
        Assert.False(sp.flipX);
        // The second 0.6 s ends the wait, turns the enemy toward x 3 (which flips the sprite) and
        // moves it partway back.
        Engine.Run(0.6f);
        Assert.True(sp.flipX);
        Assert.InRange(t.position.x, 4f, 4.8f);
        Assert.Equal(0, erb.drag); // alive: no ground braking

        // top is half a unit above the enemy's centre, which counts as a hit from above.
        Vector2 top = t.position + new Vector3(0, 0.5f, 0);
        // The small player dies even when hitting from above, and the big player dies when hitting
        // from the side; the enemy survives both hits.
        Host.Collide(rig.small.transform, enemy, top);
        Assert.True(Dies(rig.small));
        Host.Collide(rig.big.transform, enemy, t.position);
        Assert.True(Dies(rig.big));
        Assert.Equal(LifeState.Alive, enemy.State);
        // Only the big player landing on top kills the enemy. Its patrol stops, the animator's Die
        // flag is set, and the big player bounces up at 10, the same figure the jump's 1000 on
        // mass 2 gives.
        Host.Collide(rig.big.transform, enemy, top);
        Assert.Equal(LifeState.Die, enemy.State);
        Assert.False(enemy.GetComponent<AIPatrol>().enabled);
        Assert.True(enemy.GetComponent<Animator>().GetBool("Die"));
        Assert.Equal(10, rig.big.GetComponent<Rigidbody2D>().velocity.y, 3);
        Assert.False(Dies(rig.big));
        Host.Collide(rig.small.transform, enemy, t.position); // a dead enemy harms no one
        Assert.False(Dies(rig.small));

        // Each dead body is lifted 3 units, where drag stays 0, and then put back on the ground,
        // where drag becomes 18.
        foreach (Component c in new Component[] { enemy, body })
        {
            Vector3 p = c.transform.position;
            c.transform.position = p + new Vector3(0, 3, 0);
            Engine.Step();
            Assert.Equal(0, c.GetComponent<Rigidbody2D>().drag);
            c.transform.position = p;
            Engine.Step();
            Assert.Equal(18, c.GetComponent<Rigidbody2D>().drag);
        }
    }

    [Fact]
    public void HammersSpikesAndLeavingAFullyWidenedViewKill()
    {
        Harmmer ham = null;
        HamPlant plant = null;
        Lurker lurker = null;
        GameObject rock = null;
        LevelRig rig = Rig(r =>
        {
            // Solid gives each hazard a BoxCollider2D. The plant's Dir child at local (3, 4) sets
            // the direction of the hammers it launches.
            ham = Solid<Harmmer>("Harmmer", 0, 5);
            plant = Solid<HamPlant>("HamPlant", 10, 0);
            plant.dir = At("Dir", 3, 4, plant.transform).transform;
            GameObject moving = Host.Go("MovingHam");
            moving.AddComponent<Rigidbody2D>();
            moving.AddComponent<BoxCollider2D>();
            moving.AddComponent<MovingHarmmer>();
            Engine.MakePrefab(moving);
            plant.movingHam = moving;
            lurker = Solid<Lurker>("Lurker", -5, 0);
            lurker.GetComponent<BoxCollider2D>().isTrigger = true;
            // The spike collider starts disabled, so the first check shows the lurker turning it
            // on by itself.
            lurker.GetComponent<BoxCollider2D>().enabled = false;
            rock = Solid<BoxCollider2D>("Rock", 20, 0).gameObject;
            rock.tag = "Enemy"; // an enemy-tagged body without AliveOrDie
            Host.Go("Eye", r.big.transform).AddComponent<PlayerInvisible>();
        });
        // Spikes: out for down + waitToUp (0.9 s), in for upDuration (0.2 s).
        BoxCollider2D spike = lurker.GetComponent<BoxCollider2D>();
        // Timeline: 0.5 s falls inside the 0.9 s out phase, 1.0 s falls in the in phase from 0.9
        // to 1.1 s, and 1.2 s is the start of the next out phase.
        Engine.Run(0.5f);
        Assert.True(spike.enabled);
        Engine.Run(0.5f);
        Assert.False(spike.enabled);
        Engine.Run(0.2f);
        Assert.True(spike.enabled);

        Transform eye = rig.big.transform.Find("Eye");
        eye.SendMessage("OnBecameInvisible"); // the camera can still widen
        Assert.False(Dies(rig.big));
        // Moving the player to y 20 lets the camera widen to its limit, orthographic size 8; after
        // that, going out of view kills.
        rig.big.transform.position = new Vector3(-1, 20, 0);
        Engine.Step();
        Assert.Equal(8, rig.cam.orthographicSize);
        eye.SendMessage("OnBecameInvisible");
        Assert.True(Dies(rig.big));

        // A hammer hitting an enemy-tagged rock that has no AliveOrDie must not fail. Hitting the
        // small player kills it, and so does the lurker's trigger.
        Host.Collide(ham, rock.transform);
        Host.Collide(ham, rig.small.transform);
        Assert.True(Dies(rig.small));
        Host.Trigger("OnTriggerEnter2D", lurker, rig.small.transform);
        Assert.True(Dies(rig.small));

        MovingHarmmer mh = Assert.Single(Object.FindObjectsOfType<MovingHarmmer>());
        Assert.Equal(plant.transform, mh.transform.parent);
        Assert.True(plant.dir.position == mh.transform.position);
        // Dir lies at (3, 4) from the plant, which normalised is (0.6, 0.8); at a speed of 2 this
        // gives the expected (1.2, 1.6).
        Assert.True(new Vector2(1.2f, 1.6f) == mh.GetComponent<Rigidbody2D>().velocity);
        // Hitting its own plant or the lurker leaves the hammer in place. Hitting a player kills
        // the player and destroys the hammer by the next step, and within 4 s the plant has
        // launched exactly one replacement.
        Host.Collide(mh, plant);
        Host.Collide(mh, lurker);
        Engine.Step();
        Assert.False(mh == null);
        Host.Collide(mh, rig.big.transform);
        Assert.True(Dies(rig.big));
        Engine.Step();
        Assert.True(mh == null);
        Engine.Run(4f);
        Assert.Single(Object.FindObjectsOfType<MovingHarmmer>());
    }

    [Fact]
    public void FadesRunTheirAlphaThenRemoveThemselvesOrTheirObject()
    {
        GameObject sprite = null, label = null;
        Rig(r =>
        {
            sprite = Host.Go("Sprite");
            sprite.AddComponent<SpriteRenderer>();
            sprite.SetActive(false);
            label = Host.Go("Label");
            label.AddComponent<Text>();
            label.SetActive(false);
        });
        Material m = sprite.GetComponent<SpriteRenderer>().material;
        Text text = label.GetComponent<Text>();
        // Both fade-ins activate their object and start it at alpha 0.
        Fade.FadeIn(sprite, 0.25f);
        TFade.TFadeIn(label, 0.25f);
        Assert.True(sprite.activeSelf && label.activeSelf);
        Assert.Equal(0, m.color.a);
        Assert.Equal(0, text.color.a);
        Engine.Run(0.1f); // 5 of 15 frames (0.25 s at 60 frames a second, whatever the frame rate)
        Assert.InRange(m.color.a, 0.3f, 0.4f);
        Assert.InRange(text.color.a, 0.3f, 0.4f);
        // After the full time, each fade component removes itself and alpha ends at exactly 1.
        Engine.Run(0.25f);
        Assert.False(sprite.GetComponent<Fade>());
        Assert.False(label.GetComponent<TFade>());
        Assert.Equal(1f, m.color.a);
        Assert.Equal(1f, text.color.a);

        // Fading out runs at the same rate: after 0.1 s alpha is about 1 - 5/15 ≈ 0.67, and by 0.3
        // s both objects are destroyed.
        Fade.FadeOut(sprite);
        TFade.TFadeOut(label);
        Engine.Run(0.1f);
        Assert.True(sprite && label);
        Assert.InRange(m.color.a, 0.6f, 0.7f);
        Engine.Run(0.2f);
        Assert.False(sprite || label);
    }

    [Fact]
    public void AParticleCollisionBurstsTheExplosionAtEachPoint()
    {
        ParticleSystem rain = null, boom = null;
        LevelRig rig = Rig(r =>
        {
            rain = Host.Go("Rain").AddComponent<ParticleSystem>();
            boom = Host.Go("Explosion").AddComponent<ParticleSystem>();
            ParticleSystem.EmissionModule emission = boom.emission;
            // Each burst emits 5 or 6 particles, so two collision points give 10 to 12 in total.
            emission.rate = new ParticleSystem.MinMaxCurve(5, 6);
            rain.gameObject.AddComponent<WeatherMakerParticleCollisionScript>().ExplosionParticleSystem = boom;
        });
        // Two collision events are queued before a single OnParticleCollision message; the
        // explosion is expected to end up at the last point.
        rain.AddCollisionEvent(rig.ground, new Vector3(3, -0.5f, 0));
        rain.AddCollisionEvent(rig.ground, new Vector3(-2, -0.5f, 0));
        rain.SendMessage("OnParticleCollision", rig.ground);
        Assert.True(new Vector3(-2, -0.5f, 0) == boom.transform.position);
        Assert.InRange(boom.particleCount, 10, 12);
    }

    /// <summary>
    /// Both players use NormalPlayer on the default level.
    /// </summary>
    static LevelRig Rig(Action<LevelRig> extra) => LevelRig.Load<NormalPlayer, NormalPlayer>(extra: extra);

    static Button JumpButton(LevelRig r)
    {
        Button jump = Host.Go("JumpBtn").AddComponent<Button>();
        jump.onClick.AddListener(r.big.GetComponent<PlayerController>().JumpControl);
        return jump;
    }

    // Puts the big player far left and steps: answers the left edge of the view it must be held at.
    static float ClampedAfterStepAt(LevelRig rig, float x)
    {
        // The edge is read before the step, so the expected value assumes the step does not move
        // the camera.
        float edge = rig.cam.transform.position.x - rig.cam.orthographicSize * rig.cam.aspect;
        rig.big.transform.position = new Vector3(x, 0, 0);
        Engine.Step();
        return edge;
    }

    // Whether the player died; it is then brought back, as a level restart does.
    static bool Dies(GameObject player)
    {
        // The state is reset to Alive so the next contact in the same test starts with a living
        // player.
        AliveOrDie life = player.GetComponent<AliveOrDie>();
        bool dead = life.State == LifeState.Die;
        life.State = LifeState.Alive;
        return dead;
    }

    /// <summary>
    /// FindObjectsOfType returns only active objects, so an inactive copy would not be counted.
    /// </summary>
    static IEnumerable<GameObject> Named(string name) => Object.FindObjectsOfType<GameObject>().Where(g => g.name == name);

    static GameObject At(string name, float x, float y, Transform parent = null)
    {
        GameObject go = Host.Go(name, parent);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static T Solid<T>(string name, float x, float y) where T : Component
    {
        GameObject go = At(name, x, y);
        go.AddComponent<BoxCollider2D>();
        // For Rock, T is BoxCollider2D, so the collider just added is returned instead of adding a
        // second one.
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    /// <summary>
    /// Enemies and bodies check for ground from a child half a unit below their centre.
    /// </summary>
    static Transform Feet(GameObject go) => At("Feet", 0, -0.5f, go.transform).transform;

    static T Pick<T>() where T : PickObject
    {
        GameObject go = Host.Go(typeof(T).Name);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<CircleCollider2D>().isTrigger = true;
        // The animator starts disabled so the test can see the coin turn it on after its delay.
        go.AddComponent<Animator>().enabled = false;
        return go.AddComponent<T>();
    }
}
