// What a Unity project's settings, assets and scene files would hold, built in code since neither the
// engine nor the scene files are here: the layer names, the House0 asset, and the levels MainMenu,
// House0, House0Cinematic and TestList. Art is blank: meshes and clips are empty placeholders with names.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Register has to run before the first level load, since Engine knows a level only once AddLevel
/// has named it. House0 is made when the class is first used, so Register's lambdas and every load
/// of House0 share that one asset.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// These are layer numbers for GameObject.layer. The masks below set bit n for layer n, so
	/// Walls alone is 1 &lt;&lt; 10 = 1024.
	/// </summary>
	public const int PlayerLayer = 8, PawLayer = 9, WallLayer = 10, PhysObjLayer = 11;

	/// <summary>The House asset, loaded once for the run as the engine loads assets.</summary>
	public static House House0 = MakeHouse();

	static bool registered;

	public static void Register()
	{
		// A second call does nothing, so no level or layer name is added twice.
		if (registered) return;
		registered = true;
		Engine.NameLayer(0, "Default");
		Engine.NameLayer(PlayerLayer, "Player");
		Engine.NameLayer(PawLayer, "Paw");
		Engine.NameLayer(WallLayer, "Walls");
		Engine.NameLayer(PhysObjLayer, "PhysObj");
		// The main menu is not in this code: its level holds the LevelSpec, and the example's level select stands in for it.
		Engine.AddLevel("MainMenu", () => Add<LevelSpec>(Obj("LevelSpec")).levels = new[] { House0 });
		// BuildHouse runs on every load of House0, so each load gets fresh objects while the
		// House0 asset, and with it the rooms' unlock flags, carries over.
		Engine.AddLevel("House0", BuildHouse);
		Engine.AddLevel("House0Cinematic", () =>
		{
			Add<StartIntroCinematic>(Obj("IntroCinematic"));
			GameObject camera = Obj("CinematicCamera", null, 0, 1.5f, -3);
			Add<Camera>(camera);
			Add<SmoothMouseLook>(camera);
		});
		Engine.AddLevel("TestList", () => Add<TestList>(Obj("TestList")));
	}

	public static House MakeHouse()
	{
		// names lists the six room holders that BuildHouse creates; Garage and the House each take
		// the whole list.
		string[] names = { "Litterbox", "Kitchen", "Bedroom", "Office", "Attic", "Garage" };
		// Litterbox has no goal and can't be won, so Kitchen, the first room with one, is unlocked too.
		Room[] rooms = {
			new Room("Litterbox", new GameMode(0), new[] { "Litterbox" }, "Spawn1", true, new[] { true, true }),
			new Room("Kitchen", new GameMode(1, true, 60, 500), new[] { "Litterbox", "Kitchen", "Bedroom" }, "Spawn2", true, new[] { false, true }),
			new Room("Bedroom", new GameMode(2, false, 0, new List<string> { "Bedding", "Clothing" }, 0) { targetNum = 2 },
				new[] { "Litterbox", "Bedroom" }, "Spawn1", false, new[] { true, false }),
			new Room("Office", new GameMode(2, true, 90, new List<string> { "Book", "Alarm Clock" }, 1) { targetNum = 2 },
				new[] { "Litterbox", "Office" }, "Spawn1", false, new[] { false, false }),
			new Room("Attic", new GameMode(2, false, 0, 3), new[] { "Kitchen", "Attic" }, "Spawn2", false, new[] { true, true }),
			new Room("Garage", new GameMode(3), names, "Spawn1", false, new[] { false, false })
		};
		// Every time trial starts locked, whatever the Room constructor set.
		foreach (Room room in rooms) room.timeTrialUnlocked = false;
		return new House("House0", "House0", names, 2, rooms);
	}

	static void BuildHouse()
	{
		// Scaled to 0.1 high and centred 0.05 below the origin, a unit box spans y from -0.1 to 0,
		// which puts the floor's top at ground level.
		GameObject floor = Obj("Floor", null, 0, -0.05f, 0, "Floor");
		floor.transform.localScale = new Vector3(20, 0.1f, 20);
		Add<BoxCollider>(floor);
		Box("Wall", WallLayer, new Vector3(-2, 1, 2), new Vector3(0.2f, 2, 4));
		Box("Table", 0, new Vector3(2, 0.6f, -1.5f), new Vector3(1.5f, 0.1f, 1));
		Obj("Spawn1", null, 0, 0.5f, 0);
		Obj("Spawn2", null, 3, 0.5f, 0);
		GameObject doors = Obj("Doors");
		// Door1 and Door2 go under Doors at (6, 1, 2) and (6, 1, 4). Each has a DoorHinged child
		// at its own origin, and that child holds the Rigidbody.
		for (int i = 1; i <= 2; i++) Add<Rigidbody>(Obj("DoorHinged", Obj("Door" + i, doors, 6, 1, i * 2)));

		// There is one holder per room name, each at the origin, so each Thing's position below is
		// also its world position.
		GameObject litterbox = Obj("Litterbox"), kitchen = Obj("Kitchen"), bedroom = Obj("Bedroom");
		GameObject office = Obj("Office"), attic = Obj("Attic"), garage = Obj("Garage");
		Thing(litterbox, "Yarn", objTypeNames.Toy, 0.2f, new Vector3(1, 0.2f, 2));
		Thing(litterbox, "Book", objTypeNames.Office, 1, new Vector3(0, 0.9f, 3));
		Thing(litterbox, "Alarm Clock", objTypeNames.Electronics, 0.5f, new Vector3(-1, 2.4f, 3));
		PhysObjProperties mug = Thing(kitchen, "Mug", objTypeNames.Kitchen, 0.3f, new Vector3(3, 1, 2));
		mug.isBreakable = true;
		mug.breakPieces = Obj("MugPieces");
		// The pieces sit at x = -0.1 and x = 0.1 under MugPieces. MakePrefab then takes the whole
		// group out of the scene, so the pieces exist only in copies made from it.
		for (int i = 0; i < 2; i++) Add<Rigidbody>(Obj("Piece" + (i + 1), mug.breakPieces, i * 0.2f - 0.1f, 0, 0));
		Engine.MakePrefab(mug.breakPieces);
		Thing(kitchen, "Plate", objTypeNames.Kitchen, 0.5f, new Vector3(3.5f, 1.2f, 2));
		Thing(kitchen, "Toaster", objTypeNames.Appliance, 2, new Vector3(4, 1, 3));
		Thing(bedroom, "Pillow", objTypeNames.Bedding, 0.5f, new Vector3(-3, 0.6f, 2));
		Thing(bedroom, "Lamp", objTypeNames.Electronics, 1.5f, new Vector3(-3.5f, 1.2f, 3));
		Thing(bedroom, "Sock", objTypeNames.Clothing, 0.1f, new Vector3(-4, 0.1f, 1));
		Thing(office, "Laptop", objTypeNames.Electronics, 2, new Vector3(2, 0.8f, -3));
		Thing(office, "Stapler", objTypeNames.Office, 0.4f, new Vector3(2.5f, 0.8f, -3));
		Thing(attic, "Puzzle", objTypeNames.Games, 0.5f, new Vector3(-2, 2.2f, -3));
		Thing(attic, "Radio", objTypeNames.Electronics, 1, new Vector3(-2.5f, 2.2f, -3));
		Thing(garage, "Can", objTypeNames.Trash, 0.2f, new Vector3(5, 0.3f, -4));

		LaserPointerLook laser = Add<LaserPointerLook>(Obj("LaserPointer", null, 0, 2.5f, -4));
		laser.targetList = new List<GameObject>();
		for (int i = 1; i <= 3; i++)
		{
			// For i = 1 to 3, the targets land at x = -1, 0, 1 and z = 2, 3, 4, and targetList
			// keeps them in that order.
			GameObject target = Trigger("LaserTarget" + i, new Vector3(i - 2, 0.05f, 1 + i));
			Add<SwitchLaserTarget>(target);
			laser.targetList.Add(target);
		}
		Add<Sunbathing>(Trigger("SunPatch", new Vector3(1, 0.05f, -3)));
		Add<InsideBox>(Trigger("CatBox", new Vector3(-1, 0.2f, -3)));

		// These objects' names match Commands.Panels, which is how show reports the panels that
		// are up; TimerLabel sits one level down, under TimerUI.
		GameObject hud = Obj("MainHUD");
		Add<UILabel>(Obj("TimerLabel", Obj("TimerUI", hud)));
		Add<UILabel>(Obj("ScoreLabel", hud));
		Add<UIProgressBar>(Obj("ProgressBar", hud));
		Add<UILabel>(Obj("TickerLabel", hud));
		Add<UILabel>(Obj("ComboLabel", hud));
		Add<UISprite>(Obj("WinSprites", hud));
		GameObject pause = Obj("PauseMenu"), buttons = Obj("PauseButtons", pause), options = Obj("OptionsPanel", pause);
		foreach (string button in new[] { "ResumeButton", "RestartButton", "OptionsButton", "QuitButton" }) Obj(button, buttons);
		Obj("SaveButton", options);
		Obj("BackButton", options);
		GameObject end = Obj("EndGameScreen");
		foreach (string label in new[] { "EndGameLabel", "TallyLabel", "HighScoreLabel" }) Add<UILabel>(Obj(label, end));
		foreach (string button in new[] { "ContinueButton", "ReplayButton", "KickstarterButton" }) Obj(button, end);
		Obj("PreEndGame");
		Add<UICamera>(Obj("HUD Camera"));

		GameObject managerObj = Obj("RoomManager", null, 0, 0, 0, "RoomManager");
		Add<AudioSource>(managerObj);
		// Awake is deferred until the level's build ends. The fields set on the manager after this
		// line are therefore in place when its Awake runs, and the AudioSource added before it is
		// already on the object.
		RoomManager manager = Add<RoomManager>(managerObj);
		manager.winSound = Clip("Win");
		manager.thisHouse = House0;
		// Player() returns an object taken out of the scene, so the manager holds that object and
		// not a live player.
		manager.player = Player();
	}

	/// <summary>The player prefab: the body, its camera with the paw, and the feet trigger.</summary>
	static GameObject Player()
	{
		GameObject player = Obj("FPSController", null, 0, 0, 0, "Player");
		player.layer = PlayerLayer;
		RigidbodyFPS fps = Add<RigidbodyFPS>(player);
		Add<Rigidbody>(player);
		Add<CapsuleCollider>(player).height = 1;
		Add<AudioSource>(player).clip = Clip("Jump");
		GameObject cameraObj = Obj("FPSCamera", player, 0, 0.4f, 0);
		fps.FPSCamera = Add<Camera>(cameraObj);
		// Bit 0 plus bit 10 make checkLayers 1025, which is Default and Walls; the linecast mask,
		// 1024, is Walls alone.
		fps.checkLayers = 1 | 1 << WallLayer;
		fps.phyObjLinecastLayers = 1 << WallLayer;
		SimpleSmoothMouseLook look = Add<SimpleSmoothMouseLook>(cameraObj);
		look.characterBody = player;
		look.FPSCamera = fps.FPSCamera;
		look.PawCamera = Add<Camera>(Obj("PawCamera", cameraObj));
		// Default, Walls and PhysObj give 1 + 1024 + 2048 = 3073; the Player and Paw layers, 8 and
		// 9, are left out.
		Add<PerFrameRaycast>(cameraObj).mask = 1 | 1 << WallLayer | 1 << PhysObjLayer;

		GameObject paw = Obj("Paw", cameraObj, 0.3f, -0.3f, 0.5f, "Paw");
		paw.layer = PawLayer;
		paw.transform.localEulerAngles = new Vector3(0, 90, 0);
		SwatPaw swat = Add<SwatPaw>(paw);
		Add<Rigidbody>(paw).isKinematic = true;
		Add<BoxCollider>(paw);
		Add<MeshRenderer>(paw);
		Add<MeshFilter>(paw);
		Add<AudioSource>(paw);
		swat.rightPawMesh = new Mesh { name = "RightPaw" };
		swat.leftPawMesh = new Mesh { name = "LeftPaw" };
		swat.rightPawOutlineMesh = new Mesh { name = "RightPawOutline" };
		swat.leftPawOutlineMesh = new Mesh { name = "LeftPawOutline" };
		swat.swatAudios = new soundClips { swatAudio1 = Clip("Swat1"), swatAudio2 = Clip("Swat2"), swatAudio3 = Clip("Swat3") };
		swat.outlineObj = Obj("PawOutline", paw);
		Add<MeshRenderer>(swat.outlineObj);
		Add<MeshFilter>(swat.outlineObj);

		GameObject feet = Obj("Feet", player, 0, -0.5f, 0);
		feet.layer = PlayerLayer;
		Add<BoxCollider>(feet);
		Add<SetGrounded>(feet).player = player;
		// Taking the player out of the scene makes it a prefab. Because this runs inside a level
		// build, its components' Awake calls are queued, and they are skipped once the components
		// leave the scene.
		Engine.MakePrefab(player);
		return player;
	}

	static PhysObjProperties Thing(GameObject room, string name, objTypeNames type, float mass, Vector3 position)
	{
		// Each Thing is tagged PhysObj on layer 11 and scaled to 0.3 of a unit, with its position
		// local to the room holder.
		GameObject thing = Obj(name, room, position.x, position.y, position.z, "PhysObj");
		thing.layer = PhysObjLayer;
		thing.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
		PhysObjProperties properties = Add<PhysObjProperties>(thing);
		properties.objType = type;
		properties.audios = new audioClips { audio1 = Clip("Thud1"), audio2 = Clip("Thud2"), audio3 = Clip("Thud3"), hitAudio1 = Clip("PawHit") };
		// Every Thing gets its own two particle objects, made at the origin and then turned into
		// prefabs so that they stay out of the scene.
		properties.crashParticles = Obj("CrashParticles");
		properties.dustParticles = Obj("DustParticles");
		Engine.MakePrefab(properties.crashParticles);
		Engine.MakePrefab(properties.dustParticles);
		Add<Rigidbody>(thing).mass = mass;
		Add<BoxCollider>(thing);
		Add<AudioSource>(thing);
		Add<MeshRenderer>(thing);
		Add<MeshFilter>(thing).mesh = new Mesh { name = name };
		return properties;
	}

	static void Box(string name, int layer, Vector3 position, Vector3 size)
	{
		GameObject box = Obj(name, null, position.x, position.y, position.z);
		box.layer = layer;
		box.transform.localScale = size;
		Add<BoxCollider>(box);
	}

	static GameObject Trigger(string name, Vector3 position)
	{
		GameObject trigger = Obj(name, null, position.x, position.y, position.z);
		Add<BoxCollider>(trigger);
		return trigger;
	}

	/// <summary>
	/// The parent is set before the position, so x, y and z are relative to the parent, or world
	/// coordinates when there is none; the tag defaults to Untagged.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
	{
		GameObject g = new GameObject(name) { tag = tag };
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static T Add<T>(GameObject g) where T : Component, new() { return g.AddComponent<T>(); }

	/// <summary>
	/// A clip holds only its name, which is what AudioSource.Play prints.
	/// </summary>
	static AudioClip Clip(string name) { return new AudioClip { name = name }; }
}
