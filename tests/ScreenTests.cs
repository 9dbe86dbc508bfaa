/*
 * Loads the scene at three screen sizes and checks the camera's field of view, the x offsets of
 * the buttons and counters, and that the play-time controls start hidden. It does not derive from
 * GameTest and clears PlayerPrefs itself before each load.
 */
using UnityEngine;
using Xunit;

public class ScreenTests
{
	// Job 14: the camera and buttons fit a 3:2 or a 16:9 screen; the play-time buttons are hidden at start.
	[Theory]
	[InlineData(960, 640, 69f)]
	[InlineData(1920, 1080, 60f)]
	[InlineData(1024, 768, 60f)]
	public void TheLayoutFitsTheScreen(int width, int height, float fieldOfView)
	{
		PlayerPrefs.DeleteAll();
		Scene.Load(width, height);
		// Only the 1920 by 1080 case moves the controls. 960 by 640 widens the view to 69 degrees,
		// while 1024 by 768 keeps 60 degrees and zero offsets.
		bool wide = width == 1920;
		Assert.Equal(fieldOfView, Scene.Get("Main Camera").camera.fieldOfView);
		Assert.Equal(wide ? -11.53125f : 0f, Scene.Get("MainButtons").transform.localPosition.x);
		Assert.Equal(wide ? -11.2072112f : 0f, Scene.Get("GUICOUNT").transform.localPosition.x);
		Assert.Equal(wide ? 62.151462f : 0f, Scene.Get("BPause").transform.localPosition.x);
		Assert.Equal(wide ? -10f : 0f, Scene.Get("BSun").transform.position.x);
		Assert.Equal(wide ? -38.31496f : 0f, Scene.Get("BMainMenu").transform.localPosition.x);
		Assert.Equal(wide ? 12f : 0f, Scene.Get("Shop/Right").transform.localPosition.x);
		foreach (string hidden in new[] { "TsunamiButton", "MeteorButton", "GUICOUNT", "BPause", "PauseButtons" })
			Assert.False(Scene.Get(hidden).activeSelf);
		Assert.Null(Scene.Get("TsunamiButton").transform.parent);
	}
}
