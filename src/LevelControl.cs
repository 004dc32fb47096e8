/*
 * Drives levels and scoring: ChangeLevelMessage resets both counts, sets speed and scoreLimit from
 * the level number, replays the level label fade and broadcasts the speed. ChangeScore then counts
 * hits until one count reaches scoreLimit, after which CheckForWin shows the victory panel half a
 * second later or the game-over panel at once, each with a broadcast to children. Clicks reach the
 * arm only once a level is set.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelControl : MonoBehaviour 
{
	[SerializeField]
	[Header("Components")]
	private AmericanArm _arm;

	[Header("params")]
	public int level = 0;
	public int scoreBad = 0;
	public int scoreGood = 0;

	public static float BASE_SPEED = 150f;
	public float speed = BASE_SPEED;

	public int scoreLimit = 10;

	[Header("GUI")]
	public Text labelScoreGood;
	public Text labelScoreBad;
	public Text labelLevel;
	public GameObject panelGameOver;
	public GameObject panelNextLevel;

	private void Awake() 
	{
		// Time.timeScale is global, so this clears any pause left over when the object loads.
		IsPaused(false);
		_arm = GetComponentInChildren<AmericanArm>();
	}

	private void Start() 
	{
		UpdateUIScore();
		BroadcastSpeedChange();
	}

	public void IsPaused(bool val) 
	{
		Time.timeScale = val ? 0 : 1;
	}

	//msgs
	public void DiplomatClicked(Diplomat diplomat)
	{
		// level stays 0 until the first ChangeLevelMessage, so clicks before StartGame do nothing.
		if (level <= 0)
		{
			return;
		}

		_arm.Slap(diplomat);
	}

	//score
	public void ChangeScore(int val)
	{
		// Once a count has reached the limit the round is decided, so later hits neither count nor
		// end it again.
		if (level < 1 || scoreGood >= scoreLimit || scoreBad >= scoreLimit)
		{
			return;
		}

		// Any negative val adds one bad point; zero or positive adds one good point, whatever its
		// size.
		if (val < 0) 
		{
			scoreBad ++;
		}
		else 
		{
			scoreGood ++;
		}

		UpdateUIScore();
		CheckForWin();
	}

	//gui
	private void UpdateUIScore()
	{
		this.labelScoreBad.text = scoreBad + "/" + scoreLimit;
		this.labelScoreGood.text = scoreGood + "/" + scoreLimit;
	}

	private void CheckForWin()
	{
		if (scoreGood >= scoreLimit)
		{
			StartCoroutine(DelayedWin());
		}
		else if (scoreBad >= scoreLimit)
		{
			BroadcastMessage("LevelLoseMessage", SendMessageOptions.DontRequireReceiver);
			panelGameOver.SetActive(true);
		}
	}

    IEnumerator DelayedWin()
    {
        yield return new WaitForSeconds(.5f);
        BroadcastMessage("LevelVictoryMessage", SendMessageOptions.DontRequireReceiver);
		panelNextLevel.SetActive(true);
    }

	//level
	public void StartGame() 
	{
		BroadcastLevelChange();
	}

	private IEnumerator LevelShow(Color color, float duration)
	{

		labelLevel.gameObject.SetActive(true);

		float animDuration = .5f;
		
	    float targetAlpha = 1;

		labelLevel.CrossFadeAlpha(0,0,true);
		labelLevel.CrossFadeAlpha(targetAlpha, animDuration, true);

        foreach (RectTransform child in labelLevel.rectTransform)
        {
			child.GetComponent<Text>().CrossFadeAlpha(0,0,true);
			child.GetComponent<Text>().CrossFadeAlpha(targetAlpha, animDuration, true);
        }

		yield return new WaitForSeconds(duration);

		targetAlpha = 0;

		labelLevel.CrossFadeAlpha(1,0,true);
		labelLevel.CrossFadeAlpha(targetAlpha, animDuration, true);

        foreach (RectTransform child in labelLevel.rectTransform)
        {
			child.GetComponent<Text>().CrossFadeAlpha(targetAlpha, animDuration, true);
        }

		yield return new WaitForSeconds(animDuration);

		labelLevel.gameObject.SetActive(false);
	}

	//speed
	public void ChangeSpeed(float val)
	{
		speed = val;
		BroadcastSpeedChange();
	}

	public void MultiplySpeed(float val)
	{
		// Scales BASE_SPEED, not the level speed: a factor of 2 gives 300 at any level.
		speed = BASE_SPEED * val;
		BroadcastSpeedChange();
	}

	[ContextMenu("Change Game Speed")]
	private void BroadcastSpeedChange() 
	{
		BroadcastMessage("ChangeSpeedMessage", speed, SendMessageOptions.DontRequireReceiver);
	}

	//msg
	[ContextMenu("Change Level")]
	public void BroadcastLevelChange()
	{
		// BroadcastMessage also reaches this object itself, so its own ChangeLevelMessage sets
		// level to level + 1.
		BroadcastMessage("ChangeLevelMessage", level + 1, SendMessageOptions.DontRequireReceiver);
	}

	private void ChangeLevelMessage(int levelNum) 
	{
		IsPaused(false);

		panelGameOver.SetActive(false);
		panelNextLevel.SetActive(false);

		level = levelNum;
		labelLevel.text = level + string.Empty;

		// Level 3 gives speed 150 + 30 = 180 and scoreLimit 3 * 2 + 15 = 21.
		speed = BASE_SPEED + 10 * level;

		scoreBad = 0;
		scoreGood = 0;

		scoreLimit = level * 2 + 15;

		UpdateUIScore();

		// Cancels a pending DelayedWin and any running label fade before the new one starts.
		StopAllCoroutines();
		StartCoroutine(LevelShow(Color.white, 3));
		BroadcastSpeedChange();
	}
 }
