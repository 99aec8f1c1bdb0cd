/*
 * Tests the trailer job in the game scene: moving the player onto a trailer's hitch hooks it if
 * money allows, hooking costs a third of the job, the job value drains while towing, delivery at
 * the trailer's point pays it, and Disconnect frees the trailer for a while. Each payment spawns a
 * floating MoneyText clone that rises and is removed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TrailerTests : SceneTest
{
	// Player at (0, 0, -14) puts its hitch on Trailer1's; (20, 0, 6) on Trailer2's.
	const string HookTrailer1 = "move Player 0 0 -14";

	/// <summary>
	/// Takes the last clone, since earlier money labels may still be rising.
	/// </summary>
	static TextMesh NewestMoneyLabel => Engine.Objects.Last (o => o.name == "MoneyText(Clone)").GetComponent<TextMesh> ();

	[Fact]
	public void HookingPaysAThirdAndShowsTheJob ()
	{
		// Trailer1's job is worth 3000, so hooking costs 1000: money drops from 5000 to 4000 under
		// a red -1000$ label.
		string log = Start ("game", "frames 1", HookTrailer1, "frames 2");

		Assert.Contains ("Connect!", log);
		Assert.Equal ("MONEY: 4000$", Label ("Money1"));
		Assert.Equal ("-1000$", NewestMoneyLabel.text);
		Assert.Equal (1f, NewestMoneyLabel.color.r);
		Assert.False (Object ("Info").activeSelf);
		Assert.True (Object ("Marker").activeSelf);
		Assert.True (Object ("JobValue1").activeSelf);
	}

	[Fact]
	public void NoHookWithTooLittleMoneyOrOutOfReach ()
	{
		PlayerPrefs.SetInt ("Score", 1000);
		// With 1000 saved, hooking Trailer1 is refused; moving to z -15.8 and sending ChangeScore
		// 1 still hooks nothing.
		string log = Start ("game", "frames 1", HookTrailer1, "frames 1", "move Player 0 0 -15.8", "send GameManager ChangeScore 1", "frames 1");

		Assert.DoesNotContain ("Connect!", log);
		Assert.False (Get<Trailer> ("Trailer1").onPlayer);
	}

	[Fact]
	public void TheJobValueDropsEveryThirtiethFrameButNotBelowZero ()
	{
		// After 59 frames of towing the 3000 job value reads 2992.
		Start ("game", "frames 1", HookTrailer1, "frames 1", "frames 58");
		Assert.Equal ("JOB VALUE: 2992$", Label ("JobValue1"));

		// A drain larger than the 3 left stops the label at 0 instead of going negative.
		Get<Trailer> ("Trailer1").money = 3;
		Run ("frames 30");
		Assert.Equal ("JOB VALUE: 0$", Label ("JobValue2"));
	}

	[Fact]
	public void DeliveringPaysTheJobValueOnce ()
	{
		// Delivering at Point1 pays the 3000 job value: 4000 becomes 7000 under a green +3000$
		// label, and the arrow, job value and marker are hidden.
		string log = Start ("game", "frames 1", HookTrailer1, "frames 1", "send Point1 OnTriggerEnter Trailer1", "frames 2");

		Assert.Contains ("Mission Finish!", log);
		Assert.Equal ("MONEY: 7000$", Label ("Money1"));
		Assert.Equal ("+3000$", NewestMoneyLabel.text);
		Assert.Equal (1f, NewestMoneyLabel.color.g);
		Assert.False (Get<MeshRenderer> ("Arrow").enabled);
		Assert.False (Object ("JobValue1").activeSelf);
		Assert.True (Object ("Tutorial").activeSelf);
		Assert.False (Object ("Marker").activeSelf);

		// A second trigger at the same point pays nothing.
		log = Run ("send Point1 OnTriggerEnter Trailer1", "frames 1");
		Assert.DoesNotContain ("Mission Finish!", log);
		Assert.Equal ("MONEY: 7000$", Label ("Money1"));
	}

	[Fact]
	public void AnotherPointDeliversNothing ()
	{
		// Point2 does not release Trailer1.
		Start ("game", "frames 1", HookTrailer1, "frames 1", "send Point2 OnTriggerEnter Trailer1");

		Assert.True (Get<Trailer> ("Trailer1").onPlayer);
	}

	[Fact]
	public void DisconnectLetsGoOfHookedTrailersOnlyAndTheyHookAgainAfterAHundredFrames ()
	{
		// Disconnect frees the joint's x motion and shows the tutorial.
		Start ("game", "frames 1", HookTrailer1, "frames 1", "send GameManager Disconnect");
		Assert.False (Get<Trailer> ("Trailer1").onPlayer);
		Assert.Equal (ConfigurableJointMotion.Free, Get<ConfigurableJoint> ("Trailer1").xMotion);
		Assert.True (Object ("Tutorial").activeSelf);

		// The trailer can't hook again for 100 frames and hooks on the 101st.
		Assert.DoesNotContain ("Connect!", Run ("frames 100"));
		Assert.Contains ("Connect!", Run ("frames 1"));
		// After another Disconnect, moving to Trailer2's hitch hooks it instead.
		Run ("send GameManager Disconnect", "move Player 20 0 6");
		Assert.Contains ("Connect!", Run ("frames 1"));
		Assert.True (Get<Trailer> ("Trailer2").onPlayer);
	}

	[Fact]
	public void LabelsFaceTheCameraUprightAndMoneyLabelsRiseAndGo ()
	{
		// The Info text reads the job value and faces the camera at yaw 180.
		Start ("game", "frames 2");
		Assert.Equal ("$3000", Get<TextMesh> ("Info").text);
		Assert.Equal ("(0, 180, 0)", Object ("Info").transform.rotation.eulerAngles.ToString ());

		// A new money label sits above the ground with the same rotation and is gone within 180
		// frames.
		Run (HookTrailer1, "frames 2");
		Transform label = Object ("MoneyText(Clone)").transform;
		Assert.True (label.position.y > 0f);
		Assert.Equal ("(0, 180, 0)", label.rotation.eulerAngles.ToString ());
		Run ("frames 180");
		Assert.DoesNotContain (Engine.Objects, o => o.name == "MoneyText(Clone)");
	}

	[Fact]
	public void TheArrowIsHiddenWithoutTargetAndLiesFlatTowardIt ()
	{
		Start ("game", "frames 1");
		// With no trailer hooked the arrow has no target and is not drawn.
		Assert.False (Get<MeshRenderer> ("Arrow").enabled);

		// Hooking Trailer2 gives the arrow a target; x 90 lays it flat, and each angle must be
		// within 0.01.
		Run ("move Player 20 0 6", "frames 2");
		Assert.True (Get<MeshRenderer> ("Arrow").enabled);
		Vector3 angles = Object ("Arrow").transform.rotation.eulerAngles;
		Near (90f, angles.x);
		Near (270f, angles.y);
		Near (0f, angles.z);
	}
}
