using UnityEngine;
using Xunit;

/// <summary>
/// The levels: the swipe camera and what a player touches, drags or moves into a trigger.
/// </summary>
public class LevelTests : GameTest {
	public LevelTests() : base("Level1") { }

	/// <summary>
	/// Passed to SetSwipeAllow to refuse every swipe; the test later passes null, after which
	/// swipes move the camera again.
	/// </summary>
	private class NoSwipe : IAllowSwiping {
		public bool CanSwipe() { return false; }
	}

	/// <summary>
	/// Setting the camera's parent keeps its world position, so it stays at (0, 0, -10) until the
	/// rig's scripts move it.
	/// </summary>
	private VerticalSwipeCam Rig(float max) {
		GameObject go = Make("Rig", 0, 0);
		go.AddComponent<SisterHouseCamera>().amalieX = 3;
		VerticalSwipeCam swipe = go.AddComponent<VerticalSwipeCam>();
		swipe.max = max;
		swipe.buttonVisibility = 0.1f;
		Cam.transform.parent = go.transform;
		go.SetActive(true);
		return swipe;
	}

	/// <summary>
	/// Presses without moving, moves up 20 and then 100 pixels, then releases, each step on its own
	/// frame, so the scripts see press, drag and release in turn.
	/// </summary>
	private static void Swipe() {
		Input.MouseHeld = true;
		Frames(1);
		Drag(0, 20);
		Drag(0, 100);
		Release();
	}

	/// <summary>
	/// Compares world position within 0.01 of (x, y, z); on failure the message shows the actual x
	/// and y.
	/// </summary>
	private static void At(Transform t, float x, float y, float z = 0) {
		Assert.True((t.position - new Vector3(x, y, z)).magnitude < 0.01f, t.position.x + " " + t.position.y);
	}

	/// <summary>
	/// The script is added while the object is still inactive, so the caller can set its fields
	/// before activating it and waking the script.
	/// </summary>
	private static GameObject Trigger<T>(out T script, float y = 0) where T : Component {
		GameObject go = Box(typeof(T).Name, 0, y);
		go.GetComponent<BoxCollider>().isTrigger = true;
		script = go.AddComponent<T>();
		return go;
	}

	/// <summary>
	/// An active 1x1 box whose tag is also its name, used as what enters or leaves a trigger.
	/// </summary>
	private static GameObject Body(string tag, float x, float y = 0) {
		GameObject go = Box(tag, x, y);
		go.tag = tag;
		go.SetActive(true);
		return go;
	}

	private static void Put(GameObject go, float x, float y = 0) {
		go.transform.position = new Vector3(x, y, 0);
		Frames(1);
	}

	/// <summary>
	/// The counter's text object starts inactive; tests read its activeSelf to see whether the
	/// counter shows it. needed is set before activation.
	/// </summary>
	private static T Counter<T>(out GameObject text, int needed = 1) where T : TextManager {
		text = Make("Text", 0, 0);
		GameObject go = Make(typeof(T).Name, 0, 0);
		T counter = go.AddComponent<T>();
		counter.needed = needed;
		counter.text = text;
		go.SetActive(true);
		return counter;
	}

	[Fact]
	public void SwipeCamDragsScrollsAndFollowsACinematicMove() {
		SisterSet.SetSister(true);
		VerticalSwipeCam swipe = Rig(10);
		Assert.True(swipe.ButtonVisible);
		Swipe();
		Frames(100);
		// After the upward swipe settles, the camera is expected at amalieX 3 and y 0, with the
		// button hidden.
		At(Cam.transform, 3, 0, -10);
		Assert.False(swipe.ButtonVisible);
		// Scrolls 0.1 for one frame, then sets it back to zero so later frames do not keep
		// scrolling.
		Input.SetAxis("Mouse ScrollWheel", 0.1f);
		Frames(1);
		Input.SetAxis("Mouse ScrollWheel", 0);
		Assert.True(swipe.height > 0);
		Assert.Equal(swipe.height, AkSoundEngine.RTPCs["percentage"]);
		GameObject go = Make("Cinematic", 0, 0);
		CinematicMove move = go.AddComponent<CinematicMove>();
		// With max 10, moving to 0.5 is expected to put the camera at y 5, and AnimateToHeight(1)
		// later at y 10.
		move.to = 0.5f;
		move.duration = 1;
		go.SetActive(true);
		Frames(60);
		At(Cam.transform, 3, 5, -10);
		swipe.SetSwipeAllow(new NoSwipe());
		Swipe();
		At(Cam.transform, 3, 5, -10);
		swipe.SetSwipeAllow(null);
		swipe.AnimateToHeight(1);
		Swipe();
		Frames(60);
		At(Cam.transform, 3, 10, -10);
	}

