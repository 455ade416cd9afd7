// The scenes of the Player, built in code with only the objects, components and Inspector values
// that the scripts look up or use. Art is a blank placeholder. The world is y up; each camera looks
// along +z, one world unit a pixel. The tests build their scenes with the same builders.
using UnityEngine;

public static class Levels
{
	/// <summary>
	/// Each builder runs from Engine.Load after the previous scene is cleared, so it makes every
	/// object of its level from nothing. Levels 2, 4 and 5 share one builder that branches on its
	/// argument. Level 3 builds no objects and only records its message as an event.
	/// </summary>
	public static void Register()
	{
		Engine.Register(0, MainMenu);
		Engine.Register(1, CarSelection);
		Engine.Register(2, () => Driving(2));
		Engine.Register(3, () => Engine.Say("level 3 is the store, which is not in this code: an empty scene"));
		Engine.Register(4, () => Driving(4));
		Engine.Register(5, () => Driving(5));
		Engine.Register(6, Farm);
	}

	/// <summary>
	/// The parent is set first, and x, y and z then go to position, which is in world space, so a
	/// child's coordinates here are absolute, not offsets from its parent.
	/// </summary>
	static GameObject Obj(string name, float x, float y, float z, GameObject parent = null)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.position = new Vector3(x, y, z);
		return g;
	}

	/// <summary>
	/// This is a collider of w by h by d centred on the object, with d defaulting to 1; these boxes
	/// are the scenes' clickable shapes, ground, walls and triggers.
	/// </summary>
	static GameObject Box(string name, float x, float y, float z, float w, float h, float d = 1, GameObject parent = null)
	{
		GameObject g = Obj(name, x, y, z, parent);
		g.AddComponent<BoxCollider>().size = new Vector3(w, h, d);
		return g;
	}

	/// <summary>
	/// Every camera stands at z -100 looking along +z, so objects at z 0 or less are in front of
	/// it, and more negative z is nearer. At one unit a pixel on the default 800 by 480 screen, a
	/// camera at (x, y) sees x-400 to x+400 and y-240 to y+240.
	/// </summary>
	static Camera Cam(string name, float x, float y, string tag = "Untagged")
	{
		GameObject g = Obj(name, x, y, -100);
		g.tag = tag;
		return g.AddComponent<Camera>();
	}

	/// <summary>
	/// The normal and active backgrounds share one blank w by h texture, so code that sizes a
	/// button from its skin's background gets w by h.
	/// </summary>
	static GUISkin Skin(string name, int w, int h)
	{
		GUISkin skin = new GUISkin { name = name };
		skin.button.normal.background = skin.button.active.background = new Texture2D(w, h) { name = name };
		return skin;
	}

	/// <summary>
	/// This deactivates the object and returns it, so a call can wrap a builder; children of a
	/// hidden object are inactive in the hierarchy too.
	/// </summary>
	static GameObject Hidden(GameObject g)
	{
		g.SetActive(false);
		return g;
	}

	// Level 0: buttons are colliders that the menu raycasts through the main camera.
	static void MainMenu()
	{
		// The MainCamera tag is what Camera.main looks for.
		Cam("Main Camera", 0, 0, "MainCamera");
		Obj("Mybutton", 0, 0, 0).AddComponent<Mybutton>();
		GameObject menu = Obj("MainMenu", 0, 0, 0);
		MainMenuSceneScript script = menu.AddComponent<MainMenuSceneScript>();
		script.Menubackground = new AudioClip { name = "menu music" };
		menu.AddComponent<AudioSource>().clip = script.Menubackground;
		script.sound_touch = GamePlaySounds.Sound_touch();
		script.PlayButton = Box("PlayButton", 0, 0, 0, 160, 80);
		script.settings = Box("settings", -340, 180, 0, 60, 60);
		// drivingstyle sits at z -1 and its two choices at -2, nearer the camera than PlayButton
		// at 0 in the same place, and all three stay inactive until drivingstyle is shown.
		script.drivingstyle = Hidden(Box("drivingstyle", 0, 0, -1, 400, 200));
		script.steering = Box("steering", -90, 0, -2, 120, 80, 1, script.drivingstyle);
		script.tilt = Box("tilt", 90, 0, -2, 120, 80, 1, script.drivingstyle);
		script.OffImage = new Sprite { name = "music off" };
		script.OnImage = new Sprite { name = "music on" };
		script.MusicButton = Box("MusicButton", 340, 180, 0, 60, 60);
		script.MusicButton.AddComponent<SpriteRenderer>().sprite = script.OffImage;
		// The exit dialog at z -3, with its answers at -4, is the nearest of the menu boxes to the
		// camera, and it stays hidden with its children until shown.
		script.exitDialog = Hidden(Box("exitDialog", 0, 0, -3, 400, 250));
		script.yesButton = Box("yesButton", -90, -60, -4, 120, 60, 1, script.exitDialog);
		script.noButton = Box("noButton", 90, -60, -4, 120, 60, 1, script.exitDialog);
		Box("Exit", -340, -180, 0, 80, 60);
		// These two carry the Button component, which raises its event on a mouse-down over its
		// own collider; Exit gets no script here.
		Box("FeedbackButton", -120, -180, 0, 120, 60).AddComponent<Button>();
		Box("MoreButton", 120, -180, 0, 120, 60).AddComponent<Button>();
	}

	// Level 1: the screen is OnGUI; the cars are the models that it swaps.
	static void CarSelection()
	{
		Cam("Main Camera", 0, 0, "MainCamera");
		GameObject screen = Obj("CarSelection", 0, 0, 0);
		screen.AddComponent<AudioSource>();
		CarSelectionSceneScript script = screen.AddComponent<CarSelectionSceneScript>();
		script.skin_button_next = Skin("next", 60, 60);
		script.skin_button_prev = Skin("prev", 60, 60);
		script.skin_button_back = Skin("back", 120, 60);
		script.skin_button_play = Skin("play", 120, 60);
		script.box_cash = new Texture2D(150, 50) { name = "box_cash" };
		script.bar_steering = new Texture2D(200, 20) { name = "bar_steering" };
		script.bar_steering_back = new Texture2D(200, 20) { name = "bar_steering_back" };
		script.bar_engine_back = new Texture2D(200, 20) { name = "bar_engine_back" };
		script.cars = new[] { Obj("bus1", 0, 0, 0), Obj("bus2", 0, 0, 0), Obj("bus3", 0, 0, 0) };
		// Of the two loading objects, only the second starts active.
		script.texture_loading = Hidden(Obj("texture_loading", 0, 0, 0));
		script.texture_loading2 = Obj("texture_loading2", 0, 0, 0);
		script.sound_touch = GamePlaySounds.Sound_touch();
	}

	// Levels 2, 4 and 5: the car on the ground with its spots; the pedals under a HUD camera far away.
	static void Driving(int level)
	{
		// The HUD camera looks at x 10000, far from the ground and car near the origin. Gas at
		// (10300, -150) is 300 right of and 150 below its centre, so it appears at pixel (700, 90)
		// from the bottom-left of 800 by 480, which is the Player's click 700 390.
		Camera hud = Cam("HUD Camera", 10000, 0);
		Box("Gas", 10300, -150, 0, 20, 20);
		Box("Break", 10150, -150, 0, 12, 12);
		GameObject gear = Obj("gear", 10300, 100, 0);
		Box("Gearlevel", 10300, 100, -1, 40, 80, 1, gear).AddComponent<Animation>();
		Obj("Gear_Base", 10300, 100, 0, gear);
		GameObject horn = Box("Horn", 9700, -150, 0, 60, 60);
		GameObject startButton = Box("button_startMoaning", 10000, -150, 0, 100, 60);
		SpriteRenderer startSprite = startButton.AddComponent<SpriteRenderer>();
		// The start button begins invisible and unclickable, with both its sprite and its collider
		// off; the parking scripts are handed the sprite.
		startSprite.enabled = false;
		startButton.GetComponent<BoxCollider>().enabled = false;
		GameObject bar = Obj("DetectionBar", 10000, 200, 0);
		GameObject temp = Obj("temp", 10000, 180, 0);

		// The ground is 1 high and centred on y 0, so its top is at 0.5; the parking boxes below
		// are 0.2 high at y 0.6, spanning 0.5 to 0.7 on that top.
		Box("Ground", 0, 0, 0, 2000, 1, 2000).tag = "Terrain";
		Box("Wall", 0, 2, -50, 40, 4, 2).tag = "Collider";
		// The two reference points share z with the first and second parking spots, at 100 and
		// 200.
		Obj("pRef", 5, 2, 100).tag = "pRef";
		Obj("pRef2", 5, 2, 200).tag = "pRef2";
		GameObject marker = Obj("UnrealisticMarker", 50, 2, -30);
		Box("Unrealistic", 50, 2, 0, 4, 4, 4).tag = "UnrealisticEffect";
		// The particle starts hidden at the effect box's position, and the marker stands 30 behind
		// it along z.
		GameObject particle = Hidden(Obj("UnrealisticParticle", 50, 2, 0));
		// BackHall must exist before the car, which finds it by name below.
		Obj("BackHall", -100, 0, 0).AddComponent<Animation>();

		// The car's box is 2 high at y 2, so its bottom is at 1, above the ground's top at 0.5.
		GameObject car = Box("Car", 0, 2, 0, 4, 2, 8);
		car.AddComponent<Rigidbody>().mass = 1500;
		car.AddComponent<AudioSource>();
		CarController controller = car.AddComponent<CarController>();
		controller.hcamera = hud;
		controller.enginePower = 500;
		controller.hornButton = horn;
		controller.hornSound = new AudioClip { name = "horn" };
		controller.crashsound = GamePlaySounds.Sound_crash();
		controller.backHall = GameObject.Find("BackHall").animation;
		controller._unrealisticTransformExcavator = marker.transform;
		controller._unrealisticParticle = particle;
		controller.wheels = new Transform[4];
		controller.tyre = new Transform[4];
		controller.frdisks = new Transform[2];
		// Wheels 0 and 1 are the pair at z 3 and the only ones given disks, and even indices sit
		// at x -2. For example, i = 3 gives x 2 and z -3.
		for (int i = 0; i < 4; i++) {
			GameObject wheel = Obj("Wheel" + i, i % 2 == 0 ? -2 : 2, 1, i < 2 ? 3 : -3, car);
			wheel.AddComponent<WheelCollider>();
			controller.wheels[i] = wheel.transform;
			// Because positions are world coordinates, tyres and disks stand at the origin, though
			// they are children of their wheel.
			controller.tyre[i] = Obj("Tyre" + i, 0, 0, 0, wheel).transform;
			if (i < 2) controller.frdisks[i] = Obj("Disk" + i, 0, 0, 0, wheel).transform;
		}
		Obj("GamePlay", 0, 0, 0).AddComponent<GamePlayScript>().car = car;
		// The Player looks up this tag before announcing a game over.
		GameObject.Find("GamePlay").tag = "GamePlay";

		// Level 5 has one spot, parking1 at z 100, watched by Counter. Levels 4 and 2 put PArking
		// in that place instead, and only level 2 adds PArking2 at z 200 with the Parking script,
		// its markers and trail.
		if (level == 5) {
			Counter counter = car.AddComponent<Counter>();
			counter.parking1 = Box("parking1", 0, 0.6f, 100, 10, 0.2f, 12);
			counter.button_startMoaning = startSprite;
			return;
		}
		Box("PArking", 0, 0.6f, 100, 10, 0.2f, 12);
		if (level == 4) {
			Parking2 parking2 = car.AddComponent<Parking2>();
			parking2.DetectionBar = bar;
			parking2.temp = temp;
			return;
		}
		Box("PArking2", 0, 0.6f, 200, 10, 0.2f, 12);
		Parking parking = car.AddComponent<Parking>();
		parking.DetectionBar = bar;
		parking.temp = temp;
		parking.parking1 = Obj("parking1", 0, 5, 100);
		// The marker over the second spot starts hidden, and the one over the first starts active.
		parking.parking2 = Hidden(Obj("parking2", 0, 5, 200));
		parking.button_startMoaning = startSprite;
		parking.trail1 = Obj("trail", 0, 0.6f, 150);
		// The trail root sits at z 150, while its three children, each with a renderer, stand at z
		// 120, 140 and 160.
		for (int i = 0; i < 3; i++)
			Obj("trail" + i, 0, 0.6f, 120 + 20 * i, parking.trail1).AddComponent<MeshRenderer>();
	}

	// Level 6: props of the farm. The buttons sit under the main camera; the animals walk far below.
	static void Farm()
	{
		Cam("Main Camera", 0, 0, "MainCamera");
		Obj("Mybutton", 0, 0, 0).AddComponent<Mybutton>();
		Box("CameraButton", 340, 180, 0, 60, 60);
		GameObject farm = Obj("Farm", 0, 0, 0);
		farm.AddComponent<Rigidbody>().isKinematic = true;
		CamerSwitch cameras = farm.AddComponent<CamerSwitch>();
		// The inside camera starts inactive, so only the main camera is live at first.
		cameras.InsideCamera = Hidden(Obj("InsideCamera", 0, 0, -100));
		cameras.InsideCamera.AddComponent<Camera>();
		cameras.hillAnimationStart = Box("HillButton", 340, 100, 0, 60, 60);
		// pivot, the water objects and the roller sit at y -500, outside the main camera's y -240
		// to 240 on the default screen.
		cameras.pivot = Obj("pivot", 0, -500, 0);
		cameras.pivot.transform.localRotation = Quaternion.Euler(0, 30, 0);
		cameras.WaterFall = Hidden(Obj("WaterFall", 100, -500, 0));
		cameras.WaterSplash = Hidden(Obj("WaterSplash", 100, -520, 0));
		cameras.rollerRol = Obj("roller", -100, -500, 0);
		cameras.rollerRol.AddComponent<Animation>().enabled = false;

		// Horse and cart sit at y -2000 and -3000, each with its own waypoints at that height, so
		// neither reaches the other's triggers.
		GameObject horse = Walker("Horse", -2000);
		waypoints horseScript = horse.AddComponent<waypoints>();
		horseScript.target = Targets("HorseWaypoint", -2000);
		GameObject cart = Walker("Cart", -3000);
		cartScript cartScript = cart.AddComponent<cartScript>();
		cartScript.target = Targets("CartWaypoint", -3000);
		cartScript.Tyres = new Transform[4];
		for (int i = 0; i < 4; i++)
			cartScript.Tyres[i] = Obj("CartTyre" + i, 0, -3000, 0, cart).transform;

		Obj("HorseDrive", 0, -4000, 0).AddComponent<horseDrive>();
		Obj("WindFan", 200, -500, 0).AddComponent<WindFanAntiClockwiseRotation>();

		pathNavigation navigation = Obj("Navigation", 0, 0, 0).AddComponent<pathNavigation>();
		// The truck is a child of the hidden garage, so it starts inactive too; the ambulance has
		// no parent and stays active.
		GameObject garage = Hidden(Obj("Garage", 0, -5000, 0));
		navigation.truck = Obj("truck", 0, -5000, 0, garage);
		navigation.Ambulance = Obj("Ambulance", 50, -5000, 0);
		for (int i = 0; i < 2; i++) {
			Obj("hurdle" + i, 20 * i, -5100, 0).tag = "hurdle";
			Obj("path" + i, 20 * i, -5200, 0).tag = "paths";
		}

		Obj("Arrow", 0, 150, 0).AddComponent<SpriteRenderer>().sprite = new Sprite { name = "arrow" };
		GameObject.Find("Arrow").AddComponent<itweenArrow>();
		Obj("MenuText", 0, 100, 0).AddComponent<SpriteRenderer>().sprite = new Sprite { name = "text" };
		GameObject.Find("MenuText").AddComponent<Mainmenutext>();
		Obj("MultiResObject", 100, -100, 0).AddComponent<MultiResGameObject>();
		GameObject sprite = Obj("MultiresolutionSprite", -100, -100, 0);
		sprite.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "sprite" };
		sprite.AddComponent<MultiresolutionObject>();
		Obj("DelAll", 0, 0, 0).AddComponent<DelAll>().isDelAllPref = true;
		Obj("Rot", 0, 0, 0).AddComponent<Rot>();
	}

	// An animal or cart: a body that sets off the waypoint triggers, and its clips.
	static GameObject Walker(string name, float y)
	{
		// The body is kinematic, since Unity sends trigger messages only when one of the pair has
		// a Rigidbody, and the waypoints have none.
		GameObject g = Box(name, 0, y, 0, 2, 2, 2);
		g.AddComponent<Rigidbody>().isKinematic = true;
		g.AddComponent<Animation>();
		return g;
	}

	// Three trigger waypoints ahead along +z; only the first is active.
	static Transform[] Targets(string name, float y)
	{
		// The waypoints stand 150, 300 and 450 along z at the walker's height, each a 20-unit
		// trigger cube; the later two start inactive.
		Transform[] targets = new Transform[3];
		for (int i = 0; i < 3; i++) {
			GameObject point = Box(name + i, 0, y, 150 * (i + 1), 20, 20, 20);
			point.GetComponent<BoxCollider>().isTrigger = true;
			point.SetActive(i == 0);
			targets[i] = point.transform;
		}
		return targets;
	}
}
