/*
 * Fills Engine.scenes with builders for the menu, game and ads scenes, so Register must run before
 * Engine.Load looks one up by name. Each builder creates objects through Make, which puts them
 * straight into the scene. It then adds the game's scripts and wires their public fields to the
 * objects built beside them. Objects handed to Engine.Prefab leave the scene and remain only as
 * templates.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, built in code from its own scripts as the Unity editor would have saved them.
/// </summary>
public static class Scenes
{
	public static void Register ()
	{
		Engine.scenes ["menu"] = Menu;
		Engine.scenes ["game"] = Game;
		Engine.scenes ["ads"] = () => Make ("AdsScreen").AddComponent<EasyAmazonAdsUIManager> ();
	}

	/// <summary>
	/// The coordinates are local to parent, or world coordinates when parent is null; the new
	/// object is already in the scene and active.
	/// </summary>
	static GameObject Make (string name, Transform parent = null, float x = 0f, float y = 0f, float z = 0f)
	{
		var o = new GameObject (name);
		o.transform.parent = parent;
		o.transform.localPosition = new Vector3 (x, y, z);
		return o;
	}

	/// <summary>
	/// Called right after creation, before any frame, so no script on the object is alive yet and
	/// Engine.Sync sends no OnDisable; its scripts first run once something activates it.
	/// </summary>
	static GameObject Inactive (GameObject o)
	{
		o.SetActive (false);
		return o;
	}

	/// <summary>
	/// Array order is index order, so star[0] is star0 and, in the menu, star[4] is locked.
	/// </summary>
	static Sprite[] Sprites (params string[] names) => names.Select (n => new Sprite { name = n }).ToArray ();

	static Text Label (string name, string text, Transform parent = null)
	{
		Text label = Make (name, parent).AddComponent<Text> ();
		label.text = text;
		return label;
	}

	static void Menu ()
	{
		MenuManager menu = Make ("MenuManager").AddComponent<MenuManager> ();
		menu.MainMenu = Make ("MainMenu").AddComponent<RectTransform> ();
		menu.LevelMenu = Make ("LevelMenu").AddComponent<RectTransform> ();
		menu.blocked = new Sprite { name = "blocked" };
		menu.star = Sprites ("star0", "star1", "star2", "star3", "locked");
		// Range(1, 10) yields 1 through 10: buttons Level1 to Level10, each with an Image, a child
		// Image and a child Text showing its number.
		menu.lvlButton = Enumerable.Range (1, 10).Select (i => {
			GameObject button = Make ("Level" + i);
			button.AddComponent<Image> ();
			Make ("Image", button.transform).AddComponent<Image> ();
			Label ("Text", i.ToString (), button.transform);
			return button;
		}).ToArray ();
		Text loading = Label ("Loading", "LOADING...");
		loading.enabled = false;
		menu.textLoading = loading.gameObject;
		menu.playerInfo.LevelMax = 10;
		Make ("adsChartboost", Make ("GoogleAds").transform).AddComponent<adsChartboost> ();
		Make ("AdsManager").AddComponent<AdsManager> ();
	}

	static void Game ()
	{
		GameObject camera = Make ("MainCamera", null, 0f, 10f, -10f);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera> ();
		GameObject player = Make ("Player");
		// The player's hitch, 3 units behind Player in its local frame; both trailers share it as
		// ConnPl.
		Transform hitch = Make ("ConnPl", player.transform, 0f, 0f, -3f).transform;

		CarPlayerControl controls = Make ("Controls").AddComponent<CarPlayerControl> ();
		controls.transImg = controls.gameObject.AddComponent<Image> ();
		controls.transD = new Sprite { name = "D" };
		controls.transR = new Sprite { name = "R" };

		GameObject moneyText = Make ("MoneyText");
		moneyText.AddComponent<TextMesh> ().color = new Color (0f, 1f, 0f);
		moneyText.AddComponent<MoneyAdder> ();
		// Taken out of the scene with its children, so MoneyText lives on only as the template
		// both trailers hold in moneyText.
		Engine.Prefab (moneyText);
		Trailer[] trailers = {
			Trailer ("Trailer1", 0f, -20f, 3000, "Point1", hitch, moneyText),
			Trailer ("Trailer2", 20f, 0f, 1000, "Point2", hitch, moneyText)
		};
		// These names must equal the trailers' ToPoint values, since ToTrailer delivers only a
		// trailer whose ToPoint is its own object's name: Trailer1 at (0, 0, -20) goes to Point1
		// at (0, 0, 100).
		Point ("Point1", 0f, 100f);
		Point ("Point2", -100f, 0f);
		GameObject arrow = Make ("Arrow", null, 0f, 5f, 0f);
		arrow.AddComponent<Arrow> ();
		arrow.AddComponent<MeshRenderer> ();

		GameManager game = Make ("GameManager").AddComponent<GameManager> ();
		game.player = player;
		game.screenGame = Make ("ScreenGame");
		game.screenPause = Inactive (Make ("ScreenPause"));
		game.screenWin = Make ("ScreenWin");
		Make ("Image", game.screenWin.transform).AddComponent<Image> ();
		Inactive (game.screenWin);
		game.screenLose = Inactive (Make ("ScreenLose"));
		game.score1 = Label ("Money1", "");
		game.score2 = Label ("Money2", "");
		game.rev1 = Label ("JobValue1", "");
		game.rev2 = Label ("JobValue2", "");
		game.trail = trailers;
		game.star = Sprites ("star0", "star1", "star2", "star3");
		game.inGameTut = Make ("Tutorial");
		game.gameURL = "https://example.com/truck";

		BotManager bots = Make ("BotManager").AddComponent<BotManager> ();
		bots.spawnPoints = new GameObject[329];
		GameObject bot = Make ("Bot");
		bot.tag = "bot";
		Bot police = bot.AddComponent<Bot> ();
		police.speed = 1f;
		police.materials = Enumerable.Range (1, 4).Select (i => new Material { name = "Police" + i }).ToArray ();
		bot.AddComponent<Collider> ();
		Make ("CopCar", Make ("cop_car", bot.transform).transform).AddComponent<MeshRenderer> ();
		// The finished bot, with its tag, materials and cop_car/CopCar child, leaves the scene and
		// stays only as BotManager's template.
		bots.prefBot = Engine.Prefab (bot);
		// Two rows of 129: r0 to r128 at x 0 and r200 to r328 at x 5, each 10 units along z per
		// its number mod 200, so r205 sits at (5, 0, 50).
		foreach (int i in Enumerable.Range (0, 129).Concat (Enumerable.Range (200, 129))) {
			GameObject waypoint = Make ("r" + i, null, i < 200 ? 0f : 5f, 0f, 10f * (i % 200));
			waypoint.AddComponent<Waypoint> ();
			waypoint.AddComponent<Collider> ();
		}

		// Of the water and tree scripts, only WaterTile and QT_DistanceDropout share an object
		// with a MeshRenderer, so only they get OnWillRenderObject from Engine.Frame.
		GameObject water = Make ("Water");
		water.AddComponent<PlanarReflection> ();
		water.AddComponent<WaterBase> ();
		GameObject tile = Make ("WaterTile", water.transform);
		tile.AddComponent<WaterTile> ();
		tile.AddComponent<MeshRenderer> ();
		GameObject tree = Make ("Tree");
		tree.AddComponent<QT_DistanceDropout> ();
		tree.AddComponent<MeshRenderer> ();

		lanridorAmazon amazon = Make ("lanridorAmazon", Make ("AmazonAds").transform).AddComponent<lanridorAmazon> ();
		amazon.lanridorAppId = "example-app-id";
		amazon.lanridorTest = true;
		amazon.lanridorBannerTop = true;
		amazon.lanridorIsBanner = true;
		amazon.lanridorIsInter = true;
		Make ("AdsManager").AddComponent<AdsManager> ();
	}

	static Trailer Trailer (string name, float x, float z, int money, string toPoint, Transform hitch, GameObject moneyText)
	{
		GameObject o = Make (name, null, x, 0f, z);
		// Every part is attached before the first frame, so the script's Start, sent in that
		// frame, already sees them.
		Trailer trailer = o.AddComponent<Trailer> ();
		o.AddComponent<Rigidbody> ();
		o.AddComponent<ConfigurableJoint> ();
		o.AddComponent<Collider> ();
		trailer.CenterOfMass = Make ("CenterOfMass", o.transform).transform;
		trailer.ConnTr = Make ("ConnTr", o.transform, 0f, 0f, 3f).transform;
		trailer.ConnPl = hitch;
		trailer.InfoText = Make ("Info", o.transform);
		trailer.InfoText.AddComponent<TextMesh> ();
		trailer.InfoText.AddComponent<TrailerInfo> ();
		trailer.money = money;
		trailer.ToPoint = toPoint;
		trailer.moneyText = moneyText;
		return trailer;
	}

	static void Point (string name, float x, float z)
	{
		GameObject o = Make (name, null, x, 0f, z);
		o.AddComponent<Collider> ();
		o.AddComponent<ToTrailer> ().point = Inactive (Make ("Marker", o.transform));
	}
}
