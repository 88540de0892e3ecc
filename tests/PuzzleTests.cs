/*
 * Tests the three puzzle chapters: elements passed through terrain, doors and contact; magnetic
 * poles, the BigMagic push and pull, the tether and the bump pad; and the big player transforming
 * into switches, triggers, ground or a moving platform. It also covers portals and platforms that
 * carry what stands on them. MagRig and TRig build each chapter's extra parts onto a LevelRig
 * before the test's own callback runs. The In, Out, Stay and Hit helpers send trigger or collision
 * messages from b to a, and accept a GameObject wherever a component is expected. Press creates a
 * fresh button press over two steps.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class PuzzleTests
{
    public PuzzleTests() => Host.Fresh();

    [Fact]
    public void ElementsComeFromTerrainPassDoorsAndChangeOnContact()
    {
        ElementTerrain lava = null;
        ElementDoor door = null;
        EEnemyPro enemy = null;
        EEnemybodyPro body = null;
        // Level 1-1 with EPlayerPro on both players; each element carrier gets fire and water
        // particle children whose play state shows its element.
        var rig = LevelRig.Load<EPlayerPro, EPlayerPro>(Level.Lv1_1, r =>
        {
            Particles(r.big.GetComponent<EPlayerPro>());
            Particles(r.small.GetComponent<EPlayerPro>());
            lava = Add<ElementTerrain>("Lava");
            lava.elementPro = Element.fire;
            door = Add<ElementDoor>("Door");
            door.elementPro = Element.fire;
            door.boxCollider = door.GetComponent<BoxCollider2D>();
            door.spRender = door.gameObject.AddComponent<SpriteRenderer>();
            enemy = Enemy(Element.normal);
            enemy.bounceForce = 1000;
            body = Body(Element.water);
        });
        var big = rig.big.GetComponent<EPlayerPro>();
        var small = rig.small.GetComponent<EPlayerPro>();

        // Staying on lava gives the big player fire.
        Stay(lava, big);
        Assert.Equal(Element.fire, big.ElementPro);
        // A stomp from above kills, and the normal enemy takes the fire.
        Host.Collide(enemy, big, enemy.transform.position + Vector3.up);
        Assert.Equal(LifeState.Die, enemy.State);
        Assert.Equal(Element.fire, enemy.ElementPro);
        Assert.Equal(Element.fire, big.ElementPro);
        // The stomp bounces the big player up at 10, the same figure bounceForce 1000 gives in the
        // plain play tests.
        Assert.Equal(10, V(big).y, 3);

        // The fire door stays solid for a normal player and opens for a fire one, with its
        // collider and sprite off. The test expects it to close again as soon as the small player
        // leaves, even though the big player is still inside.
        In(door, small);
        Assert.True(Col(door));
        In(door, big);
        Assert.False(door.boxCollider.enabled || door.spRender.enabled);
        Out(door, small);
        Assert.True(door.boxCollider.enabled && door.spRender.enabled);

        Hit(small, enemy); // a dead enemy passes its element on
        Assert.Equal(Element.fire, small.ElementPro);
        Hit(body, small); // fire and water cancel
        Assert.Equal(Element.normal, body.ElementPro);
        Assert.Equal(Element.normal, small.ElementPro);
        // Cancelling also stops the fire particles on the player and the water particles on the
        // body.
        Assert.False(small.firePar.isPlaying || body.waterPar.isPlaying);
        // A normal body takes fire from the big player, and the big player's fire then spreads to
        // the normal small player.
        Hit(body, big);
        Assert.Equal(Element.fire, body.ElementPro);
        Hit(big, small);
        Assert.Equal(Element.fire, small.ElementPro);
    }

    [Fact]
    public void MagnetFieldsSetPolesAndBigMagicPushesLikeAndPullsUnlike()
    {
        MBallPro ball = null, like = null, plain = null;
        var rig = MagRig(r =>
        {
            // Ball at x 2 has no pole, Like at x 4 starts as S, and Plain at x 3 has no pole and
            // stays that way.
            ball = Ball("Ball", 2, Mag.normal);
            like = Ball("Like", 4, Mag.S);
            plain = Ball("Plain", 3, Mag.normal);
        });
        var magic = rig.big.GetComponentInChildren<BigMagic>();
        // Entering a field sets the pole: the big player becomes S, and the small player and Ball
        // become N.
        Field(Mag.S, rig.big);
        Field(Mag.N, rig.small);
        Field(Mag.N, ball);
        Assert.Equal(Mag.N, rig.small.GetComponent<MPlayerPro>().MagPro);
        Assert.Equal(Mag.N, ball.MagPro);
        // The small player and all three balls are placed inside BigMagic's circle trigger.
        foreach (Component c in new Component[] { rig.small.transform, ball, like, plain })
            In(magic, c);

        ETCInput.SetButton("BigMagic", true);
        Engine.Step();
        Assert.True(magic.GetComponent<SpriteRenderer>().enabled);
        // 600 toward the field at x -1 on mass 2 over one step; balls take five times that.
        Assert.Equal(-6, V(rig.small).x, 3);
        // Bodies unlike the big player's S (the small player and Ball, both N) are pulled toward
        // negative x, the S ball Like is pushed toward positive x, and the poleless Plain is left
        // alone.
        Assert.Equal(-30, V(ball).x, 3);
        Assert.Equal(30, V(like).x, 3);
        Assert.Equal(Vector2.zero, V(plain));
        // Releasing the button hides the sprite; Like keeps moving, slowed to 12.
        ETCInput.SetButton("BigMagic", false);
        Engine.Step();
        Assert.False(magic.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal(12, V(like).x, 3);
    }

    [Fact]
    public void OppositePolesTouchingTetherTheSmallPlayerUntilTheButtonOrMaxR()
    {
        var rig = MagRig();
        var magic = rig.big.GetComponentInChildren<BigMagic>();
        var tether = rig.small.GetComponent<SmallMagic>();
        var rb = rig.small.GetComponent<Rigidbody2D>();
        var bigCon = rig.big.GetComponent<PlayerController>();

        // Opposite poles touching form the tether: both players return to no pole, the big player
        // cannot jump, and the bump pad is off.
        Tether(rig);
        Assert.True(magic.IsInMagic);
        Assert.Equal(Mag.normal, rig.big.GetComponent<MPlayerPro>().MagPro);
        Assert.Equal(Mag.normal, rig.small.GetComponent<MPlayerPro>().MagPro);
        Assert.False(bigCon.CanJump || magic.colTrigger.enabled);
        rig.big.GetComponent<Rigidbody2D>().velocity = Vector2.up;
        Stay(magic.colTrigger, rig.small); // the bump pad gives no kick while tethered
        Assert.Equal(0, V(rig.small).y);
        Assert.Equal(0, AchieveManager.Instance.GetCrashTimes());
        // While tethered, the small player flies with the stick at 2 per axis unit, so (1, -0.5)
        // gives (2, -1), with gravity off and the line shown.
        ETCInput.SetAxis("SmallHor", 1);
        ETCInput.SetAxis("SmallVer", -0.5f);
        Engine.Step();
        Assert.Equal(new Vector2(2, -1), rb.velocity);
        Assert.Equal(0, rb.gravityScale);
        Assert.True(tether.magicLine.gameObject.activeSelf);
        Assert.Equal(2 / 7f, tether.magicLine.localScale.y, 3);

        // A press ends the tether: gravity scale returns to 6.1, the line hides, and jumping and
        // the pad come back.
        Press();
        Assert.False(magic.IsInMagic);
        Assert.Equal(6.1f, rb.gravityScale);
        Assert.False(tether.magicLine.gameObject.activeSelf);
        Assert.True(bigCon.CanJump && magic.colTrigger.enabled);

        // After tethering again, moving the small player to (1, 8) puts it out of reach, and the
        // next step ends the tether.
        Tether(rig);
        rig.small.transform.position = new Vector3(1, 8, 0);
        Engine.Step();
        Assert.False(magic.IsInMagic);
    }

    [Fact]
    public void BumpPadKicksTheRisingSmallPlayerOncePerContactAndCountsCrashes()
    {
        var rig = MagRig();
        var pad = rig.big.GetComponentInChildren<CollisionTrigger>();
        // The pad kicks only while the big player is rising.
        Stay(pad, rig.small); // the big player is not rising
        Assert.Equal(0, V(rig.small).y);
        rig.big.GetComponent<Rigidbody2D>().velocity = Vector2.up;
        // Each contact of two Stay calls adds 8 only once. No step runs between contacts, so
        // velocity reads 8, 16, up to 80. FirstCrash becomes true after the first kick and Crash10
        // at the tenth, and Out ends each contact.
        for (int i = 1; i <= 10; i++)
        {
            Assert.Equal(i > 1, AchieveManager.Instance.GetAchievementState(AchieveType.FirstCrash));
            Stay(pad, rig.small);
            Stay(pad, rig.small);
            Assert.Equal(8 * i, V(rig.small).y, 3);
            Assert.Equal(i == 10, AchieveManager.Instance.GetAchievementState(AchieveType.Crash10));
            Out(pad, rig.small);
        }
    }

    [Fact]
    public void SamePolesStayNormalTakesAndOppositesCancelTetheringOnlyAPlayer()
    {
        MBallPro a = null, b = null, c = null;
        var rig = MagRig(r =>
        {
            a = Ball("A", 2, Mag.N);
            b = Ball("B", 3, Mag.N);
            c = Ball("C", 4, Mag.normal);
        });
        // Two N balls stay N; N passes onto the poleless C; the big player's S and A's N cancel
        // each other to no pole, with no tether because A is not a player.
        Hit(a, b);
        Assert.Equal(Mag.N, b.MagPro);
        Hit(a, c);
        Assert.Equal(Mag.N, c.MagPro);
        Field(Mag.S, rig.big);
        Hit(rig.big, a);
        Assert.Equal(Mag.normal, a.MagPro);
        Assert.Equal(Mag.normal, rig.big.GetComponent<MPlayerPro>().MagPro);
        Assert.False(rig.big.GetComponentInChildren<BigMagic>().IsInMagic);
    }

    [Fact]
    public void BigPlayerBecomesTheNearestSwitchOrTriggerJoiningItsGroup()
    {
        Switch box = null;
        Trigger plate = null;
        PortalSwitch tie = null;
        var rig = TRig(r =>
        {
            // Transformers stand at x 0, 2 and -2, each with a switch child named Plate that
            // controls its own door.
            box = Box<Switch>(TransType.sw, 0);
            plate = Box<Trigger>(TransType.trigger, 2);
            tie = Box<PortalSwitch>(TransType.portalSw, -2);
        });
        var t = rig.big.GetComponent<TPlayerPro>();
        var reach = rig.big.GetComponentInChildren<TransitionTrigger>();
        var rb = rig.big.GetComponent<Rigidbody2D>();
        // Having anything in reach shows the reach sprite.
        In(reach, plate.transform.parent);
        In(reach, box.transform.parent);
        In(reach, tie.transform.parent); // as near as the box, which was found first
        Assert.True(reach.GetComponent<SpriteRenderer>().enabled);

        // The press turns the big player into the nearest transformer's kind, here the Switch
        // copy; it hides the texture, pad and other forms and raises mass to 20.
        Press();
        Assert.True(t.swGo.activeSelf);
        Assert.False(t.texture.activeSelf || t.colTrigger.activeSelf || t.triggerGo.activeSelf);
        Assert.Equal(20, rb.mass);
        // A transformed player cannot die.
        Hit(Add<Harmmer>("Hammer"), rig.big);
        Assert.Equal(LifeState.Alive, t.State);
        // The small player landing on the copy opens the group's door and sets the box.
        Animator door = box.myControlDoor[0];
        // The small player landing on the copy acts for the box's group: it opens the door and
        // sets the box On; OnDoorOpen is sent as the door's animation would send it.
        In(t.swGo.GetComponent<Switch>(), rig.small);
        Assert.True(door.GetBool("Open"));
        Assert.Equal(Status.On, box.State);
        door.SendMessage("OnDoorOpen");

        // Turning back hides the copy, restores mass 2 and takes the copy out of the box's group.
        // The small player on the real box then turns it off: the door closes, and its collider is
        // off and comes back on within 0.6 s.
        Press();
        Assert.False(t.swGo.activeSelf);
        Assert.True(t.texture.activeSelf && t.colTrigger.activeSelf);
        Assert.Equal(2, rb.mass, 3);
        Assert.Empty(box.otherOnOff);
        In(box, rig.small);
        Assert.False(door.GetBool("Open"));
        Assert.False(Col(door));
        Engine.Run(0.6f);
        Assert.True(Col(door));

        // With the box and tie out of reach, only the plate is left, so the next press makes a
        // Trigger copy.
        Out(reach, box.transform.parent);
        Out(reach, tie.transform.parent);
        Press();
        Assert.True(t.triggerGo.activeSelf);
        In(t.triggerGo.GetComponent<Trigger>(), rig.small);
        Assert.True(plate.myControlDoor[0].GetBool("Open"));
        Engine.Run(t.transTime + 0.1f); // back by itself; the plate goes off
        Assert.False(t.triggerGo.activeSelf);
        Assert.Equal(Status.Off, plate.State);
        Assert.False(plate.myControlDoor[0].GetBool("Open"));
    }

    [Fact]
    public void PortalSwitchesOpenPortalsThatSendAPlayerToTheOther()
    {
        PortalSwitch box = null;
        Portal a = null, b = null;
        var rig = TRig(r =>
        {
            // Portal A at (4, 0) and B at (6, 2) each point at the other, and one portal switch
            // controls both.
            a = Add<Portal>("PortalA", 4);
            b = Add<Portal>("PortalB", 6, 2);
            a.otherPortal = new[] { b.gameObject };
            b.otherPortal = new[] { a.gameObject };
            box = Box<PortalSwitch>(TransType.portalSw, 0);
            box.portal.AddRange(new[] { a.gameObject, b.gameObject });
        });
        var t = rig.big.GetComponent<TPlayerPro>();
        Transform small = rig.small.transform;
        // The switch opens both portals by enabling their colliders. Entering A moves the small
        // player to B, an immediate re-entry into B is ignored, after 0.32 s B sends it back, and
        // pressing the switch again closes them.
        In(box, small);
        Assert.True(Col(a) && Col(b));
        In(a, small);
        Assert.Equal(b.transform.position, small.position);
        In(b, small); // arriving does not send it straight back
        Assert.Equal(b.transform.position, small.position);
        Engine.Run(0.32f);
        In(b, small);
        Assert.Equal(a.transform.position, small.position);
        In(box, small);
        Assert.False(Col(a));

        // Transforming into the portal switch opens both portals; turning back clears the copy's
        // portal list.
        In(rig.big.GetComponentInChildren<TransitionTrigger>(), box.transform.parent);
        Press();
        Assert.True(t.portalSwGo.activeSelf && Col(a) && Col(b));
        Press();
        Assert.False(t.portalSwGo.activeSelf);
        Assert.Empty(t.portalSwGo.GetComponent<PortalSwitch>().portal);
    }

    [Fact]
    public void WithNothingInReachTheBigPlayerBecomesGroundOrAnArmedMovingPlatform()
    {
        AutoMoveTrigger arm = null;
        ReadyMoveTrigger disarm = null;
        var rig = TRig(r =>
        {
            // Arm's route goes to x 1 and then x 3, with a 0.5 s wait at each point.
            arm = Add<AutoMoveTrigger>("Arm");
            disarm = Add<ReadyMoveTrigger>("Disarm");
            arm.aiPatrol = Patrol(Host.Go("Route"), 1);
            arm.aiPatrol.patrolPos.Add(Host.Go("P2").transform);
            arm.aiPatrol.patrolPos[1].position = new Vector3(3, 0, 0);
            arm.aiPatrol.delayTime = 0.5f;
        });
        var t = rig.big.GetComponent<TPlayerPro>();
        Transform big = rig.big.transform, pf = t.movingPfGo.transform;
        // With Arm entered and Disarm left, the first press still yields ground.
        In(arm, big);
        Out(disarm, big);
        Press();
        Assert.True(t.groundGo.activeSelf);
        Press();
        Assert.False(t.groundGo.activeSelf);

        // Entering Arm again makes the next press a moving platform: the rigidbody is removed and
        // the controller is disabled.
        In(arm, big);
        Press();
        Assert.True(t.movingPfGo.activeSelf);
        Assert.Null(rig.big.GetComponent<Rigidbody2D>());
        Assert.False(rig.big.GetComponent<PlayerController>().enabled);
        Engine.Run(1f); // 2 a second toward x 1, the player on it; it waits there
        Assert.InRange(pf.position.x, 0.9f, 1.1f);
        Assert.InRange(big.position.x, 0.9f, 1.1f);
        // Turning back leaves the platform as a child of the player at the same spot, adds a
        // rigidbody of mass 2 again and gives it upward velocity.
        Press();
        Assert.False(t.movingPfGo.activeSelf);
        Assert.Equal(big, pf.parent);
        Assert.Equal(pf.position, big.position);
        var rb = rig.big.GetComponent<Rigidbody2D>();
        Assert.Equal(2, rb.mass);
        Assert.True(rb.velocity.y > 0);
        In(arm, big);
        Press();
        Engine.Run(1f); // turned back during a wait, the next ride moves on toward x 3
        Assert.True(pf.position.x > 1.5f);
        Press();
        Hit(Add<Harmmer>("Hammer"), big); // turned back, it can die
        Assert.Equal(LifeState.Die, t.State);
    }

    [Fact]
    public void PlatformsCarryPlayersTheTetheredPairPatrolPointsAndBodies()
    {
        FollowMove pf = null;
        EEnemyPro enemy = null;
        EEnemybodyPro body = null;
        var rig = MagRig(r =>
        {
            // The platform sits half a unit below the origin with a trigger collider.
            pf = Add<FollowMove>("Platform", 0, -0.5f);
            enemy = Enemy(Element.normal);
            body = Body();
        });
        Transform big = rig.big.transform, small = rig.small.transform, p = pf.transform;
        // The small player becomes a child of the platform and rises with it; leaving removes the
        // parent.
        In(pf, small);
        Assert.Equal(p, small.parent);
        p.position += Vector3.up;
        Assert.Equal(1, small.position.y, 3);
        Out(pf, small);
        Assert.Null(small.parent);

        Tether(rig);
        // When tethered, the big player entering brings both players onto the platform.
        In(pf, big);
        Assert.Equal(p, big.parent);
        Assert.Equal(p, small.parent);
        Out(pf, small); // the pair goes with the big player
        Assert.Equal(p, small.parent);
        Out(pf, big);
        Assert.Null(big.parent);
        Assert.Null(small.parent);

        // For a patrolling enemy, its patrol points are made children of the platform but the
        // enemy itself is not, so its route rides along; a body is made a child itself.
        List<Transform> points = enemy.GetComponent<AIPatrol>().patrolPos;
        In(pf, enemy);
        Assert.All(points, t => Assert.Equal(p, t.parent));
        Assert.Null(enemy.transform.parent);
        Out(pf, enemy);
        Assert.All(points, t => Assert.Null(t.parent));
        In(pf, body);
        Assert.Equal(p, body.transform.parent);
    }

    // A component, or a GameObject's transform.
    static Component C(object o) => o as Component ?? ((GameObject)o).transform;

    /// <summary>
    /// The first argument receives the message and the second is passed as the other collider, the
    /// same order the play tests use for pickups.
    /// </summary>
    static void In(object a, object b) => Host.Trigger("OnTriggerEnter2D", C(a), C(b));

    static void Out(object a, object b) => Host.Trigger("OnTriggerExit2D", C(a), C(b));

    static void Stay(object a, object b) => Host.Trigger("OnTriggerStay2D", C(a), C(b));

    static void Hit(object a, object b) => Host.Collide(C(a), C(b));

    /// <summary>
    /// A door or portal counts as solid or open when its BoxCollider2D is enabled.
    /// </summary>
    static bool Col(object o) => C(o).GetComponent<BoxCollider2D>().enabled;

    static Vector2 V(object o) => C(o).GetComponent<Rigidbody2D>().velocity;

    /// <summary>
    /// Releasing and stepping before pressing gives a fresh press in the second step, even if the
    /// button was already down.
    /// </summary>
    static void Press()
    {
        ETCInput.SetButton("BigMagic", false);
        Engine.Step();
        ETCInput.SetButton("BigMagic", true);
        Engine.Step();
    }

    static T Add<T>(string name, float x = 0, float y = 0, Transform parent = null, string tag = "Untagged") where T : Component
    {
        GameObject go = Host.Go(name, parent, tag);
        go.transform.localPosition = new Vector3(x, y, 0);
        // The trigger collider is added first because AddComponent runs T's Awake immediately, so
        // T can find its collider there.
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        return go.AddComponent<T>();
    }

    /// <summary>
    /// The fire and water particle children are how the tests observe element changes; initialPro
    /// sets the starting element.
    /// </summary>
    static void Particles(ElementProperty e, Element pro = Element.normal)
    {
        e.initialPro = pro;
        e.firePar = Host.Go("Fire", e.transform).AddComponent<ParticleSystem>();
        e.waterPar = Host.Go("Water", e.transform).AddComponent<ParticleSystem>();
    }

    /// <summary>
    /// A one-point route at x, on y 0.
    /// </summary>
    static AIPatrol Patrol(GameObject go, float x)
    {
        AIPatrol ai = go.AddComponent<AIPatrol>();
        ai.patrolPos = new List<Transform> { Host.Go("P").transform };
        ai.patrolPos[0].position = new Vector3(x, 0, 0);
        return ai;
    }

    static EEnemyPro Enemy(Element pro)
    {
        // Enemies stand at x 3, are tagged "Enemy", patrol toward x 5 and check for ground at
        // their own centre.
        EEnemyPro e = Add<EEnemyPro>("Enemy", 3, 0, null, "Enemy");
        foreach (Type t in new[] { typeof(Rigidbody2D), typeof(Animator), typeof(SpriteRenderer) })
            e.gameObject.AddComponent(t);
        Patrol(e.gameObject, 5);
        e.groundDectataion = e.transform;
        Particles(e, pro);
        return e;
    }

    static EEnemybodyPro Body(Element pro = Element.normal)
    {
        EEnemybodyPro b = Add<EEnemybodyPro>("Body", 5, 0, null, "Enemy");
        b.gameObject.AddComponent<Rigidbody2D>();
        b.groundDectataion = b.transform;
        Particles(b, pro);
        return b;
    }

    static MBallPro Ball(string name, float x, Mag pro)
    {
        // Balls are tagged "Ball" and have mass 2, with ground checked at their centre.
        MBallPro b = Add<MBallPro>(name, x, 0, null, "Ball");
        b.gameObject.AddComponent<Rigidbody2D>().mass = 2;
        b.groundDectataion = b.transform;
        b.initialPro = pro;
        return b;
    }

    // Chapter 2: BigMagic and the bump pad under the big player, SmallMagic on the small one, two fields.
    static LevelRig MagRig(Action<LevelRig> extra = null) => LevelRig.Load<MPlayerPro, MPlayerPro>(Level.Lv2_1, r =>
    {
        // The big player gets a BigMagic child with a circle trigger area and a bump pad, and its
        // MPlayerPro is linked to it. The small player gets SmallMagic, which knows the big player
        // and a line child. Fields N and S stand at x 8 and 9, and the test's own callback runs
        // last.
        GameObject m = Host.Go("BigMagic", r.big.transform);
        m.AddComponent<SpriteRenderer>();
        m.AddComponent<CircleCollider2D>().isTrigger = true;
        m.AddComponent<Animator>();
        BigMagic magic = m.AddComponent<BigMagic>();
        magic.colTrigger = Add<CollisionTrigger>("Pad", 0, 0, r.big.transform);
        magic.smallTrans = r.small.transform;
        r.big.GetComponent<MPlayerPro>().bigMagic = magic;
        SmallMagic sm = r.small.AddComponent<SmallMagic>();
        sm.bigTrans = r.big.transform;
        sm.magicLine = Host.Go("Line", r.small.transform).transform;
        Add<Magnete>("FieldN", 8).mag = Mag.N;
        Add<Magnete>("FieldS", 9).mag = Mag.S;
        extra?.Invoke(r);
    });

    /// <summary>
    /// Array.Find picks the first field with that pole and puts body inside it.
    /// </summary>
    static void Field(Mag m, object body) =>
        In(Array.Find(Object.FindObjectsOfType<Magnete>(), f => f.mag == m), body);

    static void Tether(LevelRig r)
    {
        // Giving the players opposite poles and then making them touch forms the tether.
        Field(Mag.S, r.big);
        Field(Mag.N, r.small);
        Hit(r.big, r.small);
    }

    // Chapter 3. TPlayerPro hides colTrigger (a bump pad, as in BigMagic) while transformed, so
    // TransitionTrigger, which must still hear the button to turn back, is on a child of its own.
    static LevelRig TRig(Action<LevelRig> extra) => LevelRig.Load<TPlayerPro, NormalPlayer>(Level.Lv3_1, r =>
    {
        // A 3 s transformation time and one sound; each form is a child of the big player.
        TPlayerPro t = r.big.GetComponent<TPlayerPro>();
        Transform b = r.big.transform;
        t.transAud = new[] { "Trans" };
        t.transTime = 3;
        t.texture = Host.Go("Texture", b);
        t.colTrigger = Add<CollisionTrigger>("ColTrigger", 0, 0, b).gameObject;
        Add<TransitionTrigger>("Reach", 0, 0, b).gameObject.AddComponent<SpriteRenderer>().enabled = false;
        t.groundDetact = Host.Go("GroundDetact", b).transform;
        t.portalSwGo = OnOffOn<PortalSwitch>(Host.Go("PortalSw", b)).gameObject;
        t.swGo = OnOffOn<Switch>(Host.Go("Sw", b)).gameObject;
        t.triggerGo = OnOffOn<Trigger>(Host.Go("Trigger", b)).gameObject;
        t.groundGo = Host.Go("Ground", b);
        t.movingPfGo = Host.Go("MovingPf", b);
        t.movingPfGo.AddComponent<AIPatrol>().patrolPos = new List<Transform>();
        // Every form starts inactive, so activeSelf checks show which one a press chose.
        foreach (GameObject go in new[] { t.portalSwGo, t.swGo, t.triggerGo, t.groundGo, t.movingPfGo })
            go.SetActive(false);
        extra(r);
    });

    static T OnOffOn<T>(GameObject go) where T : OnOff
    {
        // Each switch gets empty group and door lists, plus an empty portal list for a
        // PortalSwitch, ready for the tests to fill.
        T s = go.AddComponent<T>();
        s.otherOnOff = new List<OnOff>();
        s.myControlDoor = new List<Animator>();
        if (s is PortalSwitch p)
            p.portal = new List<GameObject>();
        return s;
    }

    // A transformer at x with its switch child, which opens a door.
    static T Box<T>(TransType type, float x) where T : OnOff
    {
        // The transformer is named after its type, tagged "Trans" and placed at x, with the switch
        // as its Plate child.
        TransformerType box = Add<TransformerType>(type.ToString(), x, 0, null, "Trans");
        box.transType = type;
        T s = OnOffOn<T>(Host.Go("Plate", box.transform));
        GameObject door = Host.Go("Door");
        door.AddComponent<BoxCollider2D>();
        door.AddComponent<DoorCollider>();
        // The door gets a collider and DoorCollider, and its Animator is registered as the door
        // the switch controls.
        s.myControlDoor.Add(door.AddComponent<Animator>());
        return s;
    }
}
