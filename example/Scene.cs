// The engine's part of the start: the game's scene, built as the scripts find it (by name, tag and inspector field),
// with blank placeholders for the art. The scene file and its PlayMaker graphs are not written: Commands stands in for them.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Scene
{
	// The eight lanes: the vehicles' names (as SetFurtherPosition and ResetRB read them), tags and starts.
	public static readonly string[] Lanes = { "Up1", "Up2", "Down1", "Down2", "Left1", "Left2", "Right1", "Right2" };
	static readonly string[] VehicleNames = { "VehicleUp1", "VehicleUp2", "VehicleDown1", "VehicleDown2", "VehicleLeftDown", "VehicleLeft", "VehicleRightUp", "VehicleRight" };
	static readonly string[] Tags = { "VU1", "VU2", "VD1", "VD2", "VL1", "VL2", "VR1", "VR2" };
	static readonly Vector3[] Starts = {
		new Vector3(8.526993f, 0.4561939f, -43.73887f), new Vector3(4.829149f, 0.4561939f, -43.73887f),
		new Vector3(-5f, 0.4561939f, 80.48441f), new Vector3(-8.5f, 0.4561939f, 80.48441f),
		new Vector3(70f, 0.4561939f, 1.151317f), new Vector3(70f, 0.4561939f, 4.737285f),
		new Vector3(-70f, 0.4561939f, -1.228867f), new Vector3(-70f, 0.4561939f, -4.493362f) };

	public static string Vehicle(int lane, int index) { return VehicleNames[lane] + "abcdef"[index]; }

	// Loads the scene on a screen of that size and plays it: every Awake, then every Start.
	public static void Load(int width, int height)
	{
		Engine.Clear();
		Screen.SetResolution(width, height, true);
		Build();
		Engine.Play();
	}

	// An object of the scene by its name, inactive ones too, or by its path (FTUp2/fire truck/FireRedL).
	public static GameObject Get(string name)
	{
		string[] path = name.Split('/');
		foreach (GameObject go in Engine.Objects)
		{
			if (go.name != path[path.Length - 1]) continue;
			Transform t = go.transform;
			int i = path.Length - 1;
			while (i > 0 && t.parent != null && t.parent.gameObject.name == path[i - 1]) { t = t.parent; i--; }
			if (i == 0 && (path.Length == 1 || t.parent == null)) return go;
		}
		return null;
	}

	static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged")
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	static T Add<T>(GameObject go) where T : Component { return go.AddComponent(typeof(T)) as T; }

	static Material Mat(string name, Color color) { Material m = new Material(); m.name = name; m.color = color; return m; }

	static Renderer Mesh(GameObject go, int materials)
	{
		Renderer r = Add<Renderer>(go);
		r.materials = new Material[materials];
		for (int i = 0; i < materials; i++) r.materials[i] = Mat(go.name + " " + i, Color.white);
		return r;
	}

	static void Lamps(GameObject parent, params string[] names)
	{
		foreach (string name in names) Add<Light>(Obj(name, parent)).enabled = false;
	}

	static void Asset(string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		foreach (Type t in components) go.AddComponent(t);
		Engine.RegisterAsset(name, go);
	}

	static void Build()
	{
		GameObject camera = Obj("Main Camera");
		Add<Camera>(camera);
		Add<AudioSource>(camera);
		camera.transform.localPosition = new Vector3(0.4347806f, 40f, -20.14721f);
		Add<Light>(Obj("Directional day"));
		GameObject night = Obj("Directional night");
		Add<Light>(night).enabled = false;
		Add<DayOrNight>(night);
		for (int i = 1; i <= 2; i++) Lamps(Obj("StreetLight" + i, null, "StreetLight"), "Spotlight");

		// traffic lights: the light (script and FSM), its box, the crossroad's pole and the lane's sensor
		string[] sides = { "Up", "Down", "Left", "Right", "TrainUp", "TrainDown" };
		string[] poles = { "UP", "DOWN", "Left", "Right" };
		Type[] switches = { typeof(SwitchLightCoroutineUp), typeof(SwitchLightCoroutineDown), typeof(SwitchLightCoroutineLeft),
			typeof(SwitchLightCoroutineRight), typeof(SwitchLightCoroutine), typeof(SwitchLightTrainDownCoroutine) };
		for (int i = 0; i < sides.Length; i++)
		{
			GameObject light = Obj("light" + sides[i]);
			Add<PlayMakerFSM>(light);
			light.AddComponent(switches[i]);
			Mesh(Obj("Mesh", Obj("Box" + sides[i])), 4);
			if (i < 4) Mesh(Obj("Mesh 1", Obj("traffic_lights_eu" + poles[i])), 5);
			Add<BoxCollider>(Obj("sensor" + sides[i], null, "Sensor"));
		}

		// the pooled vehicles, six a lane, and the two trains
		GameObject spawn = Obj("SpawnManager");
		Add<PlayMakerFSM>(spawn);
		WaitRandomSeconds wrs = Add<WaitRandomSeconds>(spawn);
		GameObject[][] pools = new GameObject[8][];
		for (int lane = 0; lane < 8; lane++)
		{
			pools[lane] = new GameObject[6];
			for (int i = 0; i < 6; i++)
			{
				GameObject v = Body(Vehicle(lane, i), Tags[lane], RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePositionY);
				v.transform.position = Starts[lane];
				v.transform.localScale = new Vector3(1f, 1f, 2.401508f);
				(v.collider as BoxCollider).size = new Vector3(1f, 0.4f, 1.27f);
				Add<TsunamiCarControll>(v);
				Add<DisableKinematic>(v);
				Add<TurnLightsOn>(v);
				Lamps(v, "LampL", "LampR");
				foreach (Transform lamp in new[] { v.transform.GetChild(0), v.transform.GetChild(1) }) lamp.gameObject.SetActive(false);
				pools[lane][i] = v;
			}
		}
		wrs.Up1GOs = pools[0]; wrs.Up2GOs = pools[1]; wrs.Down1GOs = pools[2]; wrs.Down2GOs = pools[3];
		wrs.Left1GOs = pools[4]; wrs.Left2GOs = pools[5]; wrs.Right1GOs = pools[6]; wrs.Right2GOs = pools[7];
		wrs.trains = new[] { Body("train", "TrainUp", RigidbodyConstraints.FreezeRotation), Body("trainDown", "TrainDown", RigidbodyConstraints.FreezeRotation) };

		// the fire trucks, their lane's edge lights, and what sends them
		CreateFireTruck cft = Add<CreateFireTruck>(Obj("CreateFireTruck"));
		string[] trucks = { "FTUp1", "FTUp2", "FTD1", "FTD2", "FTL1", "FTL2", "FTR1", "FTR2" };
		GameObject[] truckGOs = new GameObject[8];
		for (int i = 0; i < 8; i++)
		{
			GameObject ft = Body(trucks[i], "FireTruck", RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ);
			GameObject body = Obj("fire truck", ft);
			Add<FireTruck>(body);
			Lamps(body, "FireRedL", "FireRedR", "FireBlueL", "FireBlueR");
			truckGOs[i] = ft;
			GameObject edge = Obj("FTEdge" + Lanes[i]);
			Add<FireTruckEdgeLight>(edge);
			Lamps(edge, "FireRedL", "FireBlueL");
		}
		cft.FTUp1GO = truckGOs[0]; cft.FTUp2GO = truckGOs[1]; cft.FTD1GO = truckGOs[2]; cft.FTD2GO = truckGOs[3];
		cft.FTL1GO = truckGOs[4]; cft.FTL2GO = truckGOs[5]; cft.FTR1GO = truckGOs[6]; cft.FTR2GO = truckGOs[7];

		// the wave and what it pushes with; the meteor shower
		GameObject wave = Obj("Tsunami");
		Add<TsunamiMovement>(wave);
		Obj("Push", wave, "Push");
		Obj("CubePush", wave, "Push");
		Obj("Water", wave, "Water");
		Add<MeteoritesControll>(Obj("MeteoritesControll"));

		// the menu camera: score, shop, sound, Facebook and high scores
		GameObject menu = Obj("MenuCamera");
		Add<PlayMakerFSM>(menu);
		Add<AudioListenerControll>(menu);
		GameCenter gc = Add<GameCenter>(menu);
		gc.MainButtons = Obj("MainButtons");
		gc.HSBack = Obj("HSBack");
		gc.HSBack.SetActive(false);
		gc.HST = new TextMesh[10];
		for (int i = 0; i < 10; i++) gc.HST[i] = Add<TextMesh>(Obj("HST" + i, gc.HSBack));

		// the score texts and digits
		Material[] font = new Material[10];
		for (int i = 0; i < 10; i++) font[i] = Mat("digit" + i, Color.white);
		foreach (string text in new[] { "CarsText", "TramsText" })
		{
			GameObject go = Obj(text);
			Add<TextMesh>(go);
			Add<TextMeshRefresh>(go);
		}
		foreach (KeyValuePair<string, int> digits in new Dictionary<string, int> {
			{ "CarsDigit", 4 }, { "TramsDigit", 4 }, { "Digit", 6 }, { "Tsunami", 4 }, { "Meteor", 4 }, { "IncreasePoints", 4 } })
			for (int i = 0; i < digits.Value; i++)
			{
				GameObject go = Obj(digits.Key + i);
				Add<Renderer>(go).material = font[0];
				Add<CustomFont>(go).FontMaterials = font;
			}
		foreach (string anim in new[] { "IncreaseT", "IncreaseM", "DecreaseP", "IncreaseP" }) Obj(anim).transform.localScale = Vector3.zero;
		foreach (string text in new[] { "TsunamiCounterTXT", "MeteorCounterTXT", "PointsTXT", "LightD", "LightL", "LightR", "LightU" }) Add<TextMesh>(Obj(text));

		// buttons
		Add<FacebookOpen>(Obj("LikeUs"));
		Obj("ConnectFB");
		Add<EmailComposer>(Obj("BFeedback"));
		Add<GameOverColliderClick>(Obj("GameOverColliderClick"));
		GameObject guiCount = Obj("GUICOUNT");
		Obj("TsunamiButton", guiCount);
		Obj("MeteorButton", guiCount);
		Add<BoxCollider>(Obj("BPause"));
		Obj("PauseButtons");
		Obj("BMainMenu");
		Obj("BResume");
		GameObject settings = Obj("SettingsButtons");
		foreach (string weather in new[] { "BSun", "BSnow", "BRain" }) Mesh(Obj(weather, settings), 1);
		GameObject shop = Obj("Shop");
		Obj("Left", shop);
		Obj("Right", shop);

		// art: blank placeholders, with the one component their users touch
		foreach (string sound in new[] { "Horn", "Horn2", "TrainHorn", "crashSfx", "TsunamiSFX" }) Asset(sound, typeof(AudioSource));
		Asset("explosion");
		Asset("Fluffy Smoke Large", typeof(ParticleEmitter));
		Asset("Coin");
		Asset("Meteor");
	}

	// A pooled vehicle, a train or a fire truck: inactive until the graphs send it.
	static GameObject Body(string name, string tag, RigidbodyConstraints constraints)
	{
		GameObject v = Obj(name, null, tag);
		Rigidbody rb = Add<Rigidbody>(v);
		rb.isKinematic = true;
		rb.constraints = constraints;
		Add<BoxCollider>(v);
		Add<AudioSource>(v);
		Add<PlayMakerFSM>(v);
		Add<SpeedControll>(v);
		v.SetActive(false);
		return v;
	}
}
