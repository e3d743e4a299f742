// The project's start. Unity would load a scene and run it; here the scene is built in code from the
// game's classes on the stand-in engine (stubs/UnityEngine), its frames are run, the calls that the
// rest of the game makes are made, and each job prints one line of what came out.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

const float Step = 0.02f;
// Identity rotation, the same value the stub's Transform starts with.
Quaternion Upright = new Quaternion(0, 0, 0, 1);

void Run(float seconds)
{
    // Adding 0.5 before truncating rounds to the nearest count, so 1.1 s gives 55 frames and 0.2 s
    // gives 10, even if the float division comes out just under a whole number.
    for (int i = (int)(seconds / Step + 0.5f); i > 0; i--)
        Engine.Frame(Step);
}

// A firework template: it waits, rises, then plays its burst.
GameObject Firework(string name)
{
    // A prefab is not in the scene, so its components get no Awake, Start or Update; only clones
    // made by Object.Instantiate run.
    GameObject template = Engine.Prefab(name);
    MoveTheParticle move = template.AddComponent<MoveTheParticle>();
    move.SpeedY = 5;
    move.DelayTime = 0.2f;
    // The ParticleSystem is on the same template, so Instantiate's field remapping points each
    // clone's FireWorkEffect at that clone's own system.
    move.FireWorkEffect = template.AddComponent<ParticleSystem>();
    return template;
}

// Managers, with a template for each effect and a source for each sound.
var managers = new GameObject("Managers");
PlayAreaManager playArea = managers.AddComponent<PlayAreaManager>();
SoundManager sound = managers.AddComponent<SoundManager>();
// Each source gets its own GameObject named after the sound, for example "ExplosionSound", which
// Heard prints; the array order fixes the indices used below.
AudioSource[] sources = new[] { "Explosion", "CheckPoint", "IceBreak", "Star", "FlipScore" }
    .Select(n => new GameObject(n + "Sound").AddComponent<AudioSource>()).ToArray();
sound._ExplosionSound = sources[0];
sound._CheckPointSound = sources[1];
sound._IceBreakSound = sources[2];
sound._StarSound = sources[3];
sound._FlipScoreSound = sources[4];
ParticleManager particles = managers.AddComponent<ParticleManager>();
particles._CoinCollectionPrefab = Engine.Prefab("CoinBurst");
particles._FuelCollectionPrefab = Engine.Prefab("FuelBurst");
particles._CarExplosionPrefab = Engine.Prefab("CarExplosion");
particles._TrophyCollectedPrefab = Engine.Prefab("Trophy");
particles._DailyBonus = Engine.Prefab("DailyBonus");
particles._HighScoreParticle = Firework("HighScore");
particles._CheckPointReached = Engine.Prefab("CheckPoint");
particles._BrokenParts = Engine.Prefab("BrokenParts");
particles._FlipScore = Engine.Prefab("FlipScore");
particles._StarCollected = Engine.Prefab("Stars");
// Only the star template gets a DestroyParticle, which the end of job 5 checks.
particles._StarCollected.AddComponent<DestroyParticle>()._DestroyTime = 1;
particles._CarSpawn = Engine.Prefab("CarSpawn");

// The truck, from its template, with a trigger under it; the path piece it runs into.
GameObject truckTemplate = Engine.Prefab("Truck1");
// The template never gets Awake, so CarController._ScrCarController stays unset until the clone
// below awakes.
CarController carTemplate = truckTemplate.AddComponent<CarController>();
carTemplate._MaxForwardSpeed = 80;
carTemplate._MaxTorque = 40;
truckTemplate.AddComponent<BoostHandler>();
GameObject bottom = Engine.Prefab("Bottom");
bottom.transform.parent = truckTemplate.transform;
// Set after the parent, so the trigger keeps a local offset of (0, -0.5, 0) that the clone copies.
bottom.transform.position = new Vector3(0, -0.5f, 0);
bottom.AddComponent<SphereCollider>().isTrigger = true;
bottom.AddComponent<BottomCollider>();
// Instantiate copies the Bottom child too, then sends Awake to every cloned behaviour.
var truck = (GameObject)Object.Instantiate(truckTemplate, Vector3.zero, Upright);
var path = new GameObject("Path") { layer = 12 };
// The truck at the origin puts its trigger sqrt(10), about 3.16, from this path, beyond their
// summed radii of 1, so nothing touches yet.
path.transform.position = new Vector3(3, -1.5f, 0);
path.AddComponent<SphereCollider>();

