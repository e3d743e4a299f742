using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game's statics and the engine's scene are shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds the scene it needs from the game's classes and runs it on the stand-in's frames.
public class JobTests
{
    const float Step = 0.02f;

    /// <summary>
    /// xUnit builds a new instance for every test, so this runs before each one. Engine.Clear drops
    /// the last test's objects, coroutines, pending destroys and trigger contacts. Statics such as
    /// PlayAreaManager.Instance and Screen.height are not reset here; Awake reassigns the first
    /// when a test builds new managers.
    /// </summary>
    public JobTests()
    {
        Engine.Clear();
        DataHandler.GameOver = false;
        DataHandler.RemainingBoost = 0;
    }

    static void Run(float seconds)
    {
        // Adding 0.5 before truncating rounds to the nearest frame count, so 0.9 s gives 45 frames
        // and 0.52 s gives 26, even when the float division lands just below a whole number.
        for (int i = (int)(seconds / Step + 0.5f); i > 0; i--)
            Engine.Frame(Step);
    }

    // The truck from its template, at speed 80 and torque 40, with a trigger under it.
    static GameObject Truck()
    {
        GameObject template = Engine.Prefab("Truck1");
        CarController car = template.AddComponent<CarController>();
        car._MaxForwardSpeed = 80;
        car._MaxTorque = 40;
        template.AddComponent<BoostHandler>();
        GameObject bottom = Engine.Prefab("Bottom");
        bottom.transform.parent = template.transform;
        bottom.transform.position = new Vector3(0, -0.5f, 0);
        bottom.AddComponent<SphereCollider>().isTrigger = true;
        bottom.AddComponent<BottomCollider>();
        // Only the clone is in the scene, so only it gets Awake and becomes
        // CarController.Inctance; the template's components never run.
        return (GameObject)Object.Instantiate(template, Vector3.zero, new Quaternion(0, 0, 0, 1));
    }

    // The managers, each effect template and each sound source named after its field.
    static ParticleManager Managers()
    {
        var managers = new GameObject("Managers");
        managers.AddComponent<PlayAreaManager>();
        SoundManager sound = managers.AddComponent<SoundManager>();
        // Each source's GameObject takes its field's name, for example "_ExplosionSound", and that
        // is the name Heard returns.
        foreach (FieldInfo f in Fields<AudioSource>(typeof(SoundManager)))
            f.SetValue(sound, new GameObject(f.Name).AddComponent<AudioSource>());
        ParticleManager particles = managers.AddComponent<ParticleManager>();
        // Each template takes its field's name, so its clones are found as, for example,
        // "_CarExplosionPrefab(Clone)".
        foreach (FieldInfo f in Fields<GameObject>(typeof(ParticleManager)))
            f.SetValue(particles, Engine.Prefab(f.Name));
        return particles;
    }

    static IEnumerable<FieldInfo> Fields<T>(System.Type type) => type.GetFields().Where(f => f.FieldType == typeof(T));

    /// <summary>
    /// Reads the sources through SoundManager.Instance, so it works only after Managers() has run
    /// in the same test. Engine.Frame clears isPlaying at its end, so only sounds played since the
    /// last frame are listed.
    /// </summary>
    static string[] Heard() => Fields<AudioSource>(typeof(SoundManager)).Select(f => (AudioSource)f.GetValue(SoundManager.Instance))
        .Where(a => a.isPlaying).Select(a => a.gameObject.name).ToArray();

    /// <summary>
    /// At (0, -1.5, 0) the path sits 1 below the truck's bottom trigger at (0, -0.5, 0), which
    /// equals their summed radii of 0.5 + 0.5, so they touch while the truck is at the origin.
    /// </summary>
    static GameObject Path(int layer)
    {
        var path = new GameObject("Path") { layer = layer };
        path.transform.position = new Vector3(0, -1.5f, 0);
        path.AddComponent<SphereCollider>();
        return path;
    }

    [Fact]
    public void HeadStartLastsASecondAndBoostDrainsTheReserveToItsEnd()
    {
        GameObject truck = Truck();
        // One frame gives every behaviour its Start before the boost calls.
        Run(Step);
        CarController car = truck.GetComponent<CarController>();
        BoostHandler boost = truck.GetComponent<BoostHandler>();
        boost.NormalSpeed(40, 80);
        boost.HeadStartBoost();
        // 45 frames is still inside the one-second head start; 10 more frames at the next call
        // take it past one second.
        Run(0.9f);
        Assert.Equal((170f, 90f), (car._MaxForwardSpeed, car._MaxTorque));
        Run(0.2f);
        Assert.Equal((80f, 40f), (car._MaxForwardSpeed, car._MaxTorque));

        boost.BoostRemaining = 0.1f;
        // Assigned twice, and the comment below counts 0.2 s of reserve, so each assignment is
        // expected to add to the reserve rather than replace it.
        boost.BoostRemaining = 0.1f;
        var speeds = new List<float>();
        // At 0.02 s a frame, 0.2 s of reserve covers 10 frames; the remaining four frames show the
        // boost ending.
        for (int i = 0; i < 14; i++)
        {
            Engine.Frame(Step);
            boost.Boost();
            speeds.Add(car._MaxForwardSpeed);
        }
        // 0.2 s of reserve boosts for ten frames; a call at the empty reserve ends the boost.
        Assert.Equal(Enumerable.Repeat(120f, 10), speeds.Take(10));
        Assert.Equal((80f, 40f), (speeds.Last(), car._MaxTorque));
        Assert.True(DataHandler.RemainingBoost <= 0);
    }

