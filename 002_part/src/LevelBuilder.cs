using UnityEngine;

/// <summary>
/// Builds the level scene in code, as Unity would load it: the one layout that levels 1 to 5 of
/// both programs share, with its objects, settings and references. The ground's top is at y = 0
/// and the track runs along +z; 001 (PART001) adds its back button and sound setting.
/// </summary>
public static class LevelBuilder
{
	static readonly Vector3 one = new Vector3(1, 1, 1);

	/// <summary>
	/// Levels 1 to 5 are build indexes 1 to 5.
	/// </summary>
	public static void Register(Host host)
	{
		for(int i = 1; i <= 5; i++)
			host.Register(i, "Level" + i, Build);
	}

	public static void Build()
	{
		Box("Ground", "Untagged", new Vector3(0, -0.5f, 6), new Vector3(4, 1, 16), false);
		Box("Wall", "Untagged", new Vector3(0, 1, -1.5f), new Vector3(4, 2, 0.2f), false);
		GameObject start = Place("Start", "Untagged", Vector3.zero);

		GameObject player = Box("Player", "Player", new Vector3(0, 0.25f, 0), new Vector3(0.01f, 0.01f, 0.01f), false);
		player.AddComponent<Rigidbody>().useGravity = false;
		player.AddComponent<Renderer>().enabled = false;
		player.AddComponent<AudioSource>();
		PlayerManager playerManager = player.AddComponent<PlayerManager>();
		playerManager.collideDetect = player.AddComponent<CollideDetect>();
		playerManager.startLocation = start.transform;

		GameObject shadow = new GameObject("Shadow");
		playerManager.shadowProjector = shadow.AddComponent<Projector>();
		playerManager.shadowProjector.fieldOfView = 0.1f;
		Follow follow = shadow.AddComponent<Follow>();
		follow.target = player.transform;
		follow.yAxis = 1;

		GameObject mainCamera = Place("Main Camera", "MainCamera", new Vector3(0, 0.5f, -1));
		mainCamera.transform.eulerAngles = new Vector3(20, 0, 0);
		mainCamera.AddComponent<Camera>();
		CameraManager cameraManager = mainCamera.AddComponent<CameraManager>();
		cameraManager.target = player.transform;
		cameraManager.finishPos = Place("FinishView", "Untagged", new Vector3(0, 1, 8.5f)).transform;

		GameObject managers = new GameObject("Managers");
		LevelManager levelManager = managers.AddComponent<LevelManager>();
		GUIManager guiManager = managers.AddComponent<GUIManager>();
		TimeManager timeManager = managers.AddComponent<TimeManager>();
		managers.AddComponent<AudioSource>();
		AudioManager audioManager = managers.AddComponent<AudioManager>();

		// Prefabs are inactive objects that Instantiate copies.
		GameObject musicPlayer = new GameObject("MusicPlayer");
		musicPlayer.AddComponent<AudioSource>().clip = new AudioClip { name = "music" };
		musicPlayer.AddComponent<MusicPlayer>();
		musicPlayer.SetActive(false);
		playerManager.laserParticle = new GameObject("LaserParticle");
		playerManager.laserParticle.SetActive(false);
		playerManager.mineParticle = new GameObject("MineParticle");
		playerManager.mineParticle.SetActive(false);

		Box("Instructions", "Untagged", new Vector3(0, 0.5f, 1), new Vector3(4, 1, 0.5f), true).AddComponent<Instructions>().textLine = "Roll with the arrow keys and jump with space";
		GameObject[] coins = { Coin(2), Coin(5) };
		Box("ExtraJump", "PowerUp", new Vector3(0, 0.1f, 3), one, true);
		Checkpoint checkpoint = Box("Checkpoint", "Checkpoint", new Vector3(0, 0.5f, 4), one, true).AddComponent<Checkpoint>();
		checkpoint.newCamX = 0;
		checkpoint.newCamY = 35;
		GameObject timeModifier = Box("TimeModifier", "PowerUp", new Vector3(0, 0.1f, 6), one, true);
		DoorButton doorButton = Box("DoorButtonTriggerer", "Obstacle", new Vector3(0, 0.1f, 7), one, true).AddComponent<DoorButton>();
		doorButton.door = Box("Door", "Untagged", new Vector3(0, 0.5f, 8), new Vector3(4, 1, 0.2f), false);
		Box("Finish", "Finish", new Vector3(0, 0.5f, 10), one, true);
		Box("Mine", "Obstacle", new Vector3(1.5f, 0.1f, 0), one, true);
		Box("LaserBeam", "Obstacle", new Vector3(-1.5f, 0.1f, 0), one, true);
		Box("FanForce", "Obstacle", new Vector3(1.5f, 0.1f, 3), one, true);
		Box("ColliderFront", "Obstacle", new Vector3(-1.5f, 0.1f, 3), one, true);
		Box("ExtraSpeed", "PowerUp", new Vector3(1.5f, 0.1f, 5), one, true);
		Box("AntiRecoil", "PowerUp", new Vector3(-1.5f, 0.1f, 5), one, true);
		Box("Bouncer", "PowerUp", new Vector3(1.5f, 0.1f, 6), one, true);
		LiftManager lift = Box("Lift", "Untagged", new Vector3(3, -0.5f, 10), new Vector3(2, 1, 2), false).AddComponent<LiftManager>();
		Box("CamCollider", "CamCollider", new Vector3(0, -1, 6), new Vector3(30, 0.5f, 40), true);
		GameObject ocean = Box("Ocean", "OceanCollider", new Vector3(0, -3, 6), new Vector3(30, 1, 40), true);
		Vector3[] grid = new Vector3[9];
		for(int i = 0; i < grid.Length; i++)
			grid[i] = new Vector3(i % 3 - 1, 0, i / 3 - 1);
		ocean.AddComponent<MeshFilter>().mesh = new Mesh { vertices = grid };
		ocean.AddComponent<DynamicWater>();

		playerManager.timeManager = timeManager;
		playerManager.levelManager = levelManager;
		playerManager.guiManager = guiManager;
		playerManager.audioManager = audioManager;
		playerManager.cameraManager = cameraManager;
		playerManager.mainCamera = mainCamera;
		levelManager.playerManager = playerManager;
		levelManager.timeManager = timeManager;
		levelManager.guiManager = guiManager;
		levelManager.cameraManager = cameraManager;
		levelManager.musicPlayerPrefab = musicPlayer;
		levelManager.coins = coins;
		levelManager.lifts = new LiftManager[] { lift };
		levelManager.doors = new DoorButton[] { doorButton };
		levelManager.timeModifiers = new GameObject[] { timeModifier };
		guiManager.levelManager = levelManager;
		guiManager.timeManager = timeManager;
		guiManager.cameraManager = cameraManager;
		guiManager.audioManager = audioManager;
		guiManager.playerManager = playerManager;
		timeManager.levelManager = levelManager;
		timeManager.guiManager = guiManager;

#if PART001
		managers.AddComponent<back>();
		player.AddComponent<volumestop>();
		managers.AddComponent<volumestop>();
		musicPlayer.AddComponent<volumestop>();
#endif
	}

	static GameObject Place(string name, string tag, Vector3 position)
	{
		GameObject placed = new GameObject(name);
		placed.tag = tag;
		placed.transform.position = position;
		return placed;
	}

	/// <summary>
	/// A box collider the size of its scale; triggers report contact, solid boxes stop the ball.
	/// </summary>
	static GameObject Box(string name, string tag, Vector3 position, Vector3 scale, bool trigger)
	{
		GameObject box = Place(name, tag, position);
		box.transform.localScale = scale;
		box.AddComponent<Collider>().isTrigger = trigger;
		return box;
	}

	static GameObject Coin(float z)
	{
		GameObject coin = Box("Coin", "Coin", new Vector3(0, 0.1f, z), one, true);
		Rotate rotate = coin.AddComponent<Rotate>();
#if PART001
		rotate.direction = Rotate.rDirection.y;
#else
		rotate.direction = rotatingDirection.y;
#endif
		rotate.speed = 90;
		return coin;
	}
}
