/*
 * Checks the menu scene through the player: the title intro, level selection with its covers and
 * saved ranks, loading a level, mute, button hover scaling, quitting, and the return from a level.
 * Screens split as in the level tests, with s[0] holding what was printed before the first show.
 * "frames 150" lets the intro finish so the buttons are on screen.
 */
using Xunit;

public class MenuTests {
	
	[Fact]
	public void TitleSlidesInThenButtonsShowWithCarIntroAndSkidSound () {
		string[] s = Game.Play("", "frames 10", "show", "frames 140", "show") ;
		Assert.DoesNotContain("playBtn", s[1]) ;
		Assert.Contains("ModelCar, at (0.0, 0.0, 0.0), animation CarIntro, sound playing volume 4", s[1]) ;
		Assert.Contains("playBtn at 640,520", s[2]) ;
		Assert.Contains("moreBtn at 520,620", s[2]) ;
		Assert.Contains("quitBtn at 760,620", s[2]) ;
		Assert.InRange(Game.Num(s[2], "gameTitle at 640,"), 390, 400) ;
		Assert.Contains("sound stopped", s[2]) ;
		// The skid sound is printed before the first show, so it appears in s[0].
		Assert.Contains("play skid sound", s[0]) ;
	}
	
	[Fact]
	public void PlayOpensLevelSelectionWithLockedLevelsCoveredAndBackReturns () {
		string[] s = Game.Play("", "frames 150", "click playBtn", "show", "click backBtn", "show") ;
		Assert.Contains("interstitial ad requested", s[0]) ;
		Assert.DoesNotContain("gameTitle", s[1]) ;
		Assert.DoesNotContain("playBtn", s[1]) ;
		Assert.Contains("lv1 at", s[1]) ;
		Assert.Contains("lvnum20 at", s[1]) ;
		Assert.Contains("backBtn at", s[1]) ;
		// The trailing space keeps coverlv1 from matching coverlv10 to coverlv19. With empty
		// prefs, only lv1 is open.
		Assert.DoesNotContain("coverlv1 ", s[1]) ;
		for(int i = 2; i <= 20; i++){
			Assert.Contains("coverlv" + i + " at", s[1]) ;
		}
		Assert.Contains("playBtn at", s[2]) ;
		Assert.DoesNotContain("lv1 at", s[2]) ;
		Assert.DoesNotContain("backBtn", s[2]) ;
	}
	
	[Fact]
	public void LevelButtonLoadsItsLevelCarryingGameData () {
		string[] s = Game.Play("TotalLevel 3", "frames 150", "click playBtn", "click lv3", "frames 1", "show") ;
		Assert.Equal(3, Game.Static("WillNoDestroy", "CurrentLevel")) ;
		Assert.StartsWith("Level3", s[1]) ;
		// The GameData object from the menu is still present in Level3.
		Assert.Contains("GameData,", s[1]) ;
		Assert.NotNull(Game.Static("AdmobAdManager", "admobinstance")) ;
	}
	
	[Fact]
	public void CoveredLevelTakesNoClick () {
		string[] s = Game.Play("TotalLevel 3", "frames 150", "click playBtn", "click lv4", "frames 1", "show") ;
		// The click on the covered level does nothing: CurrentLevel keeps its 1, and the scene
		// stays MenuScene.
		Assert.Equal(1, Game.Static("WillNoDestroy", "CurrentLevel")) ;
		Assert.StartsWith("MenuScene", s[1]) ;
	}
	
	[Fact]
	public void UnlockedLevelsAndEachSavedRankComeFromPlayerPrefs () {
		string prefs = "TotalLevel 3\n" ;
		for(int i = 1; i <= 20; i++){
			// The ranks run 3, 0, 1, 2 and repeat; each is shown one frame higher, so lv1 shows
			// frame 4 and lv2 frame 1.
			prefs += "lvRank" + i + " " + (i+2)%4 + "\n" ;
		}
		string[] s = Game.Play(prefs, "frames 150", "click playBtn", "show") ;
		for(int i = 1; i <= 20; i++){
			Assert.Contains("lv" + i + "/rank at 20,60 frame " + ((i+2)%4+1), s[1]) ;
			// With TotalLevel 3, exactly levels 4 and up are covered.
			Assert.Equal(i > 3, s[1].Contains("coverlv" + i + " at")) ;
		}
	}
	
	[Fact]
	public void MuteTogglesVolumeAndIconAndAMutedMenuStartsMuted () {
		string[] s = Game.Play("", "frames 150", "click muteBtn", "show", "click muteBtn", "show", "click muteBtn",
			"click playBtn", "click lv1", "frames 1", "click how2play/okBtn", "click pauseBtn", "click quitBtn", "frames 1", "show") ;
		Assert.Contains("muteBtn/img at 0,0 frame 2", s[1]) ;
		Assert.Contains("AudioListener.volume 0", s[1]) ;
		Assert.Contains("muteBtn/img at 0,0 frame 1", s[2]) ;
		Assert.Contains("AudioListener.volume 1", s[2]) ;
		Assert.StartsWith("MenuScene", s[3]) ;
		Assert.Contains("muteBtn/img at 0,0 frame 2", s[3]) ;
		Assert.Contains("AudioListener.volume 0", s[3]) ;
		Assert.Equal(1, Game.Static("WillNoDestroy", "isMute")) ;
	}
	
	[Fact]
	public void ButtonGrowsUnderThePointerAndShrinksWhenLeftOrLetGo () {
		string[] s = Game.Play("", "frames 150", "press playBtn", "show", "drag 10 10", "show", "press moreBtn", "show", "release", "show") ;
		Assert.Contains("playBtn at 640,520 scale 1.2,1.2", s[1]) ;
		// The "\n" right after the position means no scale, so the button is back to normal size
		// once the pointer leaves it.
		Assert.Contains("playBtn at 640,520\n", s[2]) ;
		Assert.Contains("moreBtn at 520,620 scale 1.2,1.2", s[3]) ;
		Assert.Contains("moreBtn at 520,620\n", s[4]) ;
	}
	
	[Fact]
	public void QuitButtonAndBackKeyEndThePlayer () {
		// One element means no "scene " was ever printed: the player ended before the show ran.
		// Escape ends it even during the intro.
		Assert.Single(Game.Play("", "frames 150", "click quitBtn", "show")) ;
		Assert.Single(Game.Play("", "key Escape down", "show")) ;
	}
	
	[Fact]
	public void ComingBackFromALevelOpensOnTheLevelSelection () {
		string[] s = Game.Play("", "frames 150", "click playBtn", "click lv1", "frames 1", "click how2play/okBtn",
			"click pauseBtn", "click quitBtn", "frames 1", "show") ;
		Assert.StartsWith("MenuScene", s[1]) ;
		// Returning from a level skips the title and opens the level selection.
		Assert.Contains("lv1 at", s[1]) ;
		Assert.DoesNotContain("gameTitle", s[1]) ;
	}
}