// The camera, and the objects the toggles switch.
var view = new GameObject("Camera");
view.transform.eulerAngles = new Vector3(10, 0, 0);
Camera lens = view.AddComponent<Camera>();
view.AddComponent<CameraFallow>()._CameraOffset = new Vector3(0, 3, -10);
CameraShake shake = view.AddComponent<CameraShake>();
var magnet = new GameObject("Magnet");
// Renderer and OffSetManager both start disabled, so the magnet neither shows nor scrolls until
// job 6 switches it on.
magnet.AddComponent<Renderer>().enabled = false;
OffSetManager offset = magnet.AddComponent<OffSetManager>();
offset.enabled = false;
offset._fSpeedX = 0.3f;
offset._mMyMaterial = new Material();
var dust = new GameObject("Dust");
ParticleRenderer dustRenderer = dust.AddComponent<ParticleRenderer>();
ParticleEmitter dustEmitter = dust.AddComponent<ParticleEmitter>();
TrailRenderer trail = truck.AddComponent<TrailRenderer>();
// One frame gives every enabled behaviour its Start before the jobs begin.
Run(Step);

// 1. Boost.
CarController car = CarController.Inctance;
BoostHandler boost = truck.GetComponent<BoostHandler>();
string Speed() => car._MaxForwardSpeed + "/" + car._MaxTorque;
boost.NormalSpeed(40, 80);
boost.HeadStartBoost();
string line = "Boost: head start " + Speed();
Run(1.1f);
line += ", after 1.1 s " + Speed();
boost.BoostRemaining = 0.5f;
line += $"; reserve {boost.BoostRemaining:F2} s";
boost.Boost();
line += $", boosting {Speed()}";
int frames = 0;
// The cap of 100 frames ends the loop even if the speed never returns to 80; frames counts how
// long the return took.
for (; frames < 100 && car._MaxForwardSpeed != 80; frames++)
{
    Engine.Frame(Step);
    boost.Boost();
}
System.Console.WriteLine(line + $", back to {Speed()} after {frames} frames with {boost.BoostRemaining:F2} s left");

// 2. Crash: the truck comes down on the path, stays, lifts off and comes down again.
truck.transform.position = new Vector3(3, 0, 0);
// At (3, 0, 0) the trigger is at (3, -0.5, 0), exactly 1 from the path, so this frame is a new
// overlap and fires OnTriggerEnter.
Run(Step);
line = $"Crash: count {playArea.CrashCount} on touching the path";
// OnTriggerEnter fires only for pairs missing from the previous frame's contacts, so 10 frames of
// staying add no crash.
Run(0.2f);
line += $", {playArea.CrashCount} after 0.2 s in contact";
truck.transform.position = new Vector3(3, 2, 0);
// At y 2 the trigger is 3 from the path, so the pair drops out of the contact set and the next
// touch counts as new.
Run(Step);
truck.transform.position = new Vector3(3, 0, 0);
Run(Step);
System.Console.WriteLine(line + $", {playArea.CrashCount} after touching again");

// 3. Camera: the truck drives along and up for one second, then levels out.
line = $"Camera: truck {truck.transform.position} camera {view.transform.position} tilt {view.transform.eulerAngles.x:F2} fov {lens.fieldOfView:F2}";
// 50 frames of (10, 5, 0) × 0.02 = (0.2, 0.1, 0) move the truck from (3, 0, 0) to about (13, 5,
// 0).
for (int i = 0; i < 50; i++)
{
    truck.transform.position += new Vector3(10, 5, 0) * Step;
    Engine.Frame(Step);
}
// One frame with the truck still, as the tests take the height once it stops rising.
Run(Step);
System.Console.WriteLine(line + $"; risen: truck {truck.transform.position} camera {view.transform.position} tilt {view.transform.eulerAngles.x:F2} fov {lens.fieldOfView:F2} MaxDistance {CameraFallow._CameraFallow.MaxDistance:F2}");

