using UnityEngine;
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
		Assert.Contains("play skid sound", s[0]) ;
	}
}
