/*
 * Builds the game fresh in each fact and checks how scores, levels, speed, pause, background wrap,
 * scene loads, sorting and backdrop scale come out over frames of 1/60 s run by Game.Wait. Times
 * are picked on either side of a threshold, so each check comes down to a count of frames. Started
 * adds StartGame to the build.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// One class, so that the tests, which share the engine's static state, run one after another.
public class GameTests
{
	private static Game Started()
	{
		var game = Game.Build();
		game.level.StartGame();
		return game;
	}

	/// <summary>
	/// Checks the speed three ways: the level's value, the arm Animator's speed as a share of
	/// BASE_SPEED, and the background moving left by speed/4 over 15 frames. At 160 that is 40
	/// units.
	/// </summary>
	private static void AssertSpeed(Game game, float speed)
	{
		Assert.Equal(speed, game.level.speed);
		Assert.Equal(speed / LevelControl.BASE_SPEED, game.arm.GetComponent<Animator>().speed, 4);
		var x = game.background.transform.localPosition.x;
		game.Wait(.25f);
		Assert.Equal(x - speed / 4, game.background.transform.localPosition.x, 1);
	}

	[Fact]
	public void StartGameBeginsLevelOne()
	{
		var game = Game.Build();
		var banner = game.level.labelLevel.gameObject;
		var ads = Advertisement.shown;
		game.Click(0);
		Assert.Equal(new Vector3(0, -300, 0), game.arm.transform.position);
		game.level.StartGame();
		Assert.Equal("1", game.level.labelLevel.text);
		Assert.Equal("0/17", game.level.labelScoreGood.text);
		Assert.Equal("0/17", game.level.labelScoreBad.text);
		Assert.Equal(ads + 1, Advertisement.shown);
		Assert.True(banner.activeSelf);
		AssertSpeed(game, 160);
		// With the quarter second spent in AssertSpeed, the banner is still on 3.35 s after
		// StartGame and off by 3.55 s.
		game.Wait(3.1f);
		Assert.True(banner.activeSelf);
		game.Wait(.2f);
		Assert.False(banner.activeSelf);
	}

	[Fact]
	public void ClickSlapsOneDiplomatAtATime()
	{
		var game = Started();
		// Diplomat 0 is clicked without playing the slap, then diplomat 2 is clicked. The checks
		// expect the arm at diplomat 0 and a good hit.
		game.diplomats[0].SendMessage("OnMouseDown");
		game.Click(2);
		Assert.InRange(game.arm.transform.position.x - game.diplomats[0].transform.position.x, -5, 5);
		Assert.Contains(game.arm.GetComponent<AudioSource>().played, game.arm.slapSounds);
		Assert.Equal("1/17", game.level.labelScoreGood.text);
		game.Click(2);
		Assert.Equal("1/17", game.level.labelScoreBad.text);
	}

	[Fact]
	public void LevelIsWonAfterHalfASecondAndLostAtOnce()
	{
		var game = Started();
		// Sixteen bad hits out of 17 don't lose. The 17th shows game over at once, and a later hit
		// doesn't show it again.
		for (int i = 0; i < 16; i++)
		{
			game.Click(2);
		}
		Assert.False(game.level.panelGameOver.activeSelf);
		game.Click(2);
		Assert.True(game.level.panelGameOver.activeSelf);
		game.level.panelGameOver.SetActive(false);
		game.Click(2);
		Assert.False(game.level.panelGameOver.activeSelf);

		game = Started();
		var ads = Advertisement.shown;
		for (int i = 0; i < 17; i++)
		{
			game.Click(0);
		}
		// The win panel is expected between 0.4 s and 0.6 s after the last slap, that is between
		// 24 and 36 frames.
		game.Wait(.4f);
		Assert.False(game.level.panelNextLevel.activeSelf);
		game.Wait(.2f);
		Assert.True(game.level.panelNextLevel.activeSelf);
		game.level.panelNextLevel.SetActive(false);
		game.Click(0);
		game.Wait(.6f);
		Assert.False(game.level.panelNextLevel.activeSelf);
		game.level.BroadcastLevelChange();
		Assert.Equal(2, game.level.level);
		Assert.Equal("0/19", game.level.labelScoreGood.text);
		Assert.False(game.level.panelNextLevel.activeSelf);
		Assert.Equal(ads + 1, Advertisement.shown);
		AssertSpeed(game, 170);
	}

	[Fact]
	public void SpeedScalesFromBaseOrIsSet()
	{
		var game = Started();
		game.level.MultiplySpeed(2);
		game.level.MultiplySpeed(2);
		// Two doublings from 160 give 300, not 640.
		AssertSpeed(game, 300);
		game.level.ChangeSpeed(75);
		AssertSpeed(game, 75);
	}

	[Fact]
	public void PauseHoldsBackgroundAndBanner()
	{
		var game = Started();
		game.level.IsPaused(true);
		var x = game.background.transform.localPosition.x;
		game.Wait(5);
		Assert.Equal(x, game.background.transform.localPosition.x);
		Assert.True(game.level.labelLevel.gameObject.activeSelf);
		game.level.IsPaused(false);
		AssertSpeed(game, 160);
	}

	[Fact]
	public void BackgroundWrapsPastHalfItsSize()
	{
		var game = Game.Build();
		game.background.transform.localPosition = new Vector3(-1277, 0, 0);
		game.Wait(1 / 60f);
		// The game isn't started, yet the background moves: one frame keeps it above -1280, and
		// the next wraps it to 1280.
		Assert.InRange(game.background.transform.localPosition.x, -1280, -1277.1f);
		game.Wait(1 / 60f);
		Assert.Equal(1280, game.background.transform.localPosition.x);
	}

	[Fact]
	public void SceneChangesWaitASecond()
	{
		var game = Game.Build();
		game.scene.ChangeCurrentScene();
		Assert.Equal("Menu", Application.levelAsked);
		game.scene.RestartCurrentScene();
		// A restart asked for in the same frame as the change leaves "Menu"; after 1.1 s a restart
		// asks for scene 0.
		Assert.Equal("Menu", Application.levelAsked);
		game.Wait(1.1f);
		game.scene.RestartCurrentScene();
		Assert.Equal("0", Application.levelAsked);
	}

	[Fact]
	public void SortingLayerReachesTheRenderer()
	{
		var renderer = Game.Build().background.GetComponent<MeshRenderer>();
		Assert.Equal("Background", renderer.sortingLayerName);
		Assert.Equal(-1, renderer.sortingOrder);
	}

	[Fact]
	public void BackdropStretchesToTheCamera()
	{
		var game = Game.Build();
		var backdrop = game.backdrop.transform;
		// Camera height is twice the orthographic size, 10, and its width is 10 × 1920/1080 ≈
		// 17.78. Over the 20-unit sprite that gives 0.889 across and 10/10 = 1 up.
		Assert.Equal(10f / 1080 * 1920 / 20, backdrop.localScale.x, 4);
		Assert.Equal(1, backdrop.localScale.y, 4);
		Camera.main.orthographicSize = 10;
		game.backdrop.offset = new Vector2(.5f, .25f);
		game.backdrop.stretchDirection = SpriteStretch.Stretch.Horizontal;
		game.backdrop.SendMessage("scale");
		Assert.Equal(20f / 1080 * 1920 / 20 + .5f, backdrop.localScale.x, 4);
		Assert.Equal(1, backdrop.localScale.y, 4);
		game.backdrop.stretchDirection = SpriteStretch.Stretch.Vertical;
		game.backdrop.SendMessage("scale");
		// Vertical: 2 × 10 / 10 + 0.25 = 2.25, with x kept from the horizontal pass.
		Assert.Equal(2.25f, backdrop.localScale.y, 4);
		Assert.Equal(20f / 1080 * 1920 / 20 + .5f, backdrop.localScale.x, 4);
	}
}