// 4. Shake.
shake.StartCoroutine(shake.ShakeCamera());
float most = 0;
int shaken = 0;
for (int i = 1; i <= 40; i++)
{
    // Sampled before each frame, so the roll set in the previous frame is seen; shaken keeps the
    // last frame that left z off zero.
    most = System.Math.Max(most, Mathf.Abs(view.transform.rotation.z));
    Engine.Frame(Step);
    if (view.transform.rotation.z != 0)
        shaken = i;
}
System.Console.WriteLine($"Shake: roll jittered up to {most:F4}, last moved in frame {shaken}, restored to z {view.transform.rotation.z} w {view.transform.rotation.w}");

// 5. Effects, each with where it spawned and the sound that played.
string Spawned(string name) => string.Join(" ", Engine.FindAll(name + "(Clone)").Select(g => g.transform.position));
// Engine.Frame clears every isPlaying at its end, so this shows only sounds started since the last
// frame.
string Heard() => string.Join("+", sources.Where(s => s.isPlaying).Select(s => s.gameObject.name));
Vector3 at = truck.transform.position;
for (int i = 0; i < 8; i++)
{
    particles.CollectCoinFX(at);
    particles.CollectFuelFX(at);
}
// bursts[0] below needs at least one burst to exist.
List<GameObject> bursts = Engine.FindAll("CoinBurst(Clone)").Concat(Engine.FindAll("FuelBurst(Clone)")).ToList();
line = $"Effects: truck at {at}; 8 coin calls spawned {Engine.FindAll("CoinBurst(Clone)").Count}, 8 fuel calls {Engine.FindAll("FuelBurst(Clone)").Count}, "
    + $"first at {bursts[0].transform.position}, children of the truck: {bursts.All(b => b.transform.parent == truck.transform)}";
particles.CarExplosion(at);
line += $"; CarExplosion at {Spawned("CarExplosion")} {Heard()}";
// One frame between effects clears the previous sound, so each Heard shows only its own effect's
// sound.
Run(Step);
particles.CheckPointReached(at);
line += $"; CheckPointReached at {Spawned("CheckPoint")} {Heard()}";
Run(Step);
particles.ThroughParts(at, Upright);
line += $"; ThroughParts at {Spawned("BrokenParts")} {Heard()}";
Run(Step);
particles.StarsCollected(at);
line += $"; StarsCollected at {Spawned("Stars")} {Heard()}";
Run(Step);
particles.FlipScoreParticles(at);
GameObject flip = GameObject.Find("FlipScore(Clone)");
line += $"; FlipScoreParticles at {flip.transform.position} {Heard()}, child of the truck: {flip.transform.parent == truck.transform}";
Run(Step);
particles.CarSpawn(at);
line += $"; CarSpawn at {Spawned("CarSpawn")} {Heard()}";
// Twice the stub's default of 768; the tests expect scale to follow height / 768, where 384 gives
// 0.5.
Screen.height = 1536;
particles.DailyBonus(at);
line += $"; DailyBonus at {Spawned("DailyBonus")} scale {GameObject.Find("DailyBonus(Clone)").transform.localScale} for height {Screen.height}";
particles.GenerateTrophy(at);
particles.HighScoreParticleEffect();
line += $"; GenerateTrophy at {Spawned("Trophy")}; HighScoreParticleEffect at {Spawned("HighScore")}";
// 55 frames pass the star template's one-second destroy time.
Run(1.1f);
System.Console.WriteLine(line + $"; stars left after 1.1 s: {Engine.FindAll("Stars(Clone)").Count}");

