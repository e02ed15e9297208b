using UnityEngine;

public class SinkMiniGameLauncher : MonoBehaviour {

	int i = 0;

	/// <summary>
	/// The sink game starts on entry only when the number of earlier exits is a non-zero multiple
	/// of 3, so on the 4th, 7th and later entries, counting from the last reset.
	/// </summary>
	public void PlayerEnter () {
		if(i % 3 == 0 && i != 0){
			MiniGameData.Instance.pDatas.Clear();
			MiniGameData.Instance.StartChallenge("Sink" , this.gameObject);
		}
	}

	public void PlayerExit () {
		i ++;
	}
	
	/// <summary>
	/// Resetting to 0 means at least three more exits are needed before the next start.
	/// </summary>
	public void ChallengeComplet (){
		i = 0;
	}

}