    [Fact]
    public void HeadStartTimerWaitsWhileTheGameIsOver()
    {
        GameObject truck = Truck();
        Run(Step);
        BoostHandler boost = truck.GetComponent<BoostHandler>();
        boost.NormalSpeed(40, 80);
        boost.HeadStartBoost();
        // With GameOver set, 1.5 s passes and the head start is expected to hold; the full second
        // is expected to run only once play resumes.
        DataHandler.GameOver = true;
        Run(1.5f);
        Assert.Equal(170f, CarController.Inctance._MaxForwardSpeed);
        DataHandler.GameOver = false;
        Run(1.1f);
        Assert.Equal(80f, CarController.Inctance._MaxForwardSpeed);
    }

    [Fact]
    public void EachNewTouchOfThePathCountsOneCrash()
    {
        GameObject truck = Truck();
        Managers();
        Path(12);
        // 10 frames in contact still count one crash, since OnTriggerEnter fires only on the frame
        // the pair starts to overlap.
        Run(0.2f);
        Assert.Equal(1, PlayAreaManager.Instance.CrashCount);
        // At y 2 the bottom trigger is 3 from the path, so the pair leaves the contact set and the
        // next touch is a new enter.
        truck.transform.position = new Vector3(0, 2, 0);
        Run(Step);
        truck.transform.position = Vector3.zero;
        Run(Step);
        Assert.Equal(2, PlayAreaManager.Instance.CrashCount);
    }

    [Fact]
    public void NoCrashForAnotherLayerOrOnceTheGameIsOver()
    {
        Truck();
        Managers();
        // A touching path on layer 11 is added first; the layer-12 path is added only after
        // GameOver, so any crash counted would show one of the two rules failing.
        Path(11);
        Run(Step);
        DataHandler.GameOver = true;
        Path(12);
        Run(Step);
        Assert.Equal(0, PlayAreaManager.Instance.CrashCount);
    }

    [Fact]
    public void CameraFollowsTiltsAndWidensAsTheTruckRisesAndOnLayer10KeepsItsDepth()
    {
        GameObject truck = Truck();
        // The second camera is on layer 10, which the test name expects to keep its z of -20 while
        // the first follows.
        var views = new[] { new GameObject("Camera"), new GameObject("Camera") { layer = 10 } };
        foreach (GameObject view in views)
        {
            view.transform.position = new Vector3(0, 0, -20);
            view.transform.eulerAngles = new Vector3(10, 0, 0);
            view.AddComponent<Camera>();
            view.AddComponent<CameraFallow>()._CameraOffset = new Vector3(0, 3, -10);
        }
        Run(Step);
        truck.transform.position = new Vector3(5, 4, -2);
        Run(Step);
        Assert.Equal(new Vector3(5, 7, -8), views[0].transform.position);
        Assert.Equal(new Vector3(5, 7, -20), views[1].transform.position);
        Assert.Equal(12f, views[0].transform.eulerAngles.x);
        Assert.Equal(46f, views[0].GetComponent<Camera>().fieldOfView);
        // The height is taken once the truck stops rising.
        Run(Step);
        // MaxDistance is expected to equal the truck's height of 4.
        Assert.Equal(4f, CameraFallow._CameraFallow.MaxDistance);
    }

    [Fact]
    public void ShakeJittersTheRollThenRestoresTheRotation()
    {
        var view = new GameObject("Camera");
        CameraShake shake = view.AddComponent<CameraShake>();
        var origin = new Quaternion(0.1f, 0.2f, 0.3f, 0.9f);
        // With z at 0.3, the range below lets the roll jitter by at most 0.025 either way.
        view.transform.rotation = origin;
        // Start runs in this frame, before the coroutine begins.
        Run(Step);
        shake.StartCoroutine(shake.ShakeCamera());
        var rolls = new List<float>();
        for (int i = 0; i < 30; i++)
        {
            rolls.Add(view.transform.rotation.z);
            Engine.Frame(Step);
        }
        Assert.Contains(rolls, z => z != 0.3f);
        Assert.All(rolls, z => Assert.InRange(z, 0.275f, 0.325f));
        // After 30 frames the whole rotation must equal the original exactly, not only its z.
        Assert.Equal(origin, view.transform.rotation);
    }

