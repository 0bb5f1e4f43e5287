using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The game's static state is shared, so every test is in this one class, which xunit runs serially.
public class GameTests {
	readonly StringWriter log = new StringWriter ();
	// Tags of what is removed before each step, so that it ends no game that a test is not about.
	string[] hazards = { };
	static readonly string[] MeteorsAndShips = { "thienthach", "Ship" };

	public GameTests () {
		// Output is captured before Program.Begin, because Heard counts the sound lines written to
		// it since the test began.
		Console.SetOut (log);
		// As at a fresh start of the program.
		Time.timeScale = 1;
		scoreScript.score = 0;
		control.popupB = false;
		Program.Begin ();
	}

	string Step (string line) {
		foreach (var g in Engine.scene.Where (g => hazards.Contains (g.tag)))
			UnityEngine.Object.Destroy (g);
		return Program.Step (line);
	}

	// Runs frames until done, and returns how many.
	int Until (Func<bool> done) {
		int n = 0;
		for (; !done (); n++) {
			// At most 3000 frames, so a condition that never holds fails the test instead of
			// hanging it.
			Assert.True (n < 3000);
			Step ("1");
		}
		return n;
	}

	List<GameObject> Objects (string name) { return Engine.scene.Where (g => g.name == name).ToList (); }

	/// <summary>
	/// The trailing space keeps a clip from also matching a longer name that starts with it.
	/// </summary>
	int Heard (string clip) { return Regex.Matches (log.ToString (), "sound " + clip + " ").Count; }

	Ball_script ToMain () {
		Assert.StartsWith ("Main", Step ("Start_btn"));
		// Steps past the frames that Main opens frozen for.
		Step ("52");
		return Program.Find ("ball").GetComponent<Ball_script> ();
	}

	[Fact]
	public void StartSceneMeteorsCrossFromBothSidesAndStartButtonLoadsMain () {
		var spawnX = new Dictionary<GameObject, float> ();
		GameObject first = null;
		Until (() => {
			foreach (var m in Objects ("meteor")) {
				first ??= m;
				spawnX.TryAdd (m, m.transform.position.x);
			}
			// Ends once meteors from both sides have been seen and the first one has left the
			// scene.
			return spawnX.Values.Distinct ().Count () == 2 && !Engine.scene.Contains (first);
		});
		Step ("1");
		Assert.Equal (1, Heard ("music"));
		var sprites = Program.Find ("start").GetComponent<ControlStart> ().TtSprite;
		foreach (var (m, x) in spawnX) {
			// The velocity sign opposite to the spawn side means each meteor heads across the
			// screen.
			Assert.Equal (543, Math.Abs (x));
			Assert.True (m.GetComponent<Rigidbody2D> ().velocity.x * x < 0);
			Assert.Contains (m.GetComponent<SpriteRenderer> ().sprite, sprites);
		}
		// dellAll takes the first meteor off at the far edge.
		Assert.InRange (first.transform.position.x * Math.Sign (spawnX[first]), -700, -600);
		Assert.StartsWith ("Main", Step ("Start_btn"));
	}

	[Fact]
	public void MainOpensFrozenForAboutFiftyFrames () {
		Step ("Start_btn");
		// Still frozen after 45 frames and running after 55, so the freeze ends in between.
		Assert.Contains ("time 0 | ball y 0", Step ("45"));
		Assert.Contains ("time 1", Step ("10"));
	}

	[Fact]
	public void DemobFlipsTheBallExceptInsideTheOkokZone () {
		hazards = MeteorsAndShips;
		var ball = ToMain ();
		Step ("demob");
		Assert.Equal (-600, ball.speed);
		Assert.Equal (-1, ball.transform.localScale.y);
		Assert.Equal (1, Heard ("flip"));
		Until (() => ball.transform.position.y < -250);
		Step ("demob");
		Assert.Equal (-600, ball.speed);
		// Below y -250 a tap neither reverses the speed nor plays the flip sound.
		Assert.Equal (1, Heard ("flip"));
	}

	[Fact]
	public void BricksBounceTheBallAndCoinsComeAfterTwoHitsOneAtATime () {
		hazards = MeteorsAndShips;
		var ball = ToMain ();
		Until (() => ball.speed < 0);
		Assert.Equal (1, Heard ("brick"));
		var coin = Assert.Single (Objects ("coin")).transform.position;
		Assert.Equal ((0f, 0f), (coin.x, coin.y));
		Assert.Equal (2, Objects ("effect").Count);
		// Two more hits on the top brick while the coin is out bring no second one.
		for (int i = 0; i < 2; i++) {
			Step ("10");
			Step ("demob");
			Until (() => ball.speed < 0);
		}
		Assert.Equal (3, Heard ("brick"));
		Assert.Single (Objects ("coin"));

		Until (() => scoreScript.score == 1);
		Assert.Empty (Objects ("coin"));
		Assert.Equal (1, Heard ("coin"));
		Assert.Equal (5, Objects ("effect").Count);
		Assert.Contains ("| Score: 1", Step ("1"));
		Until (() => Objects ("coin").Count == 1);
		Assert.Equal (5, Heard ("brick"));
	}

