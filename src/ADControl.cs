/*
 * Initializes Unity Ads with test mode off on start, and shows an ad when a level-change message
 * arrives and one is ready.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class ADControl : MonoBehaviour {
	// Use this for initialization
	void Start () {
		Advertisement.Initialize("YOUR_GAME_ID", false);
	}

	private void ChangeLevelMessage(int levelNum) {
		// If no ad is loaded yet, nothing is shown and the request is dropped.
		if (Advertisement.isReady()) {
			Advertisement.Show();
		}
	}
}