    [Fact]
    public void DestroyParticleRemovesItsObjectAfterItsTime()
    {
        new GameObject("Fx").AddComponent<DestroyParticle>()._DestroyTime = 0.5f;
        Run(0.4f);
        // 0.4 s is 20 frames, short of the 0.5 s destroy time; 0.2 s more reaches 30 frames and
        // removes it.
        Assert.NotNull(GameObject.Find("Fx"));
        Run(0.2f);
        Assert.Null(GameObject.Find("Fx"));
    }

    [Fact]
    public void ExplosionPushesAndSpinsOnlyTheBodiesInRangeThenGoes()
    {
        // With the blast at the origin and radius 5, the bodies at 2 and -3 are inside it and the
        // one at 20 is outside.
        Rigidbody[] bodies = new[] { 2f, -3f, 20f }.Select(x =>
        {
            var body = new GameObject("Body");
            body.transform.position = new Vector3(x, 0, 0);
            body.AddComponent<SphereCollider>();
            return body.AddComponent<Rigidbody>();
        }).ToArray();
        Explosionscript explosion = new GameObject("Blast").AddComponent<Explosionscript>();
        explosion.radius = 5;
        explosion.power = 10;
        explosion.DestroyTime = 0.5f;
        Run(Step);
        Assert.True(bodies[0].velocity.x > 0 && bodies[1].velocity.x < 0);
        // For each body in range, spin about y is expected to be twice the spin about x, with x
        // between 1 and 4.
        Assert.All(bodies.Take(2), b => Assert.Equal(b.angularVelocity.x * 2, b.angularVelocity.y));
        Assert.All(bodies.Take(2), b => Assert.InRange(b.angularVelocity.x, 1, 4));
        Assert.Equal((Vector3.zero, Vector3.zero), (bodies[2].velocity, bodies[2].angularVelocity));
        // 26 frames take the clock past the blast's 0.5 s destroy time.
        Run(0.52f);
        Assert.Null(GameObject.Find("Blast"));
    }

    [Fact]
    public void FireworksSpawnHowmanyTimesFromTheTemplatesWithinTheSpread()
    {
        var show = new GameObject("Show");
        show.transform.position = new Vector3(0, 10, 0);
        GenerateFireWorkParticle fireworks = show.AddComponent<GenerateFireWorkParticle>();
        fireworks.FireworkPrefab = new[] { Engine.Prefab("A"), Engine.Prefab("B") };
        fireworks.HowmanyTimes = 6;
        fireworks.DelayTime = 3;
        fireworks.Width_X = 4;
        fireworks.Width_Y = 2;
        fireworks.Width_Z = 1;
        // 4 s is 200 frames, enough to cover the 3 s DelayTime over which six spawns are expected.
        Run(4);
        List<GameObject> spawns = Engine.FindAll("A(Clone)").Concat(Engine.FindAll("B(Clone)")).ToList();
        Assert.Equal(6, spawns.Count);
        // The spread is expected to be half of each width around the show: x within ±2 of 0 and y
        // within ±1 of 10.
        Assert.All(spawns, s => Assert.InRange(s.transform.position.x, -2, 2));
        Assert.All(spawns, s => Assert.InRange(s.transform.position.y, 9, 11));
        // More than one distinct x shows that positions are random rather than fixed.
        Assert.True(spawns.Select(s => s.transform.position.x).Distinct().Count() > 1);
    }

    [Fact]
    public void FireworkWaitsRisesPlaysAndGoes()
    {
        var firework = new GameObject("Firework");
        MoveTheParticle move = firework.AddComponent<MoveTheParticle>();
        move.SpeedY = 5;
        move.DelayTime = 0.2f;
        move.FireWorkEffect = firework.AddComponent<ParticleSystem>();
        // 0.1 s is within the 0.2 s DelayTime, so the firework is expected not to have moved yet.
        Run(0.1f);
        Assert.Equal(0f, firework.transform.position.y);
        Run(1);
        Assert.InRange(firework.transform.position.y, 3.8f, 4.2f);
        Assert.True(move.FireWorkEffect.isPlaying);
        Run(0.9f);
        // About 2 s in all, by which time the firework is expected to have left the scene.
        Assert.Null(GameObject.Find("Firework"));
    }

