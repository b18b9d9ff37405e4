// The host's part: one level as a scene would hold it, validated as the editor does.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using static TotemMatcherMaker;

/// <summary>
/// Builds one scene by hand: a three-totem stack, a goal, a button with its platform, a trap, a
/// trampoline, spikes, an Indio with a laser, a blowgun and a box, then validates every object.
/// </summary>
public class Level
{
    public GameManager manager;
    public Controller aguia, tartaruga, cobra;
    public TotemMatcherMaker goal;
    public ButtonActivator button;
    public PlatMover platform;
    public TrapActivator trap;
    public TrampHandler tramp;
    public TouchKill spikes;
    public IndioAutoController indio;
    public ChocBehavior choc;
    public ZarabatanaBehaviour blowgun;
    public GameObject box;

    public Level()
    {
        // Made first because GameManager.Awake runs inside AddComponent and sets
        // GameManager.Singleton, which PlatMover.Update reads.
        manager = Make<GameManager>("GameManager", 0);
        // The stack goes from Aguia at y 0 up to Cobra at y 2, each totem linked to the one passed
        // as below.
        aguia = Totem(Totems.Aguia, 0, null);
        tartaruga = Totem(Totems.Tartaruga, 1, aguia);
        cobra = Totem(Totems.Cobra, 2, tartaruga);
        // Layer 10 is the layer the tests expect the button and trap to react to; totems sit on 9
        // and the Indio on 12.
        box = new GameObject("Box") { layer = 10 };

        goal = Make<TotemMatcherMaker>("Goal", 0);
        goal.names = new[] { Totems.Aguia, Totems.Tartaruga, Totems.Cobra };
        goal.directions = new[] { Direction.Direita, Direction.Direita, Direction.Direita };
        // One marker per goal name, such as AguiaMarker, in the same order as names and
        // directions.
        goal.markers = goal.names.Select(n => new GameObject(n + "Marker")).ToArray();
        goal.particle = new GameObject("Particle");
        goal.clip = new AudioClip();
        goal.gameObject.AddComponent<AudioSource>();

        platform = Make<PlatMover>("Platform", 0);
        // Two units a second along x, so half a second of movement gives x 1.
        platform.velocity = new Vector3(2, 0, 0);
        button = Make<ButtonActivator>("Button", 0);
        button.platform = platform.gameObject;
        button.src = button.gameObject.AddComponent<AudioSource>();
        button.buttonSound = new AudioClip();
        button.buttonAct = new Sprite { name = "pressed" };
        button.buttonDeact = new Sprite { name = "released" };
        button.gameObject.AddComponent<SpriteRenderer>();

        trap = Make<TrapActivator>("Trap", 0);
        trap.stone = new GameObject("Stone");
        trap.stone.AddComponent<Rigidbody2D>().isKinematic = true;
        tramp = Make<TrampHandler>("Trampoline", 0);
        spikes = Make<TouchKill>("Spikes", 0);

        indio = Make<IndioAutoController>("Indio", 12);
        indio.transform.position = new Vector3(14, 0, 0);
        indio.damage = new[] { 15, 30 };
        indio.gameObject.AddComponent<Collider2D>();
        choc = indio.gameObject.AddComponent<ChocBehavior>();
        choc.myOwner = indio;
        choc.cleanDelay = 0.5f;
        var laser = indio.gameObject.AddComponent<LineRenderer>();
        laser.positionCount = choc.maxLaserPoints;
        // The laser field is non-public, so it is set by reflection after the renderer is sized to
        // maxLaserPoints; if that field were renamed, GetField would give null and SetValue would
        // throw.
        typeof(ChocBehavior).GetField("laser", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(choc, laser);

        blowgun = Make<ZarabatanaBehaviour>("Zarabatana", 0);
        blowgun.tip = new GameObject("Tip").transform;
        blowgun.tip.parent = blowgun.transform;
        // Local offset one unit left of the blowgun; darts are expected to start here.
        blowgun.tip.localPosition = new Vector3(-1, 0, 0);
        blowgun.projectile = new GameObject("Dart");
        blowgun.projectile.AddComponent<Rigidbody2D>();

        // Runs last, once every reference is wired; the list is copied so objects a handler
        // creates don't break the loop. Controller.OnValidate fills arrowTotemHelper here.
        foreach (var g in PlayerLoop.objects.ToList()) g.SendMessage("OnValidate");
    }

    /// <summary>
    /// Fakes a physics contact: every component on the receiver's object gets OnCollisionEnter2D
    /// with the other object.
    /// </summary>
    public static void Contact(Component receiver, GameObject other) =>
        receiver.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(other));

    public static bool ArrowShown(Controller totem) => totem.arrowTotemHelper.arrow.activeSelf;

    static T Make<T>(string name, int layer) where T : Component, new() =>
        new GameObject(name) { layer = layer }.AddComponent<T>();

    static Controller Totem(Totems id, float y, Controller below)
    {
        var totem = Make<Controller>(id.ToString(), 9);
        totem.transform.position = new Vector3(0, y, 0);
        totem.identifier = id;
        var g = totem.gameObject;
        g.AddComponent<Collider2D>();
        g.AddComponent<Rigidbody2D>();
        g.AddComponent<AudioSource>();
        g.AddComponent<ArrowTotemHelper>();
        var arrow = new GameObject("Arrow");
        arrow.transform.parent = totem.transform;
        arrow.SetActive(false);
        var stats = g.AddComponent<TotemStats>();
        stats.hb = new GameObject("LifeBar").AddComponent<Image>();
        stats.eb = new GameObject("EnergyBar").AddComponent<Image>();
        stats.dead = new AudioClip();
        // Unity-style bool test: false for null, so the bottom totem gets no links.
        if (below)
        {
            below.topTotem = totem;
            totem.bottomTotem = below;
        }
        return totem;
    }
}