	[Fact]
	public void VelocitySetsThePercentageBySpeedWhileHeld() {
		GameObject go = Make("Velocity", 0, 0);
		Velocity velocity = go.AddComponent<Velocity>();
		velocity.eventWwiseStart = "start";
		velocity.eventWWiseStop = "stop";
		go.SetActive(true);
		Press(go);
		Assert.Equal(0f, AkSoundEngine.RTPCs["percentage"]);
		Put(go, 0.5f);
		Assert.Equal(0.6f, AkSoundEngine.RTPCs["percentage"]);
		Put(go, 3);
		Assert.Equal(1f, AkSoundEngine.RTPCs["percentage"]);
		Release();
		Assert.Equal(new[] { "start", "stop" }, AkSoundEngine.Events);
	}

	[Fact]
	public void WellBubblesPlayAndFollowThePointerWhileHeld() {
		GameObject bubbles = Make("Bubbles", 0, 0);
		ParticleSystem particles = bubbles.AddComponent<ParticleSystem>();
		PlayPause playPause = bubbles.AddComponent<PlayPause>();
		particles.Play();
		bubbles.transform.position = new Vector3(0, 0, 5);
		bubbles.SetActive(true);
		GameObject go = Make("Well", 0, 0);
		WellBubbles well = go.AddComponent<WellBubbles>();
		well.bubbles = bubbles;
		well.playPause = playPause;
		go.SetActive(true);
		Assert.False(particles.isPlaying);
		Press(go);
		// With orthographic size 5, a pixel is 10 / Screen.height world units on both axes, so 480
		// by 270 pixels is 4800 and 2700 over the height. The expected 40/9 and 2.5 are those
		// values for a screen 1080 pixels high.
		Drag(480, 270);
		Assert.True(particles.isPlaying);
		// The well is expected at the bubbles' z of 5, not at its own starting z of 0.
		At(go.transform, 40 / 9f, 2.5f, 5);
		Release();
		Assert.False(particles.isPlaying);
		Assert.Equal(new[] { "well_bubbles_start", "well_bubbles_stop" }, AkSoundEngine.Events);
	}

	[Fact]
	public void WellLidComesOffOnceItsPieceIsOff() {
		GameObject lid = Box("Lid", -5, 0);
		lid.AddComponent<ClickWellLid>().needed = 1;
		lid.SetActive(true);
		GameObject place = Trigger(out WellLidTrigger trigger);
		trigger.lid = lid;
		place.SetActive(true);
		GameObject piece = Body("L", 0);
		Frames(1);
		// Moving out and back in leaves the piece inside, so the tap below must not remove the
		// lid. Only a tap while the piece is out removes it.
		Put(piece, 3);
		Put(piece, 0);
		Tap(lid);
		Assert.True(lid.activeSelf);
		Put(piece, 3);
		Tap(lid);
		Assert.False(lid.activeSelf);
	}