    [Fact]
    public void TextureOffsetScrollsEachFrameAndWraps()
    {
        OffSetManager offset = new GameObject("Water").AddComponent<OffSetManager>();
        offset._fSpeedX = 0.3f;
        offset._mMyMaterial = new Material();
        var xs = new List<float>();
        for (int i = 0; i < 5; i++)
        {
            Engine.Frame(Step);
            // Rounded to two places so float error from repeated adding does not break the
            // comparison; the fifth value shows the wrap back to 0.3.
            xs.Add((float)System.Math.Round(offset._mMyMaterial.mainTextureOffset.x, 2));
        }
        Assert.Equal(new[] { 0.3f, 0.6f, 0.9f, 1.2f, 0.3f }, xs);
    }

    [Fact]
    public void PickupBurstsRideOnTheTruckOnSevenCallsInEight()
    {
        GameObject truck = Truck();
        ParticleManager particles = Managers();
        // Start first, so that the truck and managers are running before the calls.
        Run(Step);
        truck.transform.position = new Vector3(5, 1, 0);
        var counts = new List<int>();
        for (int i = 0; i < 9; i++)
        {
            particles.CollectCoinFX(truck.transform.position);
            counts.Add(Engine.FindAll("_CoinCollectionPrefab(Clone)").Count);
        }
        // The eighth call is expected to spawn nothing, so nine calls leave eight bursts.
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 7, 8 }, counts);
        particles.CollectFuelFX(truck.transform.position);
        // Moving the truck after the spawns shows where the bursts stay.
        truck.transform.position = new Vector3(6, 1, 0);
        List<GameObject> bursts = Engine.FindAll("_CoinCollectionPrefab(Clone)").Concat(Engine.FindAll("_FuelCollectionPrefab(Clone)")).ToList();
        Assert.Equal(9, bursts.Count);
        Assert.All(bursts, b => Assert.Equal(new Vector3(5, 1, 0), b.transform.position));
    }

    [Fact]
    public void OneShotEffectsSpawnWithTheirOwnSoundAndTheFlipScoreRidesOnTheTruck()
    {
        GameObject truck = Truck();
        ParticleManager particles = Managers();
        Run(Step);
        particles.CarExplosion(new Vector3(1, 2, 3));
        Assert.Equal(new Vector3(1, 3, -2), GameObject.Find("_CarExplosionPrefab(Clone)").transform.position);
        Assert.Equal(new[] { "_ExplosionSound" }, Heard());
        // One frame clears the explosion sound, so Heard shows only the flip-score sound
        // afterwards.
        Run(Step);
        particles.FlipScoreParticles(new Vector3(1, 2, 3));
        Assert.Equal(new[] { "_FlipScoreSound" }, Heard());
        GameObject score = GameObject.Find("_FlipScore(Clone)");
        Assert.Equal(truck.transform, score.transform.parent);
        Assert.Equal(new Vector3(1, 4, 3), score.transform.position);
    }

    [Fact]
    public void DailyBonusScalesWithTheScreenHeight()
    {
        ParticleManager particles = Managers();
        // 384 is half the default 768, so the expected scale is 0.5; the height goes back to 768
        // straight away because nothing else resets this static.
        Screen.height = 384;
        particles.DailyBonus(Vector3.zero);
        Screen.height = 768;
        Assert.Equal(new Vector3(0.5f, 0.5f, 0.5f), GameObject.Find("_DailyBonus(Clone)").transform.localScale);
    }

    [Fact]
    public void TogglesSwitchTheMagnetAndItsScrollTheDustAndTheTrail()
    {
        ParticleManager particles = Managers();
        var magnet = new GameObject("Magnet");
        magnet.AddComponent<Renderer>();
        OffSetManager offset = magnet.AddComponent<OffSetManager>();
        offset._fSpeedX = 0.25f;
        offset._mMyMaterial = new Material();
        // During this frame Start runs and the offset makes one scroll step, to 0.25.
        Run(Step);
        particles.ActivateMagnet(false, magnet, offset);
        // Five frames with the magnet off leave the offset at 0.25.
        Run(0.1f);
        Assert.Equal((false, 0.25f), (magnet.renderer.enabled, offset._mMyMaterial.mainTextureOffset.x));
        particles.ActivateMagnet(true, magnet, offset);
        // One frame after switching on adds one more step of 0.25.
        Run(Step);
        Assert.Equal((true, 0.5f), (magnet.renderer.enabled, offset._mMyMaterial.mainTextureOffset.x));

        var dust = new GameObject("Dust");
        ParticleRenderer dustRenderer = dust.AddComponent<ParticleRenderer>();
        ParticleEmitter emitter = dust.AddComponent<ParticleEmitter>();
        particles.ActivateDust(false, dustRenderer, emitter);
        Assert.Equal((false, false), (emitter.emit, dustRenderer.enabled));
        particles.ActivateDust(true, dustRenderer, emitter);
        Assert.Equal((true, true), (emitter.emit, dustRenderer.enabled));
        TrailRenderer trail = dust.AddComponent<TrailRenderer>();
        particles.ActivateBoost(false, trail);
        Assert.False(trail.enabled);
    }
}