	[Fact]
	public void EveryTwentySecondsAWarningThenAShipAtTheBallsHeight () {
		hazards = new[] { "thienthach" };
		var ball = ToMain ();
		// About 1000 frames for twenty seconds, so a frame stands for about 0.02 s.
		Assert.InRange (Until (() => Program.Find ("ship") != null), 990, 1010);
		var ship = Program.Find ("ship");
		var warning = Program.Find ("warning").transform.position;
		Assert.Equal ((-550f, -250f), (ship.transform.position.x, warning.x));
		Assert.Equal (ship.transform.position.y, warning.y);
		Assert.InRange (ship.transform.position.y - ball.transform.position.y, -12, 12);
		Assert.InRange (Until (() => Program.Find ("warning") == null), 98, 102);
		Assert.True (ship.GetComponent<Rigidbody2D> ().velocity.x > 0);
		Assert.True (ship.transform.position.x > -550);
	}

	[Fact]
	public void MeteorsEverySevenTenthsOfASecondAndADiamondEveryFortyThatScoresFive () {
		hazards = MeteorsAndShips;
		var ball = ToMain ();
		// Takes off the meteors that have moved already.
		Step ("1");
		var spawnX = new List<float> ();
		int n = Until (() => {
			spawnX.AddRange (Objects ("meteor").Select (m => m.transform.position.x));
			return Program.Find ("diamond") != null;
		});
		Assert.InRange (n, 1990, 2010);
		// Meteors are removed before every step, so each is seen once, in its spawn frame. One per
		// 35 frames over about 2000 frames gives roughly 55 to 58.
		Assert.InRange (spawnX.Count, n / 36, n / 35 + 1);
		Assert.Equal (new[] { -600f, 600f }, spawnX.Distinct ().OrderBy (x => x));
		var diamond = Program.Find ("diamond").transform;
		Assert.Equal (550, diamond.position.x);
		// Taps keep the ball at the diamond's height until it is taken.
		int score = 0;
		while (Engine.scene.Contains (diamond.gameObject)) {
			// Read before the step, so the last value is the score just before the diamond is
			// taken.
			score = scoreScript.score;
			Assert.True (diamond.position.x > -600);
			// Taps whenever the ball is moving away from the diamond's height.
			Step ((ball.transform.position.y - diamond.position.y) * ball.speed > 0 ? "demob" : "1");
		}
		Assert.Equal (score + 5, scoreScript.score);
		Assert.Contains (Objects ("effect"), e => e.transform.position.x == diamond.position.x);
	}

	[Fact]
	public void AHitEndsTheGameKeepsOnlyABeatenHighScoreAndRestartAndMenuLeave () {
		// With coins and diamonds gone, the score stays at the value set here until the hit.
		hazards = new[] { "Coin", "Diamond" };
		PlayerPrefs.SetInt ("highS", 5);
		scoreScript.score = 7;
		var ball = ToMain ();
		Until (() => ball.PopupThongbao.activeSelf);
		Assert.Equal (("Score: 7", "HighScore: 7"), (ball.scoreEnd.text, ball.HighScoreEnd.text));
		Assert.Equal ((0f, 0), (Time.timeScale, scoreScript.score));
		Assert.Equal (1, Heard ("over"));

		Assert.StartsWith ("Main", Step ("restart"));
		ball = Program.Find ("ball").GetComponent<Ball_script> ();
		Assert.False (ball.PopupThongbao.activeSelf);
		Step ("52");
		Until (() => ball.PopupThongbao.activeSelf);
		// A score of 0 does not beat 7, so the stored high score stays.
		Assert.Equal (("Score: 0", "HighScore: 7"), (ball.scoreEnd.text, ball.HighScoreEnd.text));

		Assert.StartsWith ("Start", Step ("menu"));
		Assert.Equal (1, Time.timeScale);
		Assert.False (control.popupB);
	}

	[Fact]
	public void PauseSwitchesToOneAndAHalfSpeedAndBack () {
		ToMain ();
		Step ("pause");
		Assert.Equal (1.5f, Time.timeScale);
		Step ("pause");
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void AMeteorInTheHintZoneWarnsAndFxendEndsTheEffects () {
		ToMain ();
		int before = 0, atOrigin = 0;
		Until (() => {
			before = atOrigin;
			atOrigin = Objects ("effect").Count (e => e.transform.position.x == 0 && e.transform.position.y == 0);
			return Heard ("alarm") > 0;
		});
		// The frame that sounds the alarm adds effects at the origin.
		Assert.True (atOrigin > before);
		Assert.Contains ("ti chet", log.ToString ());
		var effects = Objects ("effect");
		Step ("fxend");
		Assert.DoesNotContain (effects, Engine.scene.Contains);
	}
}
