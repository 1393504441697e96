using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class HuntTests : Play {
	[Fact]
	public void levelplaysitstimelionsandhealth () {
		play ("ScreenTracer nextscreen Levels", "ScreenTracer nextscreen Guns", "Menu playpressed");
		Assert.Equal (2, SceneManager.GetActiveScene ().buildIndex);
		Assert.Equal (90, PlayerPrefs.GetInt ("TotalTime"));
		Assert.Equal (20f, PlayerPrefs.GetFloat ("TotalHealth"));
		Assert.Equal ("0/3", text ("Target"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Played"));
		play ("wait 24.8");
		Assert.Equal ("01:05", text ("Time"));
	}
}
