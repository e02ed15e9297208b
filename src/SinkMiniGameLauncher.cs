/*
 * Starts the Sink challenge on a player entry only when the exit count is a nonzero multiple of
 * three, for example after 3 or 6 exits. ChallengeComplet resets the count.
 */
using UnityEngine;

public class SinkMiniGameLauncher : MonoBehaviour {

	int exitCount = 0;

	public void PlayerEnter () {
		if(exitCount % 3 == 0 && exitCount != 0){
			MiniGameData.Instance.pDatas.Clear();
			MiniGameData.Instance.StartChallenge("Sink" , this.gameObject);
		}
	}

	public void PlayerExit () {
		exitCount ++;
	}
	
	public void ChallengeComplet (){
		exitCount = 0;
	}

}