	[Fact]
	public void CalendarShowsDoneWhileAllDatesAreIn() {
		GameObject calendar = Counter<CalendarManager>(out GameObject done, 2).gameObject;
		GameObject place = Trigger(out TriggerDate date);
		date.calManO = calendar;
		date.tagName = "Date";
		place.SetActive(true);
		// Both dates start at x 3, outside the trigger box at x 0 with half width 0.5. With needed
		// 2, done shows only while both are inside.
		GameObject a = Body("Date", 3), b = Body("Date", 3);
		Put(a, 0);
		Assert.False(done.activeSelf);
		Put(b, 0);
		Assert.True(done.activeSelf);
		Put(a, 3);
		Assert.False(done.activeSelf);
	}

	/// <summary>
	/// Contact opens both gates and removes the trigger only when AddInt was called exactly once.
	/// </summary>
	[Fact]
	public void GateOpensOnContactAtACountOfExactlyOne() {
		// Each call builds its gate at a different y, 3 apart, so the boxes left by earlier calls
		// never overlap the next trigger.
		Assert.Equal("0 0 False", Gate(0, -3));
		Assert.Equal("0 0 False", Gate(2, 0));
		Assert.Equal("90 90 True", Gate(1, 3));
	}

	private string Gate(int count, float y) {
		OpenGate a = Make("Gate", 0, y).AddComponent<OpenGate>(), b = Make("Gate 2", 0, y).AddComponent<OpenGate>();
		a.angle = b.angle = 90;
		a.gameObject.SetActive(true);
		b.gameObject.SetActive(true);
		GameObject go = Trigger(out TriggerGate gate, y);
		gate.openGate = a;
		gate.openGate2 = b;
		go.SetActive(true);
		GameObject body = Body("Player", 3, y);
		// Runs a frame with the body outside before counting and moving it, so the Put below is an
		// entry into the trigger.
		Frames(1);
		for (int i = 0; i < count; i++) {
			gate.AddInt();
		}
		Put(body, 0, y);
		Frames(60);
		// Returns the y angles of both gates and whether the trigger object was destroyed; a
		// destroyed object compares equal to null.
		return $"{a.transform.rotation.eulerAngles.y:0} {b.transform.rotation.eulerAngles.y:0} {go == null}";
	}

	[Fact]
	public void RadioTextShowsWhileTheSliderIsIn() {
		GameObject text = Make("Text", 0, 0);
		GameObject station = Trigger(out TriggerRadioStation radio);
		radio.radioText = text;
		station.SetActive(true);
		GameObject slider = Body("Slider", 3), other = Body("Untagged", -3);
		// An untagged body entering shows nothing, and its leaving does not hide the text that the
		// slider shows.
		Put(other, 0);
		Assert.False(text.activeSelf);
		Put(slider, 0);
		Put(other, -3);
		Assert.True(text.activeSelf);
		Put(slider, 3);
		Assert.False(text.activeSelf);
	}

	[Fact]
	public void ActivateShowsObject2ThenObject3AndGoes() {
		TextManager manager = Counter<TextManager>(out GameObject text);
		GameObject object2 = Make("2", 0, 0), object3 = Make("3", 0, 0), other = Make("Trigger 2", 0, 0);
		GameObject go = Trigger(out TriggerActivate activate);
		activate.object2 = object2;
		activate.object3 = object3;
		activate.trigger1 = go;
		activate.trigger2 = other;
		activate.textScript = manager;
		go.SetActive(true);
		Put(Body("Player", 3), 0);
		Assert.True(object2.activeSelf && text.activeSelf);
		// Put already ran one frame. object3 must still be hidden three frames later and shown two
		// frames after that, at 0.02 seconds a frame.
		Frames(3);
		Assert.False(object3.activeSelf);
		Frames(2);
		Assert.True(object3.activeSelf);
		Assert.True(object2 == null && go == null && other == null);
	}

	[Fact]
	public void ActivateSoundPlaysShowsCountsAndGoes() {
		GameObject shown = Make("Shown", 0, 0);
		GameObject go = Trigger(out TriggerActivateSound activate);
		activate.baseMan = Counter<BasementTextManager>(out GameObject text);
		activate.activateObj = shown;
		activate.triggerSound = "creak";
		go.SetActive(true);
		Put(Body("Player", 3), 0);
		Assert.Equal(new[] { "creak" }, AkSoundEngine.Events);
		Assert.True(shown.activeSelf && text.activeSelf && go == null);
	}

