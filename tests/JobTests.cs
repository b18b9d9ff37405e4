/*
 * Exercises the gameplay components against a freshly built Level, playing frames with
 * PlayerLoop.Step and delivering contacts and messages by hand. Each test opens a level first,
 * which removes every object and pending destroy and sets the level index, so each case starts
 * from the same scene. Objects, time and the loaded level are static and shared, which is why
 * parallel test runs are turned off.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static TotemMatcherMaker;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    static Level Open(int index = 0)
    {
        Application.LoadLevel(index);
        return new Level();
    }

    static void LiftCobra(Level l, Vector3 to)
    {
        // Both links are cleared so neither totem still points at the other.
        l.cobra.bottomTotem = l.tartaruga.topTotem = null;
        l.cobra.transform.position = to;
    }

    static TotemStats Stats(Controller totem) => totem.GetComponent<TotemStats>();

    [Fact]
    public void ArrowsShowFreeTotemsNearbyButNotOneCarryingATotem()
    {
        var l = Open();
        // Cobra at (1, 1) sits near the stack; Tartaruga, now the free top, and Cobra should show
        // arrows, Aguia, which carries Tartaruga, should not.
        LiftCobra(l, new Vector3(1, 1, 0));
        PlayerLoop.Step(0.1f);
        Assert.True(Level.ArrowShown(l.tartaruga));
        Assert.True(Level.ArrowShown(l.cobra));
        Assert.False(Level.ArrowShown(l.aguia));
    }

    [Fact]
    public void ArrowsSkipALinkedTotemAndHideTheirOwnWhenNoneIsFound()
    {
        var l = Open();
        LiftCobra(l, new Vector3(10, 10, 0));
        // The arrow is forced on and only Aguia's FixedUpdate runs; with Cobra at (10, 10) nothing
        // is in reach, so the arrow must turn off.
        l.aguia.arrowTotemHelper.arrow.SetActive(true);
        l.aguia.gameObject.SendMessage("FixedUpdate");
        Assert.False(Level.ArrowShown(l.tartaruga));
        Assert.False(Level.ArrowShown(l.aguia));
    }

    [Fact]
    public void ButtonContactMovesPlatform()
    {
        var l = Open();
        Level.Contact(l.button, l.box);
        // 0.5 s at velocity 2 gives x 1.
        PlayerLoop.Step(0.5f);
        Assert.True(l.platform.activated);
        Assert.Equal("pressed", l.button.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Same(l.button.buttonSound, l.button.src.played.Single());
        Assert.Equal(1, l.platform.transform.position.x, 3);
    }

    [Fact]
    public void ButtonIgnoresOtherLayersAndFlipsBackWhilePlatformHoldsWhenOffOrFrozen()
    {
        var l = Open();
        Level.Contact(l.button, l.cobra.gameObject);
        Assert.False(l.platform.activated);
        Assert.Empty(l.button.src.played);
        PlayerLoop.Step(0.5f);
        Level.Contact(l.button, l.box);
        // Frozen, so the activated platform stays at x 0; the next box contact switches it off.
        l.manager.freezeGlobalMovement = true;
        PlayerLoop.Step(0.5f);
        Assert.Equal(0, l.platform.transform.position.x);
        Level.Contact(l.button, l.box);
        Assert.False(l.platform.activated);
        Assert.Equal("released", l.button.GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void LaserDamagesByOwnerTypeDrawsAnEvenBeamAndCleansAfterDelay()
    {
        var l = Open();
        l.indio.myType = IndioAutoController.IndioType.Zarabatana;
        l.choc.Attack();
        // Damage lands at Attack, before any step: 100 minus 30 for the Zarabatana type.
        Assert.Equal(70, Stats(l.aguia).life);
        PlayerLoop.Step(0.1f);
        var laser = l.indio.GetComponent<LineRenderer>();
        // Five points run from the Indio at x 14 to Aguia at x 0; each inner point must lie within
        // 1 of an even split, so point 2 near (7, 0, 0).
        Vector3 from = laser.GetPosition(0), to = laser.GetPosition(4);
        Assert.Equal(l.indio.transform.position, from);
        Assert.Equal(l.aguia.transform.position, to);
        for (int i = 1; i < 4; i++)
            Assert.InRange(((Vector2)(laser.GetPosition(i) - Vector3.Lerp(from, to, i / 4f))).magnitude, 0, 1.0001f);
        // 0.6 s have passed, more than cleanDelay 0.5, so the target is cleared and every point
        // reset to zero.
        PlayerLoop.Step(0.5f);
        Assert.Null(l.choc.target);
        Assert.All(Enumerable.Range(0, 5), i => Assert.Equal(Vector3.zero, laser.GetPosition(i)));
    }

    [Fact]
    public void LaserDealsFiveWithoutOwnerAndNothingOutOfRange()
    {
        var l = Open();
        // Without an owner the laser should deal 5: 100 to 95.
        l.choc.myOwner = null;
        l.choc.Attack();
        Assert.Equal(95, Stats(l.aguia).life);
        l.choc.target = null;
        // At x 30 Aguia is out of reach: no target, no further damage.
        l.indio.transform.position = new Vector3(30, 0, 0);
        l.choc.Attack();
        Assert.Null(l.choc.target);
        Assert.Equal(95, Stats(l.aguia).life);
    }

    [Fact]
    public void StatsTakeTruncatedDamageFillBarsRefillByTypeAndDieAtNoLife()
    {
        var l = Open(2);
        var tartaruga = Stats(l.tartaruga);
        tartaruga.dmgFactor = 0.5f;
        // 15 times 0.5 is 7.5, kept as 7, so life drops to 93.
        tartaruga.takeDmg(15);
        Assert.Equal(93, tartaruga.life);
        // After one second the bar still shows 93/100 while life is 94; energies grow by type, to
        // 106, 112 and 104, and a full Aguia stays at 100.
        PlayerLoop.Step(1);
        Assert.Equal(0.93f, tartaruga.hb.fillAmount, 3);
        Assert.Equal(94, tartaruga.life, 3);
        Assert.Equal(106, tartaruga.energy, 3);
        Assert.Equal(112, Stats(l.cobra).energy, 3);
        Assert.Equal(104, Stats(l.aguia).energy, 3);
        Assert.Equal(100, Stats(l.aguia).life);
        // Life below zero kills on the next step: the dead clip plays once and level 2 is
        // reloaded, leaving no objects.
        tartaruga.life = -1;
        PlayerLoop.Step(0.1f);
        Assert.Same(tartaruga.dead, tartaruga.audioSrc.played.Single());
        Assert.Equal(2, Application.loadedLevel);
        Assert.Empty(PlayerLoop.objects);
    }

    [Fact]
    public void GoalShowsMarkersAndStartsRitualOnMatchingStack()
    {
        var l = Open();
        l.goal.directions[0] = Direction.Esquerda;
        l.aguia.transform.localScale = new Vector3(-1, 1, 1);
        // The first slot now faces left and Aguia is flipped to match; OnValidate is sent again so
        // the markers are recomputed.
        l.goal.gameObject.SendMessage("OnValidate");
        Assert.Equal(new Vector3(0, -1.5f, 0), l.goal.markers[0].transform.localPosition);
        Assert.Equal(-0.5f, l.goal.markers[0].transform.localScale.x);
        // A matching stack freezes movement, adds a TotemRitual to Aguia, copies the particle once
        // beside its template and plays the clip; the goal is gone after the next step.
        l.goal.gameObject.SendMessage("OnTriggerStay2D", l.aguia.GetComponent<Collider2D>());
        Assert.True(l.manager.freezeGlobalMovement);
        Assert.NotNull(l.aguia.GetComponent<TotemRitual>());
        Assert.Equal(2, PlayerLoop.objects.Count(g => g.name == "Particle"));
        Assert.Same(l.goal.clip, l.goal.GetComponent<AudioSource>().played.Single());
        PlayerLoop.Step(0.1f);
        Assert.False(l.goal);
    }

    [Fact]
    public void GoalIgnoresWrongOrderWrongFacingAndATotemAboveAnother()
    {
        // Each case breaks one match rule: names out of order, Cobra facing the other way, or
        // Aguia resting on another totem.
        Func<Level, Controller>[] cases =
        {
            l => { l.goal.names = new[] { Totems.Aguia, Totems.Cobra, Totems.Tartaruga }; return l.aguia; },
            l => { l.cobra.transform.localScale = new Vector3(-1, 1, 1); return l.aguia; },
            l => { l.aguia.bottomTotem = new GameObject("Base").AddComponent<Controller>(); return l.aguia; },
        };
        foreach (var pick in cases)
        {
            var l = Open();
            l.goal.gameObject.SendMessage("OnTriggerStay2D", pick(l).GetComponent<Collider2D>());
            Assert.False(l.manager.freezeGlobalMovement);
            Assert.Null(l.aguia.GetComponent<TotemRitual>());
        }
    }

    /// <summary>
    /// Nothing changes by 1.5 s after the ritual is added; by 1.7 s the next level is loaded and
    /// movement unfrozen, with level 4 wrapping to 0.
    /// </summary>
    [Theory]
    [InlineData(0, 1)]
    [InlineData(4, 0)]
    public void RitualUnfreezesAndLoadsTheNextLevelAfterOneAndAHalfSeconds(int from, int next)
    {
        var l = Open(from);
        l.manager.freezeGlobalMovement = true;
        l.aguia.gameObject.AddComponent<TotemRitual>();
        PlayerLoop.Step(0.1f);
        PlayerLoop.Step(1.4f);
        Assert.Equal(from, Application.loadedLevel);
        PlayerLoop.Step(0.2f);
        Assert.Equal(next, Application.loadedLevel);
        Assert.False(l.manager.freezeGlobalMovement);
    }

    [Fact]
    public void TouchKillRemovesIndioIgnoresOtherLayersAndKillsTotem()
    {
        var l = Open(3);
        PlayerLoop.Step(0.1f);
        Level.Contact(l.spikes, l.indio.gameObject);
        Level.Contact(l.spikes, l.box);
        // Destroy is deferred, so a step must pass before the Indio reads as gone; the box on
        // layer 10 survives.
        PlayerLoop.Step(0.1f);
        Assert.False(l.indio);
        Assert.True(l.box);
        // A totem's death reloads level 3 at once, with no step.
        Level.Contact(l.spikes, l.aguia.gameObject);
        Assert.Equal(3, Application.loadedLevel);
        Assert.Empty(PlayerLoop.objects);
    }

    [Fact]
    public void TrampolineGivesTotemAnUpwardImpulse()
    {
        var l = Open();
        Level.Contact(l.tramp, l.cobra.gameObject);
        // AddForce adds the impulse straight to velocity here, so (0, 50) is the impulse itself.
        Assert.Equal(new Vector2(0, 50), l.cobra.GetComponent<Rigidbody2D>().velocity);
    }

    [Fact]
    public void TrapDropsStoneOnLayerTenContact()
    {
        var l = Open();
        var stone = l.trap.stone.GetComponent<Rigidbody2D>();
        // Cobra on layer 9 leaves the stone kinematic; the box on layer 10 releases it.
        Level.Contact(l.trap, l.cobra.gameObject);
        Assert.True(stone.isKinematic);
        Level.Contact(l.trap, l.box);
        Assert.False(stone.isKinematic);
    }

    [Fact]
    public void BlowgunShootsADartFromTheTipTowardItsLocalLeft()
    {
        var l = Open();
        // A half turn about z: right (1, 0, 0) becomes (-1, 0, 0), so the local left points along
        // +x, hence velocity (50, 0).
        l.blowgun.transform.rotation = new Quaternion(0, 0, 1, 0);
        l.blowgun.Attack();
        var dart = PlayerLoop.objects.Last(g => g.name == "Dart");
        Assert.Equal(l.blowgun.tip.position, dart.transform.position);
        Assert.Equal(l.blowgun.transform.rotation, dart.transform.rotation);
        var velocity = dart.GetComponent<Rigidbody2D>().velocity;
        Assert.Equal(50, velocity.x, 3);
        Assert.Equal(0, velocity.y, 3);
    }
}
