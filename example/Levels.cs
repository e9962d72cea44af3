/*
 * The game's four levels, built in code with only the objects and fields the scripts use. Art is a
 * blank placeholder named after the field it fills; the colour palette is a plain gradient.
 */
using UnityEngine;
using UnityStandardAssets.Water;

public static class Levels {
	public static void Register() {
		Host.Level(0, Boot);
		Host.Level(1, Garage);
		Host.Level(2, () => Town(false));
		Host.Level(3, () => Town(true));
	}

	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0) {
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.SetParent(parent.transform, false);
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}
	static Texture2D Tex(string name) { return new Texture2D(1, 1) { name = name }; }
	static GUISkin Skin() { return new GUISkin { name = "customSkin" }; }
	static MeshRenderer Body(string name, GameObject parent, Material mat, float y) {
		MeshRenderer r = Obj(name, parent, 0, y, 0).AddComponent<MeshRenderer>();
		r.sharedMaterials = new[] { mat };
		return r;
	}
	// the stand-in's boxes ignore rotation, so the cars' boxes are square
	static BoxCollider Box(GameObject g, Vector3 center, Vector3 size) {
		BoxCollider b = g.AddComponent<BoxCollider>();
		b.center = center;
		b.size = size;
		return b;
	}

	// 0: the loading image, and the options read so the saved language is known
	static void Boot() {
		start s = Obj("start").AddComponent<start>();
		s.loadENG = Tex("loadENG");
		s.loadRUS = Tex("loadRUS");
		Obj("menuoptions").AddComponent<menuoptions>().customSkin = Skin();
	}

	// the pieces the garage and the town share
	static void Common(bool garage) {
		loadskr l = Obj("loadskr").AddComponent<loadskr>();
		l.loadENG = Tex("loadENG");
		l.loadRUS = Tex("loadRUS");
		if (garage) Obj("menu").AddComponent<menu>().customSkin = Skin();
		menuoptions o = Obj("menuoptions").AddComponent<menuoptions>();
		o.customSkin = Skin();
		o.garage = garage;
		languages lang = Obj("languages").AddComponent<languages>();
		lang.eng = Tex("eng");
		lang.rus = Tex("rus");
		Obj("timeAd").AddComponent<timeAd>();
		Obj("seefps").AddComponent<seefps>();
		Obj("AdManager").AddComponent<AdManager>();
	}

	static CarColor Colors(GameObject g, Material mat1, Material mat2) {
		CarColor c = g.AddComponent<CarColor>();
		c.customSkin = Skin();
		c.mat1 = mat1;
		c.mat2 = mat2;
		c.textur = new Texture2D(64, 64) { name = "textur" };
		for (int x = 0; x < 64; x++)
			for (int y = 0; y < 64; y++) c.textur.SetPixel(x, y, new Color(x / 63f, y / 63f, 1 - x / 63f));
		return c;
	}

	// 1: the garage
	static void Garage() {
		Common(true);
		controlGar g = Obj("controlGar").AddComponent<controlGar>();
		g.SVET = Tex("SVET");
		g.POVORL = Tex("POVORL");
		g.POVORR = Tex("POVORR");
		g.POVORA = Tex("POVORA");
		Material mat1 = new Material("mat1"), mat2 = new Material("mat2");
		GameObject place = Obj("carplace");
		GameObject cam = Obj("camera", place, 0, 1.5f, -4);
		cam.tag = "MainCamera";
		camorbit orbit = cam.AddComponent<camorbit>();
		orbit.distance = 4;
		orbit.xSpeed = 2;
		orbit.ySpeed = 1;
		Colors(cam, mat1, mat2);
		GameObject[] cars = new GameObject[consts.KolvoCar];
		for (int i = 0; i < cars.Length; i++) {
			GameObject car = Obj("garagecar" + i);
			lightsGar l = car.AddComponent<lightsGar>();
			l.light = Obj("light", car, 0, 0.7f, 2.1f);
			l.light2 = Obj("light2", car, 0, 0.7f, 2.1f);
			l.povoL = Obj("povoL", car, -0.8f, 0.7f, 2.1f);
			l.povoR = Obj("povoR", car, 0.8f, 0.7f, 2.1f);
			Body("body1", car, mat1, 0.8f);
			Body("body2", car, mat2, 1.2f);
			cars[i] = Host.Prefab(car);
		}
		GameObject sp = Obj("spawn");
		spawn s = sp.AddComponent<spawn>();
		s.spawnpoint = place;
		s.cam = cam;
		s.car = cars;
		sp.AddComponent<movenumbcar>().customSkin = Skin();
	}

	// 2 and 3: the town by day and by night
	static void Town(bool night) {
		Common(false);
		Material mat1 = new Material("mat1"), mat2 = new Material("mat2");
		Colors(Obj("CarColor"), mat1, mat2);
		Obj("menupause").AddComponent<menupause>().customSkin = Skin();

		// the ground: a terrain painted in strips of four layers 10 m wide, and two roads
		GameObject ter = Obj("terrain", null, -200, -0.05f, -200);
		ter.tag = "Terrain";
		TerrainData data = new TerrainData { name = "terrainData", size = new Vector3(400, 10, 400) };
		float[,,] maps = new float[40, 40, 4];
		for (int z = 0; z < 40; z++) for (int x = 0; x < 40; x++) maps[z, x, z % 4] = 1;
		data.SetAlphamaps(0, 0, maps);
		ter.AddComponent<Terrain>().terrainData = data;
		ter.AddComponent<TerrainCollider>();
		ter.AddComponent<Terr>();
		GameObject road = Obj("road", null, 0, -0.05f, 20);
		Box(road, Vector3.zero, new Vector3(8, 0.1f, 60));
		road.AddComponent<MeshRenderer>().sharedMaterials = new[] { new Material("asphalt") };
		GameObject lawn = Obj("lawn", null, 10, -0.05f, 20);
		Box(lawn, Vector3.zero, new Vector3(12, 0.1f, 60));
		lawn.AddComponent<MeshRenderer>().sharedMaterials = new[] { new Material("city01Grass") };

		// a ring of 16 road points, radius 40 around (0, 30); every fourth offers a shortcut
		GameObject[] points = new GameObject[16];
		for (int i = 0; i < 16; i++) {
			float a = i * 22.5f * Mathf.Deg2Rad;
			points[i] = Obj("point", null, 40 * (float)System.Math.Sin(a), 0, 30 + 40 * (float)System.Math.Cos(a));
			points[i].tag = "Point";
			points[i].AddComponent<MeshRenderer>().sharedMaterials = new[] { new Material("point") };
		}
		for (int i = 0; i < 16; i++) {
			Transform next = points[(i + 1) % 16].transform, skip = points[(i + 2) % 16].transform;
			points[i].transform.rotation = Quaternion.LookRotation(next.position - points[i].transform.position, Vector3.up);
			pointNext p = points[i].AddComponent<pointNext>();
			p.NextPoint = i % 4 == 3 ? new[] { next, skip } : new[] { next };
			p.forPovor = i % 4 == 3 ? new[] { 0, 2 } : new[] { 2 };
		}

		GameObject spawnpoint = Obj("spawnpoint");
		GameObject cam = Obj("camera", null, 0, 2, -6);
		cam.tag = "MainCamera";
		GameObject sp = Obj("spawn");
		spawn s = sp.AddComponent<spawn>();
		s.spawnpoint = spawnpoint;
		s.cam = cam;
		GameObject spark = Obj("spark");
		spark.AddComponent<ParticleSystem>();
		spark.AddComponent<TimeDestroy>().time = 0.5f;
		Host.Prefab(spark);
		s.car = new GameObject[consts.KolvoCar];
		for (int i = 0; i < s.car.Length; i++) s.car[i] = Host.Prefab(Car("car" + i, mat1, mat2, spark, 600 + 50 * i));

		// control before CamCar, so a view picked in Update is taken up in the same Update
		cam.AddComponent<Camera>();
		control c = cam.AddComponent<control>();
		c.LowPassFilterFactor = 0.2f;
		c.W = Tex("W"); c.A = Tex("A"); c.S = Tex("S"); c.D = Tex("D"); c.SPA = Tex("SPA"); c.SVET = Tex("SVET"); c.CAM = Tex("CAM");
		c.POVORL = Tex("POVORL"); c.POVORR = Tex("POVORR"); c.POVORA = Tex("POVORA");
		CamCar follow = cam.AddComponent<CamCar>();
		follow.LowPassFilterFactor = 0.2f;
		follow.car = s.car[0].transform;

		bot_spawn bots = Obj("bot_spawn").AddComponent<bot_spawn>();
		bots.Player = cam;
		bots.Bot = Host.Prefab(Bot());

		GameObject zone = Obj("speedzone", null, 40, 1, 30);
		Box(zone, Vector3.zero, new Vector3(12, 2, 12)).isTrigger = true;
		zone.AddComponent<bot_SpeedSektor>();

		GameObject light = Obj("svetofor", null, -8, 0, -4);
		Svetofor sv = light.AddComponent<Svetofor>();
		sv.o1 = new[] { Obj("green", light, 0, 3, 0) };
		sv.o2 = new[] { Obj("yellow", light, 0, 3.3f, 0) };
		sv.o3 = new[] { Obj("red", light, 0, 3.6f, 0) };
		sv.o4 = new[] { Obj("redyellow", light, 0, 3.45f, 0) };

		GameObject sun = Obj("sun", null, 0, 100, 0);
		sun.AddComponent<Light>();
		Times clock = Obj("clock").AddComponent<Times>();
		clock.sun = sun;
		clock.skymat = new Material("skymat");
		clock.H = night ? 0 : 12;

		waterqual w = Obj("waterqual").AddComponent<waterqual>();
		w.a1 = Obj("water", null, 0, -1, 150);
		w.a2 = Obj("water4", null, 0, -1, 150);
		w.a2.AddComponent<Water>();

		Obj("stolb", null, 0, 0, -16).tag = "stolb";
		Obj("stolb", null, -6, 0, 30).tag = "stolb";
		GameObject post = Obj("lamppost");
		Box(post, new Vector3(0, 2.5f, 0), new Vector3(0.4f, 5, 0.4f));
		post.AddComponent<FixedJoint>().breakForce = 50000;
		GameObject lamp = Obj("lamp", post, 0, 5, 0.5f);
		lamp.AddComponent<Light>();
		lamp.AddComponent<LensFlare>();
		lamp.AddComponent<lightsSkr>();
		post.AddComponent<StolbBrok>().light = lamp;
		Obj("remake").AddComponent<remake>().a = Host.Prefab(post);
	}

	// a wheel placed by its name: front or rear, left or right
	static GameObject Wheel(string name, GameObject car) {
		GameObject g = Obj(name, car, name.EndsWith("R") ? 0.8f : -0.8f, 0.35f, name.Contains("F") ? 1.3f : -1.3f);
		WheelCollider wc = g.AddComponent<WheelCollider>();
		wc.radius = 0.35f;
		wc.suspensionDistance = 0.2f;
		return g;
	}

	// a town car: gear ratios reverse, neutral, then five forward gears
	static GameObject Car(string name, Material mat1, Material mat2, GameObject spark, float mass) {
		GameObject car = Obj(name);
		car.AddComponent<Rigidbody>().mass = mass;
		Box(car, new Vector3(0, 0.9f, 0), new Vector3(2, 1, 2));
		car.AddComponent<AudioSource>();
		engine e = car.AddComponent<engine>();
		e.gearRatio = new[] { 3.5f, 0, 3.5f, 2.2f, 1.6f, 1.2f, 0.9f };
		e.brk = 400;
		e.spbrk = 300;
		e.com = Obj("com", car, 0, 0.3f, 0);
		e.audio1 = Obj("audio1", car);
		e.audio1.AddComponent<AudioSource>();
		e.stop = Obj("stop", car, 0, 0.8f, -2.1f);
		e.zads = Obj("zads", car, 0, 0.7f, -2.1f);
		e.spm = Tex("spm");
		e.thm = Tex("thm");
		e.strl = Tex("strl");
		car.AddComponent<realspeed>();
		lights l = car.AddComponent<lights>();
		l.light = Obj("light", car, 0, 0.7f, 2.1f);
		l.light2 = Obj("light2", car, 0, 0.7f, 2.1f);
		l.povoL = Obj("povoL", car, -0.8f, 0.7f, 2.1f);
		l.povoR = Obj("povoR", car, 0.8f, 0.7f, 2.1f);
		crush cr = car.AddComponent<crush>();
		cr.PartPrefab = spark;
		cr.crash = new AudioClip { name = "crash" };
		Obj("camcar4", car, -0.4f, 1.2f, -0.2f);
		Obj("camcar5", car, 0, 1.1f, 2.2f);
		Obj("camcar6", car, 3, 1.5f, 0).transform.localRotation = Quaternion.Euler(10, -90, 0);
		GameObject ex = Obj("exhaust", car, 0.5f, 0.3f, -2.1f);
		GameObject smoke = Obj("smoke", ex);
		smoke.AddComponent<ParticleSystem>();
		ex.AddComponent<glushit>().part = smoke;
		Body("body1", car, mat1, 0.8f);
		Body("body2", car, mat2, 1.2f);
		Material[] marks = { new Material("skidMaterial0"), new Material("skidMaterial1"), new Material("skidMaterial2"), new Material("skidMaterial3") };
		foreach (string w in new[] { "wheelFL", "wheelFR", "wheelRL", "wheelRR" }) {
			GameObject g = Wheel(w, car);
			bool front = w.Contains("F"), right = w.EndsWith("R");
			wheels wh = g.AddComponent<wheels>();
			wh.wheelcol = g.GetComponent<WheelCollider>();
			wh.wheeltrans = Obj("mesh", g).transform;
			wh.wheeltormdisc = Obj("disc", g).transform;
			wh.povorot = front;
			wh.privod = !front;
			wh.tormoz = true;
			wh.ruchn = !front;
			wh.rightleft = right;
			skid sk = g.AddComponent<skid>();
			sk.skidMaterial = marks;
			sk.sound = Obj("skidsound", g);
			sk.sound.AddComponent<AudioSource>();
			GameObject[] dust = new GameObject[4], roll = new GameObject[4];
			for (int i = 0; i < 4; i++) {
				dust[i] = Obj("dust" + i, g);
				dust[i].AddComponent<ParticleSystem>();
				roll[i] = Obj("roll" + i, g);
				roll[i].AddComponent<AudioSource>();
			}
			sk.particle0 = dust[0]; sk.particle1 = dust[1]; sk.particle2 = dust[2]; sk.particle3 = dust[3];
			sk.whsound0 = roll[0]; sk.whsound1 = roll[1]; sk.whsound2 = roll[2]; sk.whsound3 = roll[3];
		}
		return car;
	}

	// a traffic car
	static GameObject Bot() {
		GameObject bot = Obj("bot");
		bot.tag = "AI";
		bot.AddComponent<Rigidbody>().mass = 100;
		Box(bot, new Vector3(0, 0.9f, 0), new Vector3(2, 1, 2));
		bot_AI ai = bot.AddComponent<bot_AI>();
		ai.heigh = 0.8f;
		ai.frontSensorSideDist = 1;
		ai.PovorL = Obj("PovorL", bot, -0.8f, 0.7f, 2.1f);
		ai.PovorR = Obj("PovorR", bot, 0.8f, 0.7f, 2.1f);
		bot_engine be = bot.AddComponent<bot_engine>();
		be.brk = 100;
		be.com = Obj("com", bot, 0, 0.3f, 0);
		be.audio1 = Obj("audio1", bot);
		be.audio1.AddComponent<AudioSource>();
		be.stopsign = Obj("stop", bot, 0, 0.8f, -2.1f);
		bot.AddComponent<realspeed>();
		random_color rc = bot.AddComponent<random_color>();
		rc.body = new[] { Body("body", bot, new Material("botbody"), 0.9f).gameObject };
		rc.col = new[] { new Color(0.8f, 0.1f, 0.1f), new Color(0.1f, 0.3f, 0.8f), new Color(0.9f, 0.9f, 0.9f), new Color(0.1f, 0.1f, 0.1f) };
		foreach (string w in new[] { "botwheelFL", "botwheelFR", "botwheelRL", "botwheelRR" }) {
			GameObject g = Wheel(w, bot);
			bool front = w.Contains("F"), right = w.EndsWith("R");
			bot_wheels bw = g.AddComponent<bot_wheels>();
			bw.wheelcol = g.GetComponent<WheelCollider>();
			bw.wheeltrans = Obj("mesh", g).transform;
			bw.povorot = front;
			bw.privod = !front;
			bw.tormoz = true;
			bw.rightleft = right;
		}
		return bot;
	}
}