	[Fact]
	public void FirePuffFollowsThePointerAndACleanTapPuffs() {
		Rig(0);
		GameObject puff = Make("Puff", 3, 3), fire = Make("Fire", 0, 0), go = Box("Fire tap", 0, 0);
		Animator[] anims = { fire.AddComponent<Animator>(), fire.AddComponent<Animator>(), fire.AddComponent<Animator>() };
		TouchFire touch = go.AddComponent<TouchFire>();
		touch.puff = puff;
		touch.fire = fire;
		touch.anim = anims[0];
		touch.anim2 = anims[1];
		touch.anim3 = anims[2];
		puff.SetActive(true);
		fire.SetActive(true);
		go.SetActive(true);
		// A tap that moves 20 pixels plays no sound; only the still tap below makes a puff.
		Tap(go, 20);
		Assert.Empty(AkSoundEngine.Events);
		Tap(go);
		At(puff.transform, 0, 0);
		Assert.All(anims, a => Assert.Equal(new[] { "isPressed" }, a.Triggers));
		// The clone of puff made by the tap is parented to fire.
		Assert.Equal(fire.transform, GameObject.Find("Puff(Clone)").transform.parent);
		Assert.Equal(new[] { "_01house_fire_puff" }, AkSoundEngine.Events);
	}

	[Fact]
	public void TurnTapTurnsToThePointerWhileTheSwipeWaits() {
		Rig(10);
		// Scrolls down slightly for one frame, then runs 100 frames to settle; y is read only
		// afterwards.
		Input.SetAxis("Mouse ScrollWheel", -0.01f);
		Frames(1);
		Input.SetAxis("Mouse ScrollWheel", 0);
		Frames(100);
		float y = Cam.transform.position.y;
		GameObject go = Box("Tap", 0, y);
		TurnTap tap = go.AddComponent<TurnTap>();
		tap.min = -45;
		tap.max = 45;
		go.SetActive(true);
		Press(go);
		// The offset (173.2, 100) is about 30 degrees above the x axis, and after the second drag
		// the total (100, 173.2) is about 60. The expected 315 and 330 are those angles less 90,
		// with -60 held at min -45.
		Drag(173.2f, 100);
		Assert.Equal(315, System.Math.Round(go.transform.rotation.eulerAngles.z));
		Drag(-73.2f, 73.2f);
		Assert.Equal(330, System.Math.Round(go.transform.rotation.eulerAngles.z));
		Release();
		// The camera must not move while the tap is held; afterwards a swipe moves it down by more
		// than a unit.
		At(Cam.transform, 0, y, -10);
		Swipe();
		Assert.True(Cam.transform.position.y < y - 1);
	}

	[Fact]
	public void TutorialArrowShowsAfterATapAndFadesOnceTheCameraMoves() {
		Rig(10);
		GameObject arrow = Make("Arrow", 0, 10), go = Box("Tutorial", 0, 10);
		arrow.AddComponent<Animator>();
		SpriteRenderer sprite = arrow.AddComponent<SpriteRenderer>();
		TutorialArrow tutorial = go.AddComponent<TutorialArrow>();
		tutorial.arrow = arrow;
		tutorial.cam = Cam.transform;
		go.SetActive(true);
		Tap(go);
		// The arrow stays hidden for the first eight frames after the tap and shows within four
		// more.
		Frames(8);
		Assert.False(arrow.activeSelf);
		Frames(4);
		Assert.True(arrow.activeSelf);
		Swipe();
		// After the swipe, the alpha stays 1 for 45 frames and reaches 0 within 60 more.
		Frames(45);
		Assert.Equal(1f, sprite.color.a);
		Frames(60);
		Assert.Equal(0f, sprite.color.a);
	}
}
