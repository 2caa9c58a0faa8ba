// Builds level 0 as the game's scene file would hold it: every object the scripts reach, with its
// components, children and the fields the inspector would set. Art and sound are blank placeholders.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Layer numbers that Host also reads, plus the helpers Build uses to lay out level 0; every object
/// is made in code, so the names given here are the names Host finds and prints.
/// </summary>
public static class Scene
{
    /// <summary>
    /// GUI screen layers; Host keys its screen names by 1 &lt;&lt; each, so they must stay distinct
    /// and below 32, and the button table below stores them as floats that are cast back.
    /// </summary>
    public const int Menu = 18, Cars = 21, Ride = 8, Pause = 23, Quit = 20, Next = 19;

    /// <summary>
    /// The parent is set before localPosition, so the position is relative to the parent, or a
    /// world position when parent is null; an object made inactive cannot be found by
    /// GameObject.Find, so Host cannot reach it by name until a script activates it.
    /// </summary>
    static GameObject Obj(string name, Transform parent, float x, float y, float z, int layer = 0, bool active = true)
    {
        var go = new GameObject(name);
        go.layer = layer;
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, z);
        go.SetActive(active);
        return go;
    }

    static T Add<T>(GameObject go) where T : Component, new() { return go.AddComponent<T>(); }

    /// <summary>
    /// Whether the box is a trigger decides what Host's hit action sends: OnTriggerEnter when
    /// either side is a trigger, OnCollisionEnter otherwise.
    /// </summary>
    static BoxCollider Box(GameObject go, bool trigger, float x, float y, float z)
    {
        var box = Add<BoxCollider>(go);
        box.isTrigger = trigger;
        box.size = new Vector3(x, y, z);
        return box;
    }

    static Rigidbody Body(GameObject go, bool kinematic)
    {
        var body = Add<Rigidbody>(go);
        body.isKinematic = kinematic;
        return body;
    }

    /// <summary>
    /// Text objects sit at local z 5; Host's screen line lists each by its object name, so these
    /// names are what a run prints.
    /// </summary>
    static TextMesh Text(string name, Transform parent, float x, float y, string text, int layer = 0, bool active = true)
    {
        var t = Add<TextMesh>(Obj(name, parent, x, y, 5, layer, active));
        t.text = text;
        return t;
    }

    static AudioClip Clip() { return new AudioClip(); }

    /// <summary>
    /// make is called for 0 to count - 1 in order, which lets a maker append to outside lists in
    /// the same order as the returned array.
    /// </summary>
    static GameObject[] Many(int count, System.Func<int, GameObject> make)
    {
        var all = new GameObject[count];
        for (int i = 0; i < count; i++) all[i] = make(i);
        return all;
    }

    public static void Build()
    {
        if (!GameObject.Find("AdmofiAndroidManager"))
            Add<AdmofiAndroidManager>(new GameObject("AdmofiAndroidManager"));
        var ads = Add<AdmofiUIManager>(new GameObject("AdmofiUIManager"));

        var shaderMover = Add<ShaderMover>(new GameObject("ShaderMover"));
        var shaderController = Obj("ShaderController", null, 0, 0, 0);
        // The Renderer must be added first: the next line reads its material to register it with
        // the ShaderController.
        Add<Renderer>(shaderController);
        Add<ShaderController>(shaderController).allMat.Add(shaderController.renderer.material);

        // The bike and what rides with it
        GameObject bikeGo = Obj("Bike", null, 0, 2.98f, 33, LayerMask.NameToLayer("BikeLayer"));
        // The bike's layer number above comes from TagManager.asset through LayerMask.NameToLayer.
        bikeGo.tag = "Player";
        Body(bikeGo, false).constraints = RigidbodyConstraints.FreezeRotation;
        Box(bikeGo, false, 2.6f, 2, 7.2f);
        Add<AudioSource>(bikeGo);
        var loco = Add<Animator>(bikeGo);
        var bike = Add<BikeFSM>(bikeGo);
        bike.loco = loco;
        bike.speed = 3000;
        bike.maxSpeed = 7500;
        bike.trackChangeSpeed = 1000;
        bike.engineSound = Clip(); bike.SpeedengineSound = Clip(); bike.crashSound = Clip(); bike.invincibleSound = Clip();
        bike.GameEndPoliceSound = Clip(); bike.CrashHitSound = Clip();
        bike.RadioSounds = new AudioClip[10];
        for (int i = 0; i < 10; i++) bike.RadioSounds[i] = Clip();
        // Five cars ride as inactive children of the bike; each gets a front tyre at local z 2 and
        // a rear one at -2, and fronts collects front tyres in car order, so F1CarFrontTyres[2] is
        // the front tyre of CarstoRide[2].
        var fronts = new List<GameObject>();
        bike.CarstoRide = Many(5, i =>
        {
            GameObject car = Obj("Car" + i, bikeGo.transform, 0, 0, 0, 0, false);
            Add<Renderer>(car);
            Add<FloatingObj>(car).fsm = bike;
            for (int t = 0; t < 2; t++)
            {
                GameObject tyre = Obj(t == 0 ? "FrontTyre" : "RearTyre", car.transform, 0, -0.5f, t == 0 ? 2 : -2);
                var tyres = Add<F1CarTyres>(tyre);
                tyres.car = bike;
                tyres.FrontTyre = t == 0;
                if (t == 0) fronts.Add(tyre);
            }
            return car;
        });
        bike.F1CarFrontTyres = fronts.ToArray();
        bike.HiSpeedParticleEffect = Obj("HiSpeedEffect", bikeGo.transform, 0, 0, 5, 0, false);
        Add<ParticleSystem>(bike.HiSpeedParticleEffect);
        bike.ShieldInvEffect = Obj("Shield", bikeGo.transform, 0, 0, 0, 0, false);
        bike.smoke = Obj("Smoke", bikeGo.transform, 0, 0, -4);
        bike.explosion = Obj("BikeExplosion", bikeGo.transform, 0, 0, 0, 0, false);
        GameObject playerMagnet = Obj("PlayerMagnet", bikeGo.transform, 0, 2, 0, 0, false);
        Add<OnPlayerMagnet>(playerMagnet);
        // The walls are a root object at the bike's starting z of 33, not a child of the bike,
        // with its two sides at x -7.5 and 7.5.
        bike.Walls = Obj("Walls", null, 0, 0, 33).transform;
        Obj("WallLeft", bike.Walls, -7.5f, 0, 0);
        Obj("WallRight", bike.Walls, 7.5f, 0, 0);

        GameObject closeGo = Obj("CloseSensor", bikeGo.transform, 0, 0, -3);
        // A trigger 8 wide at local z -3 from the bike.
        Box(closeGo, true, 8, 2, 1);
        var close = Add<CloseSensor>(closeGo);
        close.fsm = bike;
        close.HornSound = Clip();
        // These four texts are inactive root objects, so they stay out of the screen line until a
        // script shows them.
        close.Idiot = Text("Idiot", null, 0, 4, "Idiot", 0, false).gameObject;
        close.Stupid = Text("Stupid", null, 0, 4, "Stupid", 0, false).gameObject;
        close.Hey = Text("Hey", null, 0, 4, "Hey", 0, false).gameObject;
        close.WatchIt = Text("WatchIt", null, 0, 4, "Watch it", 0, false).gameObject;
        // A trigger 20 wide at local z -20 from the bike, wired to the VehicleManager made below.
        GameObject endGo = Obj("EndTrigger", bikeGo.transform, 0, 0, -20);
        Box(endGo, true, 20, 4, 1);
        var endTrigger = Add<EndTrigger>(endGo);

        GameObject cameraGo = Obj("MainCamera", null, 0, 64, -41);
        // The MainCamera tag is what Camera.main looks up.
        cameraGo.tag = "MainCamera";
        Add<Camera>(cameraGo).fieldOfView = 50;
        var chase = Add<BikeCamera>(cameraGo);
        chase.target = bikeGo.transform;
        chase.bike = bike;
        chase.sky = Obj("Sky", cameraGo.transform, 0, 0, 500);
        Add<Renderer>(chase.sky);
        Add<ScrollingUVs>(chase.sky);

        // Traffic and pickups
        GameObject managers = new GameObject("VehicleManager");
        // VehicleManager and TrackManager share this one object.
        var vm = Add<VehicleManager>(managers);
        var tracks = Add<TrackManager>(managers);
        endTrigger.vehicleManager = vm;
        vm.playerBike = bikeGo;
        vm.trafficDensity = 8;
        // Three times trafficDensity: the placement draws until it finds a free vehicle.
        string[] traffic = { "Police1", "Police2", "Police3", "Police4", "CivicBlue", "CivicRed", "CivicWhite", "CivicGreen",
            "CivicBlack", "CivicSilver", "TruckBlack", "TruckBlue", "TruckBlueWhite", "TruckBlackMeroon", "TruckRed",
            "TruckRedWhite", "TruckYellow", "MiniTruck1", "MiniTruck2", "MiniTruck3", "MiniTruck4", "MiniTruck5",
            "MiniTruck6", "MiniTruck7" };
        // Each traffic vehicle starts active at x -20, 20 apart in z: index 0 at z -100, index 23
        // at z -560.
        for (int i = 0; i < traffic.Length; i++)
            vm.vehicles.Add(Vehicle(traffic[i], vm, bike, -20, -100 - 20 * i, false).gameObject);
        // The chase police is kept out of vm.vehicles; Vehicle leaves it active, so it is switched
        // off here, and its speed of 4000 replaces the 2000 that Vehicle gives any Police tag.
        var policeRef = Vehicle("ChasePolice", vm, bike, 0, -200, false);
        policeRef.gameObject.SetActive(false);
        policeRef.carSpeed = 4000;
        bike.Police_ref = policeRef;

        // Two coin groups of five, at z 150 and 400.
        vm.pickup = Coins("Coins1", 150);
        vm.pickup1 = Coins("Coins2", 400);
        vm.Magnet = Obj("Magnet", null, 0, 2.98f, 600);
        vm.InvinciblePickUp = Obj("InvincibleBox", null, 2, 2.98f, 800);
        // Magnet and invincibility box share one sensor type; PickUpBox is true only for the
        // InvincibleBox.
        foreach (GameObject pickup in new[] { vm.Magnet, vm.InvinciblePickUp })
        {
            Box(pickup, true, 2, 2, 2);
            var sensor = Add<MagnetSensor>(pickup);
            sensor.vm = vm;
            sensor.OnPlayerMagnet = playerMagnet;
            sensor.MagnetPickSound = Clip();
            sensor.PickUpBox = pickup == vm.InvinciblePickUp;
        }

        var roadMaterials = new List<Material>();
        // Four tracks A to D: z is 0 for A, 512 for B and -1000 * i for the rest, so C sits at
        // -2000 and D at -3000; each has a trigger at local z 200 and an end point at 256.
        GameObject[] trackObjects = Many(4, i =>
        {
            string letter = "ABCD".Substring(i, 1);
            GameObject track = Obj("Track_" + letter, null, 0, 0.5f, i == 0 ? 0 : i == 1 ? 512 : -1000 * i);
            roadMaterials.Add(Add<Renderer>(track).material);
            GameObject sensorGo = Obj("NextTrackSensor", track.transform, 0, 0, 200);
            Box(sensorGo, true, 20, 10, 1);
            var sensor = Add<NextTrackSensor>(sensorGo);
            sensor.manager = tracks;
            // Track i gets state i + 1, so A gets 1 and D gets 4; the value 0 is given to none.
            sensor.track = (NextTrackSensor.TrackState)(i + 1);
            sensor.endPoint = Obj("EndPoint", track.transform, 0, 0, 256).transform;
            return track;
        });
        tracks.track_A = trackObjects[0]; tracks.track_B = trackObjects[1];
        tracks.track_C = trackObjects[2]; tracks.track_D = trackObjects[3];
        // Twelve patches, all parked at z -5000.
        tracks.PatchWorlds = Many(12, i => Obj("Patch" + i, null, 0, 0, -5000));
        // The four road materials go to the ShaderMover; the ShaderController's material was
        // registered earlier.
        shaderMover.allMat.AddRange(roadMaterials);
        GameObject road = Obj("RoadLines", null, 0, 0.6f, 0);
        Add<Renderer>(road);
        Add<UVSCROOLING>(road);

        var environment = Add<EnvironmentManager>(new GameObject("Environment"));
        // Three terrain pieces 2900 apart (z 0, 2900, 5800), each with a 40-wide trigger at local
        // z 1500 and terrain value i + 1.
        environment.terrainSensors = new NextTerrainSensor[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject piece = Obj("Terrain" + i, null, 0, 0, 2900 * i);
            GameObject sensorGo = Obj("TerrainSensor", piece.transform, 0, 0, 1500);
            Box(sensorGo, true, 40, 10, 1);
            var sensor = environment.terrainSensors[i] = Add<NextTerrainSensor>(sensorGo);
            sensor.envMngr = environment;
            sensor.terrain = (EnvironmentTerrain)(i + 1);
        }

        // Gas station with its road block
        GameObject station = Obj("GasStation", null, 0, 0, 0);
        // The station object carries both the trigger box and the GasFillerSensor.
        Box(station, true, 20, 10, 2);
        var fill = Add<GasFillManager>(new GameObject("GasFillManager"));
        fill.GasFillObject = station;
        var filler = Add<GasFillerSensor>(station);
        filler.gfm = fill;
        filler.textures = new[] { new Texture(), new Texture() };
        filler.Gas = new Material();
        filler.light = Add<Light>(Obj("GasLight", station.transform, 0, 5, 0));
        filler.GasPointReachSound = Clip();
        // Both road-block vehicles are blockers, so Vehicle makes them inactive and tags them
        // Police; they sit at x -3.5 and 3.5, z -300.
        filler.vehicleLeft = Vehicle("RoadBlockLeft", vm, bike, -3.5f, -300, true).gameObject;
        filler.vehicleRight = Vehicle("RoadBlockRight", vm, bike, 3.5f, -300, true).gameObject;

        // The GUI camera and its screens
        GameObject guiGo = Obj("GameGUI", null, 0, 1000, 0);
        // The stub camera's cullingMask starts at -1, so Host prints -1 as the screen until a
        // script sets a single screen layer.
        var guiCamera = Add<Camera>(guiGo);
        Add<AudioSource>(guiGo);
        var gui = Add<GameGUIFSM>(guiGo);
        Transform ui = guiGo.transform;
        fill.fsm = gui;
        gui.bike = bike;
        gui.sm = shaderMover;
        gui.AddManager = ads;
        gui.GasCount = 1500;
        gui.carUnlockScore = 15000;
        gui.blastSound = Clip(); gui.buttonClip = Clip(); gui.FirstBulletLaunchSound = Clip();
        gui.AllUnitsRespondSound = Clip(); gui.Horn = Clip();
        gui.GasNillSound = Add<AudioSource>(Obj("GasNillSound", ui, 0, 0, 0));
        gui.PoliceHitMesh = new Mesh();
        gui.CheckPoint = Obj("CheckPoint", null, 0, 0, 2900);

        // Five selectable cars on the Cars layer, all inactive.
        gui.carsToSelect = Many(5, i => Obj("SelectCar" + i, ui, 0, 0, 0, Cars, false));
        gui.Base = Obj("Base", ui, 0, -1, 6, Cars).transform;
        gui.Lock = Text("Lock", ui, 0, 0, "Lock", Cars, false).gameObject;
        gui.UnlockText = Text("UnlockText", ui, 0, -2, "", Cars);
        gui.TotalCoinsCarScreen = Text("TotalCoinsCarScreen", ui, 2, 3.5f, "", Cars);

        // Children of InGameUI are placed relative to it, and it already sits at z 5.
        GameObject inGame = Obj("InGameUI", ui, 0, 0, 5, Ride);
        gui.InGame_UI = inGame;
        gui.scoreText = Text("Score", inGame.transform, 0, 4.5f, "", Ride);
        gui.GasBG = Obj("GasBG", inGame.transform, -2, 4, 0, Ride);
        gui.GasText = Text("GasText", gui.GasBG.transform, 0, 0, "", Ride);
        gui.GasRefill = Obj("GasBar", inGame.transform, -2, 3.6f, 5, Ride);
        gui.CoinsAtBuyGas = Obj("CoinsHud", inGame.transform, 2, 4, 0, Ride);
        gui.CoinsCollectedText = Text("Coins", gui.CoinsAtBuyGas.transform, 0, 0, "0", Ride);
        // Both the TextMesh and its object are kept; the object starts inactive with empty text,
        // so it only shows once activated and filled.
        gui.TapToSpeedText = Text("TapToSpeed", inGame.transform, 0, 1, "", Ride, false);
        gui.TapToSpeed = gui.TapToSpeedText.gameObject;
        gui.DonotShootText = Text("DonotShoot", inGame.transform, 0, 2, "", Ride, false);
        gui.DonotShoot = gui.DonotShootText.gameObject;
        GameObject shootArea = Obj("ShootArea", inGame.transform, 2.2f, -2.5f, -1, Ride);
        // ShootArea is tagged Shoot and has a solid, non-trigger collider.
        shootArea.tag = "Shoot";
        Box(shootArea, false, 1, 1, 0.2f);

        gui.currentScoreBG = Obj("CurrentScoreBG", ui, 0, 2, 5, Ride);
        gui.currentScoreMesh = Text("CurrentScore", gui.currentScoreBG.transform, 0, 0, "", Ride);
        gui.highScoreBG = Obj("HiScoreBG", ui, 0, 1.3f, 5, Ride);
        gui.hightScoreMesh = Text("HiScore", gui.highScoreBG.transform, 0, 0, "", Ride);
        gui.newScoreBG = Text("NewHiScore", ui, 1.5f, 1.3f, "New Hi Score", Ride).gameObject;
        gui.currentCoinseBG = Obj("RunCoinsBG", ui, 0, 0.6f, 5, Ride);
        gui.currentCoinsMesh = Text("RunCoins", gui.currentCoinseBG.transform, 0, 0, "", Ride);
        gui.TotalCoinseBG = Obj("TotalCoinsBG", ui, 0, -0.1f, 5, Ride);
        gui.TotalCoinsMesh = Text("TotalCoins", gui.TotalCoinseBG.transform, 0, 0, "", Ride);
        gui.GlowUI = Obj("Glow", ui, 0, 0, 5, Ride, false);
        gui.GlowUIEndScreen = Obj("EndGlow", ui, 0, 0, 5, Ride, false);

        // The buy-gas panel starts inactive; buttons from BuyGas to Skip in the enum's order are
        // parented to it below, so they follow its state.
        gui.BuyGas = Obj("BuyGasPanel", ui, 0, 0, 5, Ride, false);
        gui.BuyGasText = Text("BuyGasText", gui.BuyGas.transform, 0, 1, "", Ride);
        gui.BuyGasCoinText = Text("BuyGasPrice", gui.BuyGas.transform, 0, 0, "", Ride);
        gui.TotalCoinsAtBuyGasText = Text("BuyGasCoins", gui.BuyGas.transform, 0, -0.6f, "", Ride);
        Text("QuitText", ui, 0, 1, "Quit?", Quit);

        var buttons = new Dictionary<UIButtonTests.UIButtonType, GameObject>();
        // Each entry is { layer, x, y } for one button; the layer is stored as a float and cast
        // back to int when the button is made.
        var places = new Dictionary<UIButtonTests.UIButtonType, float[]>
        {
            { UIButtonTests.UIButtonType.Play, new float[] { Menu, 0, 1 } },
            { UIButtonTests.UIButtonType.MoreGames, new float[] { Menu, 0, -1 } },
            { UIButtonTests.UIButtonType.MoveLeft, new float[] { Cars, -2, -3 } },
            { UIButtonTests.UIButtonType.MoveRight, new float[] { Cars, 2, -3 } },
            { UIButtonTests.UIButtonType.OK, new float[] { Cars, 0, -3 } },
            { UIButtonTests.UIButtonType.Pause, new float[] { Ride, 2.4f, 4.5f } },
            { UIButtonTests.UIButtonType.Banana, new float[] { Ride, 2.2f, -4 } },
            { UIButtonTests.UIButtonType.Touch, new float[] { Ride, -2.2f, -4 } },
            { UIButtonTests.UIButtonType.Jump, new float[] { Ride, 0, -4 } },
            { UIButtonTests.UIButtonType.Right, new float[] { Ride, 1.1f, -4.6f } },
            { UIButtonTests.UIButtonType.Left, new float[] { Ride, -1.1f, -4.6f } },
            { UIButtonTests.UIButtonType.Restart, new float[] { Ride, -2, -4 } },
            { UIButtonTests.UIButtonType.Home, new float[] { Ride, 0, -4 } },
            { UIButtonTests.UIButtonType.Car, new float[] { Ride, 2, -4 } },
            { UIButtonTests.UIButtonType.Next, new float[] { Ride, 0, -5 } },
            { UIButtonTests.UIButtonType.BuyGas, new float[] { Ride, -1, -1.5f } },
            { UIButtonTests.UIButtonType.Skip, new float[] { Ride, 1, -1.5f } },
            { UIButtonTests.UIButtonType.Resume, new float[] { Pause, 0, 1 } },
            { UIButtonTests.UIButtonType.PauseHome, new float[] { Pause, 0, 0 } },
            { UIButtonTests.UIButtonType.PauseReplay, new float[] { Pause, 0, -1 } },
            { UIButtonTests.UIButtonType.QuitYes, new float[] { Quit, -1, 0 } },
            { UIButtonTests.UIButtonType.QuitNo, new float[] { Quit, 1, 0 } },
        };
        foreach (var place in places)
        {
            UIButtonTests.UIButtonType type = place.Key;
            // Parent rule, checked in order: types from BuyGas to Skip go under the buy-gas panel;
            // Restart, Home, Car and Next under the current-score panel; any other type up to
            // Banana, except Resume, under InGameUI; the rest straight under the GUI root.
            Transform parent = type >= UIButtonTests.UIButtonType.BuyGas && type <= UIButtonTests.UIButtonType.Skip ? gui.BuyGas.transform
                : type == UIButtonTests.UIButtonType.Restart || type == UIButtonTests.UIButtonType.Home || type == UIButtonTests.UIButtonType.Car
                || type == UIButtonTests.UIButtonType.Next ? gui.currentScoreBG.transform
                : type <= UIButtonTests.UIButtonType.Banana && type != UIButtonTests.UIButtonType.Resume ? inGame.transform : ui;
            // Only buttons parented straight to the GUI root get z 5, matching the panels that
            // hold the rest; Resume alone starts inactive.
            GameObject button = Obj(type.ToString(), parent, place.Value[1], place.Value[2], parent == ui ? 5 : 0, (int)place.Value[0],
                type != UIButtonTests.UIButtonType.Resume);
            // Host taps a button only while this collider is enabled and the button's layer is
            // shown.
            Box(button, false, 1, 0.6f, 0.2f);
            Add<Renderer>(button);
            var b = Add<UIButtonTests>(button);
            b.button = type;
            // Only the Touch button has UI set; Play and MoreGames alone get the GlowUI tag.
            b.UI = type == UIButtonTests.UIButtonType.Touch;
            if (type == UIButtonTests.UIButtonType.Play || type == UIButtonTests.UIButtonType.MoreGames) button.tag = "GlowUI";
            b.fsm = gui;
            b.bikefsm = bike;
            buttons[type] = button;
        }
        // These four colliders start disabled, so tapping Banana, Pause, Resume or Touch reports
        // "not on screen" until a script enables them.
        gui.uiElements = new[] { buttons[UIButtonTests.UIButtonType.Banana].collider as BoxCollider,
            buttons[UIButtonTests.UIButtonType.Pause].collider as BoxCollider,
            buttons[UIButtonTests.UIButtonType.Resume].collider as BoxCollider,
            buttons[UIButtonTests.UIButtonType.Touch].collider as BoxCollider };
        foreach (BoxCollider element in gui.uiElements) element.enabled = false;
        gui.SelcctiobButtons = new[] { buttons[UIButtonTests.UIButtonType.MoveLeft], buttons[UIButtonTests.UIButtonType.MoveRight],
            buttons[UIButtonTests.UIButtonType.OK] };
        gui.GlowUIEndScreenComp = new[] { buttons[UIButtonTests.UIButtonType.Restart], buttons[UIButtonTests.UIButtonType.Home],
            buttons[UIButtonTests.UIButtonType.Car] };

        // Pools, effects and chunk prefabs
        gui.Missile = Bullet("Missile", bike);
        // One missile and 13 bullets, each inactive on the Bullet layer from TagManager.asset.
        gui.Missilescollection = Many(13, i => Bullet("Bullet", bike));
        // Five inactive gas cans, using the same CoinSensor as coins but with GasCan set.
        gui.GasCans = Many(5, i =>
        {
            GameObject can = Obj("GasCan", null, 0, 1.2f, 0, 0, false);
            Box(can, true, 2, 5, 5);
            Add<Renderer>(can);
            var sensor = Add<CoinSensor>(can);
            sensor.GasCan = true;
            sensor.coinPickSound = Clip();
            sensor.CoinPickEffect = Obj("GasCanEffect", can.transform, 0, 0, 0, 0, false);
            return can;
        });
        gui.VehicleExploreEffect = Obj("Explosion", null, 0, 0, 0, 0, false);
        gui.Vehicle_Go_ExploreEffect = Obj("ExplosionGo", null, 0, 0, 0, 0, false);
        gui.VehicleExploreTexture = new Texture();
        gui.PoliceVehicleExploreTexture = new Texture();
        gui.OffsetPoliceChukPoschild = new List<Vector3>();
        // Ten inactive police chunk sets, while the three vehicle chunk sets below start active;
        // Chunks uses its flag as the active state.
        gui.ChunksPolice = Many(10, i => Chunks("PoliceChunks", false));
        gui.Vees = Many(10, i => Obj("Vee", null, 0, 0.2f, 0, 0, false));
        gui.VeeGos = Many(10, i => Obj("VeeGo", null, 0, 0.2f, 0, 0, false));
        gui.VehicleExploreChunksAll = new[] { Chunks("TruckChunks", true), Chunks("MiniTruckChunks", true), Chunks("CivicChunks", true) };
        gui.VehicleExploreTexturesAll = new Texture[8];
        for (int i = 0; i < 8; i++) gui.VehicleExploreTexturesAll[i] = new Texture();

        // A kinematic peel with a solid collider at z 40, seven ahead of the bike's start at 33.
        GameObject banana = Obj("BananaPeel", null, 0, 1, 40);
        Body(banana, true);
        Box(banana, false, 1, 0.5f, 1);
        var peel = Add<BananaPeel>(banana);
        peel.vehicleManager = vm;
        peel.Gotcha = Text("Gotcha", null, 0, 3, "Gotcha", 0, false).gameObject;

        // Look and feel
        GameObject menuCar = Obj("MenuCar", ui, 0, 2.5f, 5, Menu);
        Add<CarMovement>(menuCar);
        var rotator = Add<CarRotator>(menuCar);
        rotator.CanRotate = true;
        rotator.RotationSpeed = 10;
        Add<resolution>(Obj("MenuPanel", ui, 0, 0, 7, Menu));
        Add<LoadingScreenResolution>(Obj("LoadingBar", ui, 0, -4.5f, 7, Menu));
        Add<OtherScreenResolution>(Obj("OtherPanel", ui, 0, 0, 7, Pause));
        GameObject tests = new GameObject("TestObjects");
        Add<CodeTest>(tests);
        Add<TestScript>(tests);
        // myGo points back at the TestObjects object itself.
        Add<TestTemp>(tests).myGo = tests;
        Add<TestToolBar>(tests);
        Add<GizmoDraw>(tests);
    }

    /// <summary>
    /// Road vehicles go on ObstacleLayer and start active unless they are blockers.
    /// </summary>
    static Vehicle Vehicle(string name, VehicleManager vm, BikeFSM bike, float x, float z, bool blocker)
    {
        GameObject go = Obj(name, null, x, 0, z, LayerMask.NameToLayer("ObstacleLayer"), !blocker);
        // Tag rule: blockers and any name containing Police get Police, then the Civic and Truck
        // prefixes are checked; anything else is MiniTruck, so MiniTruck3, which contains Truck
        // but does not start with it, gets MiniTruck.
        go.tag = blocker || name.Contains("Police") ? "Police" : name.StartsWith("Civic") ? "Civic"
            : name.StartsWith("Truck") ? "Truck" : "MiniTruck";
        // Kinematic, with height and rotation frozen.
        Body(go, true).constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation;
        Box(go, false, 2.4f, 2, 5);
        var v = Add<Vehicle>(go);
        v.vm = vm;
        v.Blocker = blocker;
        // Bigger is true only for Truck; speeds are 2000 for Police, 1200 for Truck and 1500 for
        // Civic and MiniTruck.
        v.Bigger = go.tag == "Truck";
        v.carSpeed = go.tag == "Police" ? 2000 : go.tag == "Truck" ? 1200 : 1500;
        // The visible body is a child holding the renderer and a blank mesh.
        GameObject body = Obj("Body", go.transform, 0, 0, 0);
        v.rendrer = Add<Renderer>(body);
        Add<MeshFilter>(body).mesh = new Mesh();
        v.BlinkLeft = Obj("BlinkLeft", go.transform, -1, 0.5f, 2.5f, 0, false);
        v.BlinkRight = Obj("BlinkRight", go.transform, 1, 0.5f, 2.5f, 0, false);
        v.BlueLight = Obj("BlueLight", go.transform, -0.5f, 1.2f, 0, 0, false);
        v.RedeLight = Obj("RedeLight", go.transform, 0.5f, 1.2f, 0, 0, false);
        // An inactive trigger 12 wide at local z -30 from the vehicle, pointing at the bike as its
        // player.
        GameObject sensorGo = Obj("LaneCrossSensor", go.transform, 0, 0, -30, 0, false);
        Box(sensorGo, true, 12, 4, 1);
        Add<LaneCrossSensor>(sensorGo).player = bike;
        v.CrossLaneObject = sensorGo;
        return v;
    }

    static GameObject Coins(string name, float z)
    {
        // Five coins 6 apart inside the group at local z 0 to 24, so Coins1 spans z 150 to 174;
        // each box is shifted 3 back from its coin.
        GameObject group = Obj(name, null, 0, 1.2f, z);
        for (int i = 0; i < 5; i++)
        {
            GameObject coin = Obj("Coin" + i, group.transform, 0, 0, 6 * i);
            BoxCollider box = Box(coin, true, 2, 5, 5);
            box.center = new Vector3(0, 0, -3);
            Add<Renderer>(coin);
            var sensor = Add<CoinSensor>(coin);
            sensor.coinPickSound = Clip();
            // Each coin's pick effect is an inactive root object, not a child of the coin.
            sensor.CoinPickEffect = Obj("CoinEffect", null, 0, 0, 0, 0, false);
        }
        return group;
    }

    static GameObject Bullet(string name, BikeFSM bike)
    {
        // Bullets start inactive, with speed 200 and a trail child that is also inactive.
        GameObject go = Obj(name, null, 0, 1, 0, LayerMask.NameToLayer("Bullet"), false);
        Body(go, true);
        Box(go, false, 0.3f, 0.3f, 1);
        var bullet = Add<Bullet>(go);
        bullet.speed = 200;
        bullet.player_ref = bike;
        bullet.LaunchSound = Clip();
        bullet.trailL = Obj("Trail", go.transform, 0, 0, -1, 0, false);
        return go;
    }

    static GameObject Chunks(string name, bool prefab)
    {
        // The group sits far below and behind the road, at y -100 and z -1000; prefab decides
        // whether it starts active.
        GameObject go = Obj(name, null, 0, -100, -1000, 0, prefab);
        foreach (string part in new[] { "Main", "Door", "Wheel" })
        {
            // Part x offsets come from name length minus 4: Main and Door at 0, Wheel at 1.
            GameObject chunk = Obj(part, go.transform, part.Length - 4, 0, 0);
            Add<Renderer>(chunk);
            Body(chunk, true);
        }
        return go;
    }
}
