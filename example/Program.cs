// The host's part: plays frames, delivers contacts and prints what each job did.
using System.Linq;
using UnityEngine;
using static System.Console;

var level = new Level();

// Marker positions and x scales as they stand after the level's validation pass.
var markers = level.goal.markers.Select(m => $"{m.name} {m.transform.localPosition} x{m.transform.localScale.x}");
WriteLine($"5 goal shows: {string.Join(", ", markers)}");
// Cobra leaves the stack: both links are cleared before moving it near the others.
level.cobra.bottomTotem = level.tartaruga.topTotem = null;
level.cobra.transform.position = new Vector3(1, 1, 0);
// One step runs Start for behaviours not yet started, then FixedUpdate and Update for every active
// one.
PlayerLoop.Step(0.1f);
WriteLine($"1 arrows, Cobra lifted off: Aguia {Level.ArrowShown(level.aguia)}, Tartaruga {Level.ArrowShown(level.tartaruga)}, Cobra {Level.ArrowShown(level.cobra)}");

Level.Contact(level.button, level.box);
// One second at velocity 2, so an activated platform ends near x 2.
PlayerLoop.Step(1);
WriteLine($"2 button: activated {level.platform.activated}, sprite {level.button.GetComponent<SpriteRenderer>().sprite.name}, platform at {level.platform.transform.position}");

level.choc.Attack();
PlayerLoop.Step(0.1f);
var laser = level.indio.GetComponent<LineRenderer>();
var points = Enumerable.Range(0, laser.positionCount).Select(laser.GetPosition);
WriteLine($"3 laser: target {level.choc.target.name}, beam {string.Join(" ", points)}");
PlayerLoop.Step(0.5f);
// The bool cast is false once the target is cleared or destroyed.
WriteLine($"3 laser after cleanDelay: target {(bool)level.choc.target}");

var stats = level.aguia.GetComponent<TotemStats>();
WriteLine($"4 stats: Aguia life {stats.life}, bar {stats.hb.fillAmount}, energy {stats.energy}");

Level.Contact(level.spikes, level.indio.gameObject);
// Destroy only takes effect at the end of a step, so one step is played before checking.
PlayerLoop.Step(0.1f);
WriteLine($"7 touch kill: Indio in the level {(bool)level.indio}");

Level.Contact(level.tramp, level.cobra.gameObject);
WriteLine($"8 trampoline: Cobra velocity {level.cobra.GetComponent<Rigidbody2D>().velocity}");

Level.Contact(level.trap, level.box);
WriteLine($"9 trap: stone kinematic {level.trap.stone.GetComponent<Rigidbody2D>().isKinematic}");

level.blowgun.Attack();
// The template is also named Dart, so Last picks the newest copy.
var dart = PlayerLoop.objects.Last(g => g.name == "Dart");
WriteLine($"10 blowgun: dart at {dart.transform.position}, velocity {dart.GetComponent<Rigidbody2D>().velocity}");

// The stack is rebuilt so the goal sees all three totems in order.
level.cobra.bottomTotem = level.tartaruga;
level.tartaruga.topTotem = level.cobra;
level.goal.gameObject.SendMessage("OnTriggerStay2D", level.aguia.GetComponent<Collider2D>());
WriteLine($"5 goal: frozen {level.manager.freezeGlobalMovement}, ritual {(bool)level.aguia.GetComponent<TotemRitual>()}, particles {PlayerLoop.objects.Count(g => g.name == "Particle")}, clips played {level.goal.GetComponent<AudioSource>().played.Count}");

// Two seconds in all, past the ritual's delay.
for (var frame = 0; frame < 4; frame++) PlayerLoop.Step(0.5f);
WriteLine($"6 ritual: level {Application.loadedLevel}, frozen {GameManager.Singleton.freezeGlobalMovement}");

// Built fresh because the previous level load removed every object.
level = new Level();
PlayerLoop.Step(0.1f);
Level.Contact(level.spikes, level.aguia.gameObject);
WriteLine($"7 touch kill: Aguia died, level {Application.loadedLevel} reloaded with {PlayerLoop.objects.Count} objects");
