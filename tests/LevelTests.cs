/*
 * Runs levels through the player and checks what each show prints: the HUD, tutorial, pause,
 * restart, mute, throttle and steering, crashes and burning, parking wins, star ranks, saved
 * progress, time-up, the back key and the car's lift. Most tests start from Game.InLevel1 or from
 * the menu route "frames 150, click playBtn, click lvN" and read the returned screens by index.
 * s[0] holds what was printed before the first show. Each later s[k] holds one shown screen plus
 * whatever the following commands print before the next show. The prefs given to Play set the
 * unlocked level and saved scores, and Game.Prefs reads back what the game wrote.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

public class LevelTests {
	
	// All ten body colliders into the target, long enough at 100% to win, then show.
	static List<string> Park (params string[] before) {
		// The commands in before come first, so a caller can route to a level and take hits before
		// parking.
		List<string> c = new List<string>(before) ;
		for(int i = 1; i <= 10; i++){
			c.Add("enter BodyCollider" + i) ;
		}
		// The parking test reaches 100 percent within 90 frames and wins about 120 frames later,
		// so 220 frames covers both.
		c.Add("frames 220") ;
		c.Add("show") ;
		return c ;
	}
	
	static int Count (string text, string what) {
		return Regex.Matches(text, Regex.Escape(what)).Count ;
	}
	
	[Fact]
	public void HudTimerCountsDownHealthBarFollowsHealthCompleteBarHiddenAtZero () {
		string[] s = Game.InLevel1("show", "frames 60", "show", "hit 10", "show") ;
		// 119.983 is 120 less one frame of 1/60 s, the frame already run after the tutorial's OK.
		Assert.Equal(119.983f, Game.Num(s[1], "timer at 600,20 text \""), 3) ;
		// Num takes the last "text \"" on each screen, which is the timer. Sixty frames of 1/60 s
		// should drop it by exactly 1.
		Assert.Equal(1f, Game.Num(s[1], "text \"") - Game.Num(s[2], "text \""), 3) ;
		Assert.DoesNotContain("completeBar", s[2]) ;
		// With no scale shown the bar is full; hit 10 leaves it at 0.75.
		Assert.Contains("health/bar at 0,0 scale 0.75,1", s[3]) ;
	}
	
	[Fact]
	public void Level1OpensPausedOnTheTutorialOkResumesTutorialButtonReopensLevel2Runs () {
		// TotalLevel 2 unlocks lv2 for the second run.
		string[] s = Game.Play("TotalLevel 2", "frames 150", "click playBtn", "click lv1", "frames 1", "show",
			"click how2play/okBtn", "show", "click tutoBtn", "show") ;
		Assert.Contains("how2play/okBtn at", s[1]) ;
		Assert.DoesNotContain("AcceleBtn", s[1]) ;
		Assert.DoesNotContain("wheel", s[1]) ;
		// Until OK is clicked, the tutorial holds the level paused with its sounds stopped and its
		// controls hidden.
		Assert.Contains("sound stopped", s[1]) ;
		Assert.Contains("Time.timeScale 0", s[1]) ;
		Assert.DoesNotContain("how2play", s[2]) ;
		Assert.Contains("AcceleBtn at", s[2]) ;
		Assert.Contains("wheel at", s[2]) ;
		Assert.Contains("sound playing", s[2]) ;
		Assert.Contains("Time.timeScale 1", s[2]) ;
		Assert.Contains("how2play at", s[3]) ;
		Assert.Contains("Time.timeScale 0", s[3]) ;
		
		// Level 2 opens running, with no tutorial.
		s = Game.Play("TotalLevel 2", "frames 150", "click playBtn", "click lv2", "frames 1", "show") ;
		Assert.DoesNotContain("how2play", s[1]) ;
		Assert.Contains("AcceleBtn at", s[1]) ;
		Assert.Contains("Time.timeScale 1", s[1]) ;
	}
	
	[Fact]
	public void PauseShowsItsMenuStopsSoundsAndRequestsAnAdPauseOrResumeResumes () {
		string[] s = Game.InLevel1("click pauseBtn", "show", "click pauseBtn", "show", "click pauseBtn", "click resumeBtn", "show") ;
		// s[0] also holds the request from the menu's Play click (see MenuTests), plus one from
		// the first pause.
		Assert.Equal(2, Count(s[0], "interstitial ad requested")) ;
		foreach(string btn in new string[] { "resumeBtn", "restartBtn", "quitBtn", "moreBtn" }){
			Assert.Contains(btn + " at", s[1]) ;
			// Neither closing path, clicking pauseBtn again or clicking resumeBtn, leaves any
			// pause-menu button behind.
			Assert.DoesNotContain(btn, s[2] + s[3]) ;
		}
		Assert.DoesNotContain("AcceleBtn", s[1]) ;
		Assert.Contains("sound stopped", s[1]) ;
		Assert.Contains("Time.timeScale 0", s[1]) ;
		Assert.Contains("AcceleBtn at", s[2]) ;
		Assert.Contains("sound playing", s[2]) ;
		Assert.Contains("Time.timeScale 1", s[3]) ;
	}
	
	[Fact]
	public void RestartAndReplayReloadTheLevel () {
		string[] s = Game.Play("TotalLevel 2", "frames 150", "click playBtn", "click lv2", "hit 10", "click pauseBtn",
			"click restartBtn", "frames 1", "show", "hit 10", "click replayBtn", "frames 1", "show") ;
		// Before the first show come the menu's Play click, the pause, and then the restart and
		// reload, giving three requests.
		Assert.Equal(3, Count(s[0], "interstitial ad requested")) ;
		Assert.StartsWith("Level2", s[1]) ;
		// The "\n" right after the position means no scale follows, so health is full again after
		// the reload.
		Assert.Contains("health/bar at 0,0\n", s[1]) ;
		Assert.DoesNotContain("resumeBtn", s[1]) ;
		Assert.StartsWith("Level2", s[2]) ;
		Assert.Contains("health/bar at 0,0\n", s[2]) ;
	}
	
	[Fact]
	public void MuteInALevelTogglesVolumeAndIconAndSoundsStayStopped () {
		string[] s = Game.InLevel1("click muteBtn", "show", "click pauseBtn", "click pauseBtn", "show", "click muteBtn", "show") ;
		Assert.Contains("muteBtn/img at 0,0 frame 2", s[1]) ;
		Assert.Contains("AudioListener.volume 0", s[1]) ;
		// After muting, pausing and resuming, the car's sound is still stopped; the car's h prints
		// as negative zero.
		Assert.Contains("Car, at (0.0, 0.5, 0.0), car h -0 v 0, sound stopped", s[2]) ;
		Assert.Contains("muteBtn/img at 0,0 frame 1", s[3]) ;
		Assert.Contains("AudioListener.volume 1", s[3]) ;
		// Static reads the field from the copy of the game that Play just loaded.
		Assert.Equal(0, Game.Static("WillNoDestroy", "isMute")) ;
	}
	
	[Fact]
	public void ThrottleButtonsAndKeysSetVUpTo07AndDownToMinus1WithBrakeLights () {
		string[] s = Game.InLevel1("press AcceleBtn", "frames 1", "show", "frames 5", "show", "release", "frames 1", "show",
			"press DeceleBtn", "frames 5", "show", "key DownArrow down", "key DownArrow up", "show", "release",
			"key UpArrow down", "frames 3", "show", "key UpArrow up", "frames 1", "show",
			"click pauseBtn", "key UpArrow down", "click pauseBtn", "frames 3", "show") ;
		// One frame after the press, v is 0.3, and the pressed button is dimmed to alpha 0.5.
		Assert.Equal(0.3f, Game.Num(s[1], " v "), 3) ;
		Assert.Contains("AcceleBtn at 1150,636 alpha 0.5", s[1]) ;
		// Five more frames cap v at 0.7.
		Assert.Equal(0.7f, Game.Num(s[2], " v ")) ;
		Assert.Equal(0f, Game.Num(s[3], " v ")) ;
		Assert.Contains("AcceleBtn at 1150,636\n", s[3]) ;
		// Braking drives v to -1 and turns on both brake lights. A DownArrow press and release
		// with no frame between turns them off again (s[5]).
		Assert.Equal(-1f, Game.Num(s[4], " v ")) ;
		Assert.Equal(2, Count(s[4], "light on")) ;
		Assert.Equal(2, Count(s[5], "light off")) ;
		Assert.Equal(0.7f, Game.Num(s[6], " v ")) ;
		Assert.Equal(0f, Game.Num(s[7], " v ")) ;
		// The UpArrow press made during the pause gives no throttle once the game resumes, even
		// though the key is still held.
		Assert.Equal(0f, Game.Num(s[8], " v ")) ;
	}
	
	[Fact]
	public void WheelAndArrowKeysSteerWithinMinus1To1 () {
		string[] s = Game.InLevel1("press wheel", "drag 180 684", "drag 100 719", "frames 1", "show", "release", "frames 20", "show",
			"press wheel", "drag 180 684", "drag 180 664", "frames 1", "show", "release", "frames 20",
			"key RightArrow down", "show", "key LeftArrow down", "show") ;
		// Dragging far enough round the wheel clamps h at 1 and turns the wheel 90 degrees.
		Assert.Equal(1f, Game.Num(s[1], "car h ")) ;
		Assert.Contains("wheel at 10,594 rotation 90", s[1]) ;
		// Twenty frames after release, h is back at 0.
		Assert.Equal(0f, Game.Num(s[2], "car h ")) ;
		Assert.InRange(Game.Num(s[3], "car h "), -0.3f, -0.2f) ;
		// RightArrow alone gives 0.5. With LeftArrow held too the two cancel to 0.
		Assert.Equal(0.5f, Game.Num(s[4], "car h ")) ;
		Assert.Equal(0f, Game.Num(s[5], "car h ")) ;
	}
	
	[Fact]
	public void CrashCostsHealthWithSparksAndCrashSoundUnlessMutedSmokeUnder100 () {
		string[] s = Game.InLevel1("hit 2", "show", "hit 4", "frames 59", "show", "frames 1", "show",
			"hit 10", "hit 9", "show", "click muteBtn", "hit 3") ;
		// A hit of 2 only trims health, to 0.99, and sets off no sparks.
		Assert.Contains("health/bar at 0,0 scale 0.99,1", s[1]) ;
		Assert.DoesNotContain("emitting", s[1]) ;
		// The sparks from hit 4 still emit after 59 frames and stop on the 60th.
		Assert.Contains("Sparks, at (0.0, 0.5, 0.0), particles emitting", s[2]) ;
		Assert.DoesNotContain("emitting", s[3]) ;
		// Once further hits bring health under 100, the large smoke runs at size 2..4.
		Assert.Contains("Fluffy Smoke Large, at (0.0, 0.0, 0.0), particles size 2..4", s[4]) ;
		// The screens are joined because clips are printed wherever they fall between shows. The
		// hit made after muting adds no crash clip.
		Assert.Equal(3, Count(string.Join("", s), "play clip crash")) ;
	}
	
	[Fact]
	public void ZeroHealthBurnsThenLosesWithAScore () {
		// Zero health first burns; the lose screen comes on the 180th frame, 179 frames being too
		// few.
		string[] s = Game.InLevel1("hit 20", "show", "frames 179", "show", "frames 1", "show") ;
		Assert.Contains("play clip fire", s[0]) ;
		Assert.Contains("Fluffy Smoke Large, at (0.0, 0.0, 0.0), particles size 8..12", s[1]) ;
		Assert.Contains("Small explosion, at (0.0, 0.0, 0.0), particles size 0.8..1.2", s[1]) ;
		Assert.DoesNotContain("loseTxt", s[2]) ;
		foreach(string shown in new string[] { "loseTxt", "restartBtn", "quitBtn", "moreBtn", "levelScoreTxt at 670,280 text \"1250\"" }){
			Assert.Contains(shown, s[3]) ;
		}
		Assert.DoesNotContain("AcceleBtn", s[3]) ;
		Assert.DoesNotContain("wheel", s[3]) ;
		// The lose score is saved as lvScore1 as well as shown.
		Assert.Contains("lvScore1 1250", Game.Prefs()) ;
	}
	
	[Fact]
	public void ParkingRaisesThePercentAnd120FramesAt100WinsSavesAndContinues () {
		// Entering Wheel is not meant to count. BodyCollider1 alone for 10 frames gives 10 percent
		// and a bar scale of 0.1.
		List<string> c = new List<string> { "frames 150", "click playBtn", "click lv1", "frames 1", "click how2play/okBtn",
			"enter Wheel", "enter BodyCollider1", "frames 10", "show", "exit BodyCollider1", "frames 20", "show" } ;
		for(int i = 1; i <= 10; i++){
			c.Add("enter BodyCollider" + i) ;
		}
		c.AddRange(new string[] { "frames 90", "show", "frames 118", "show", "frames 1", "show", "click continueBtn", "frames 1", "show" }) ;
		string[] s = Game.Play("", c) ;
		Assert.Contains("completeBar/bar at 0,0 scale 0.1,1", s[1]) ;
		Assert.Contains("completeBar/percentTxt at 0,15 text \"10\"", s[1]) ;
		// Twenty frames after the exit, the bar is hidden, as at 0 percent.
		Assert.DoesNotContain("completeBar", s[2]) ;
		Assert.Contains("completeBar/percentTxt at 0,15 text \"100\"", s[3]) ;
		// The win comes only on the frame after the 118 that follow the screen showing 100
		// percent.
		Assert.DoesNotContain("winTxt", s[4]) ;
		foreach(string shown in new string[] { "winTxt", "continueBtn", "quitBtn", "moreBtn", "levelScoreTxt at 670,280 text \"3460\"", "totalScoreTxt", "starRank at 640,180 frame 3" }){
			Assert.Contains(shown, s[5]) ;
		}
		Assert.DoesNotContain("AcceleBtn", s[5]) ;
		// s[5] runs from the win screen's show to the next show, so this request is printed by the
		// continue click or by the load that follows it.
		Assert.Contains("interstitial ad requested", s[5]) ;
		// From empty prefs, the win saves rank 3 and raises TotalLevel from its default to 2.
		Assert.Contains("lvRank1 3", Game.Prefs()) ;
		Assert.Contains("TotalLevel 2", Game.Prefs()) ;
		Assert.StartsWith("MenuScene", s[6]) ;
		// The trailing space keeps "coverlv2 " from matching coverlv20. After the win lv2 is open
		// and lv3 is still covered.
		Assert.DoesNotContain("coverlv2 ", s[6]) ;
		Assert.Contains("coverlv3 at", s[6]) ;
	}
	
	[Fact]
	public void StarRankByHealthBandSavedOnlyWhenBetter () {
		// Each run is saved prefs, hit size and expected star frame. Hits of 4 give 3 stars, 5 to
		// 14 give 2, and 15 gives 1.
		foreach(string[] run in new string[][] { new[] { "", "4", "3" }, new[] { "", "5", "2" }, new[] { "", "14", "2" }, new[] { "", "15", "1" }, new[] { "lvRank1 3", "15", "1" } }){
			string[] s = Game.Play(run[0], Park("frames 150", "click playBtn", "click lv1", "frames 1", "click how2play/okBtn", "hit " + run[1])) ;
			Assert.Contains("starRank at 640,180 frame " + run[2], s[1]) ;
			// A rank is saved only when it beats the stored one, so a stored 3 survives a 1-star
			// win.
			Assert.Contains("lvRank1 " + (run[0] == "" ? run[2] : "3"), Game.Prefs()) ;
		}
	}
	
	[Fact]
	public void WinningRaisesTotalLevelOnlyOnTheNewestLevelAndNotPast20 () {
		// Winning lv20 stays at 20, the cap.
		Game.Play("TotalLevel 20", Park("frames 150", "click playBtn", "click lv20")) ;
		Assert.Contains("TotalLevel 20", Game.Prefs()) ;
		// Winning lv2 with three levels open leaves TotalLevel at 3, since only the newest open
		// level raises it.
		Game.Play("TotalLevel 3", Park("frames 150", "click playBtn", "click lv2")) ;
		Assert.Contains("TotalLevel 3", Game.Prefs()) ;
	}
	
	[Fact]
	public void LevelScoreSavedOnlyWhenHigherAndTotalIsTheSumOfSavedScores () {
		// The total adds every saved score, even lvScore3 of a level that TotalLevel 2 leaves
		// locked.
		string[] s = Game.Play("TotalLevel 2\nlvScore1 99999\nlvScore3 7", Park("frames 150", "click playBtn", "click lv2")) ;
		float level = Game.Num(s[1], "levelScoreTxt at 670,280 text \"") ;
		Assert.Contains("lvScore2 " + level, Game.Prefs()) ;
		Assert.Equal(99999 + 7 + level, Game.Num(s[1], "totalScoreTxt at 670,350 text \"")) ;
		
		// A new score lower than the saved 99999 is neither saved nor added.
		s = Game.Play("TotalLevel 2\nlvScore2 99999", Park("frames 150", "click playBtn", "click lv2")) ;
		Assert.Contains("lvScore2 99999", Game.Prefs()) ;
		Assert.Equal(99999, Game.Num(s[1], "totalScoreTxt at 670,350 text \"")) ;
	}
	
	[Fact]
	public void TimeUpEndsWithAScore () {
		// 120 s at 1/60 s a frame is 7200 frames. With one frame counted at the OK, 7198 more
		// leave time on the clock, and two more end it.
		string[] s = Game.InLevel1("frames 7198", "show", "frames 2", "show") ;
		Assert.DoesNotContain("timeupTxt", s[1]) ;
		// s[1] holds what "frames 2" printed after that show, which is when the ad was requested.
		Assert.Contains("interstitial ad requested", s[1]) ;
		foreach(string shown in new string[] { "timeupTxt", "restartBtn", "quitBtn", "moreBtn", "levelScoreTxt at 670,280 text \"2050\"" }){
			Assert.Contains(shown, s[2]) ;
		}
		Assert.DoesNotContain("AcceleBtn", s[2]) ;
	}
	
	[Fact]
	public void BackKeyAndGoingToTheBackgroundPause () {
		// The "pause" command sends the game to the background, and that pauses the game just as
		// Escape did.
		string[] s = Game.InLevel1("key Escape down", "key Escape up", "show", "click resumeBtn", "pause", "show") ;
		Assert.Contains("resumeBtn at", s[1]) ;
		Assert.Contains("Time.timeScale 0", s[1]) ;
		Assert.Contains("resumeBtn at", s[2]) ;
		Assert.DoesNotContain("AcceleBtn", s[2]) ;
	}
	
	[Fact]
	public void ArrowFacesTheTargetAndTheCarIsLiftedBackToItsYAxis () {
		string[] s = Game.Play("TotalLevel 2", LiftCar()) ;
		Assert.Contains("arrow, at (0.0, 3.0, 0.0) facing (0.0, -0.1, 1.0)", s[1]) ;
		Assert.Contains("Car, at (1.0, 0.5, 3.0)", s[1]) ;
	}
	
	/// <summary>
	/// The body runs only as the player reads commands, so Game.game already refers to the copy
	/// loaded by this Play. Types must come from that copy, because the test's own types would not
	/// match the game's.
	/// </summary>
	IEnumerable<string> LiftCar () {
		foreach(string c in new string[] { "frames 150", "click playBtn", "click lv2", "frames 1" }){
			yield return c ;
		}
		object car = Game.game.GetType("UnityEngine.GameObject").GetMethod("Find").Invoke(null, new object[] { "Car" }) ;
		object t = car.GetType().GetProperty("transform").GetValue(car) ;
		// Puts the car at (1, -2, 3) between two commands; one frame later it should stand at y
		// 0.5 again.
		t.GetType().GetField("position").SetValue(t, Activator.CreateInstance(Game.game.GetType("UnityEngine.Vector3"), 1f, -2f, 3f)) ;
		yield return "frames 1" ;
		yield return "show" ;
	}
}