// 6. Toggles.
particles.ActivateMagnet(true, magnet, offset);
line = $"Toggles: magnet on, renderer {magnet.renderer.enabled}, offsets";
for (int i = 0; i < 5; i++)
{
    Engine.Frame(Step);
    line += " " + offset._mMyMaterial.mainTextureOffset;
}
particles.ActivateMagnet(false, magnet, offset);
// Five frames with the magnet off show whether the offset keeps scrolling.
Run(0.1f);
line += $"; magnet off, renderer {magnet.renderer.enabled}, offset {offset._mMyMaterial.mainTextureOffset}";
particles.ActivateDust(false, dustRenderer, dustEmitter);
line += $"; dust off, emit {dustEmitter.emit} renderer {dustRenderer.enabled}";
particles.ActivateDust(true, dustRenderer, dustEmitter);
line += $", on, emit {dustEmitter.emit} renderer {dustRenderer.enabled}";
particles.ActivateBoost(true, trail);
line += $"; boost trail on {trail.enabled}";
particles.ActivateBoost(false, trail);
System.Console.WriteLine(line + $", off {trail.enabled}");

// 7. Explosion: two bodies within its radius of 5, one outside.
Rigidbody Body(float x)
{
    var body = new GameObject("Body");
    body.transform.position = new Vector3(x, 0, 0);
    // The collider lets Physics.OverlapSphere find the body; it reaches 0.5 beyond the body's
    // position.
    body.AddComponent<SphereCollider>();
    return body.AddComponent<Rigidbody>();
}
// With the blast at x 100 and radius 5, bodies at 102 and 97 are 2 and 3 away and inside; the one
// at 120 is 20 away.
Rigidbody[] bodies = { Body(102), Body(97), Body(120) };
var blast = new GameObject("Blast");
blast.transform.position = new Vector3(100, 0, 0);
Explosionscript explosion = blast.AddComponent<Explosionscript>();
explosion.radius = 5;
explosion.power = 10;
explosion.intensity = 1;
explosion.DestroyTime = 0.5f;
Run(Step);
line = "Explosion: " + string.Join(", ", bodies.Select(b => $"body at x {b.transform.position.x} velocity {b.velocity} spin {b.angularVelocity}"));
line += $"; blast in scene {GameObject.Find("Blast") != null}";
// 26 frames take the clock past the 0.5 s DestroyTime; Engine.Frame removes an object once its
// destroy time is reached.
Run(0.5f + Step);
System.Console.WriteLine(line + $", after 0.52 s {GameObject.Find("Blast") != null}");

// 8. Fireworks: six spawns over three seconds within 4 x 2 x 1 around the show.
var show = new GameObject("Show");
show.transform.position = new Vector3(0, 10, 0);
GenerateFireWorkParticle fireworks = show.AddComponent<GenerateFireWorkParticle>();
fireworks.FireworkPrefab = new[] { Firework("Red"), Firework("Green"), Firework("Blue") };
fireworks.HowmanyTimes = 6;
fireworks.DelayTime = 3;
fireworks.Width_X = 4;
fireworks.Width_Y = 2;
fireworks.Width_Z = 1;
// Spawn times are printed relative to this moment.
float begun = Time.time;
var spawns = new Dictionary<GameObject, (Vector3 at, float time)>();
// 300 frames are 6 s, twice the 3 s DelayTime.
for (int i = 0; i < 300; i++)
{
    Engine.Frame(Step);
    // Only the first sighting of a clone is stored, so the stored position is where it spawned,
    // not where it rose to.
    foreach (GameObject spawn in new[] { "Red", "Green", "Blue" }.SelectMany(n => Engine.FindAll(n + "(Clone)")))
        if (!spawns.ContainsKey(spawn))
            spawns[spawn] = (spawn.transform.position, Time.time - begun);
}
line = $"Fireworks: {spawns.Count} spawned: " + string.Join(", ", spawns.Select(s => $"{s.Key.name} at {s.Value.at} at {s.Value.time:F2} s"));
// moved counts clones now above their spawn height; removed counts clones no longer in the scene.
System.Console.WriteLine(line + $"; moved {spawns.Count(s => s.Key.transform.position.y > s.Value.at.y)}, played {spawns.Count(s => s.Key.GetComponent<ParticleSystem>().isPlaying)}, "
    + $"removed {spawns.Count(s => !Engine.FindAll(s.Key.name).Contains(s.Key))}");
