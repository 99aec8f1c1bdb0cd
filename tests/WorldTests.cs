/*
 * Checks the game scene's world: the drive pedal and gear, police bots spawning on waypoints and
 * following them, the links between waypoints, hiding distant objects, and reporting the water
 * tile.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests : SceneTest
{
	[Fact]
	public void ThePedalDrivesForwardOrBackByTheGear ()
	{
		// A local function, so each call fetches the component afresh.
		CarPlayerControl car () => Get<CarPlayerControl> ("Controls");
		Start ("game", "frames 1", "send Controls SetMoveUp true", "frames 1");
		Assert.Equal (1f, car ().move);

		// Switching gear while the pedal is held reverses move and shows the R sprite.
		Run ("send Controls SetTrans", "frames 1");
		Assert.Equal (-1f, car ().move);
		Assert.Equal ("R", Get<Image> ("Controls").sprite.name);

		// Releasing the pedal stops the car; switching back shows D.
		Run ("send Controls SetMoveUp false", "send Controls SetTrans", "frames 1");
		Assert.Equal (0f, car ().move);
		Assert.Equal ("D", Get<Image> ("Controls").sprite.name);
	}

	[Fact]
	public void PoliceCarsSpawnAtEveryThirdWaypointInRangeDriveOnAndGoFarAway ()
	{
		// No bot exists after 239 frames; the 240th spawns them.
		Start ("game", "frames 239");
		GameObject[] bots = Engine.Objects.Where (o => o.tag == "bot").ToArray ();
		Assert.Empty (bots);

		Run ("frames 1");
		bots = Engine.Objects.Where (o => o.tag == "bot").ToArray ();
		Assert.NotEmpty (bots);
		foreach (GameObject bot in bots) {
			Vector3 at = bot.transform.position;
			// Maps a bot's position back to a waypoint: z over 10, plus 200 on the positive-x
			// side; e.g. (5, 0, 120) gives 12 + 200 = 212, and 212 % 3 is 2.
			int index = (int)(at.z / 10f) + (at.x > 0f ? 200 : 0);
			Assert.Equal (2, index % 3);
			Assert.InRange (at.magnitude, 50f, 250f);
			// Each bot spawns 50 to 250 units from the origin and starts toward its waypoint's
			// next one.
			Assert.Equal (Get<Waypoint> ("r" + index).nextWay, bot.GetComponent<Bot> ().startPoint);
		}

		// Two frames later the first bot targets that waypoint, wears a police material and is
		// within 10 units of it.
		Run ("frames 2");
		Bot first = bots [0].GetComponent<Bot> ();
		Assert.Equal ("r" + first.startPoint, first.point.gameObject.name);
		Assert.StartsWith ("Police", first.transform.Find ("cop_car/CopCar").GetComponent<MeshRenderer> ().material.name);
		Assert.True (Vector3.Distance (first.transform.position, first.point.position) < 10f);

		// Moving the player 5000 units away removes every bot within 120 frames.
		Run ("move Player 0 0 5000", "frames 120");
		Assert.DoesNotContain (Engine.Objects, o => o.tag == "bot");
	}

	[Fact]
	public void WaypointsKnowTheirNextOneAndSendPoliceCarsOn ()
	{
		Start ("game", "frames 240");
		int next (string name) => Get<Waypoint> (name).nextWay;
		// The first loop wraps from r128 to r0; the second counts down, r201 to r200 and r328 to
		// r327, with r200 wrapping to r328.
		Assert.Equal (new[] { 6, 0, 199 + 129, 200, 327 }, new[] { next ("r5"), next ("r128"), next ("r200"), next ("r201"), next ("r328") });

		// Only the bot triggers the waypoint: one BOT ENTER line, and its target moves on to r41.
		string log = Run ("send r40 OnTriggerEnter Trailer1", "send r40 OnTriggerEnter Bot(Clone)");
		Assert.Single (log.Split ('\n'), l => l == "BOT ENTER");
		Assert.Equal ("r41", GameObject.Find ("Bot(Clone)").GetComponent<Bot> ().point.gameObject.name);
	}

	[Fact]
	public void DistantObjectsAreNotDrawn ()
	{
		// The tree is hidden at z 15 and drawn at z 14.9, so the cutoff lies between them.
		Start ("game", "move Tree 0 10 15", "frames 1");
		Assert.False (Get<MeshRenderer> ("Tree").enabled);

		Run ("move Tree 0 10 14.9", "frames 1");
		Assert.True (Get<MeshRenderer> ("Tree").enabled);
	}

	[Fact]
	public void TheWaterTileIsReportedEachFrameItIsDrawn ()
	{
		// Each of three frames reports the water tile to both scripts once.
		Start ("game", "frames 3");
		Assert.Equal (3, Get<PlanarReflection> ("Water").tilesRendered);
		Assert.Equal (3, Get<WaterBase> ("Water").tilesRendered);
	}
}
