/*
 * Makes a part that can be dragged and that locks onto a target named by the name field. While the
 * part is dragged, Update holds its rotation to the starting y angle. If it is released while not
 * connected, Update sends it home. While it overlaps the target, the trigger callbacks count it
 * once in both partsPlaced and FinAtelierRobot.partPlaced and switch off ReplaceStethoscope's
 * snap-back. Once released, the part snaps to the target. Leaving the target undoes the count and
 * turns the snap-back on again.
 */
using UnityEngine;

public class PlaceBodyParts : MonoBehaviour
{

	/// <summary>
	/// Name of the target object this part must touch; it hides the inherited Object.name.
	/// </summary>
	public string name;
	private	Vector3 startPos;
	private bool lineRaccordee;
	private float angleY;
	public GameObject soundPoser;
	public int partsPlaced = 0;
	bool oneTime = false;
	public GameObject fin;


	void Start()
	{
		startPos = gameObject.transform.position;
		angleY = gameObject.transform.eulerAngles.y;
	}

	
	void Update()
	{
		
		if (gameObject.GetComponent<IsDragDrop>().draging)
		{
			gameObject.transform.eulerAngles = new Vector3(0, angleY, 0);
		}
		
		// These checks run every frame, so a part released anywhere but on its target goes
		// straight back to startPos.
		if (lineRaccordee == false && gameObject.transform.position != startPos && gameObject.GetComponent<IsDragDrop>().draging == false)
		{
			gameObject.transform.position = startPos;
		}
		
	}

	public void OnTriggerStay2D(Collider2D other)
	{
		if (other.gameObject.name == name)
		{
			lineRaccordee = true;
			gameObject.GetComponent<ReplaceStethoscope> ().enabled = false;
				// OnTriggerStay2D fires every frame of overlap, so oneTime lets the count rise
				// only once per entry.
				if (!oneTime) {
				partsPlaced++;
				if (fin.GetComponent<FinAtelierRobot>() != null)
					fin.GetComponent<FinAtelierRobot>().partPlaced++;
				oneTime = true;
				}
				// Snapping waits for the drag to end. While the part is still held it is only
				// counted, and it then locks with its collider and ScriptCafe turned off.
				if (gameObject.GetComponent<IsDragDrop>().draging == false)
				{
					gameObject.transform.position = new Vector3(other.gameObject.transform.position.x,other.gameObject.transform.position.y,other.gameObject.transform.position.z);
					soundPoser.audio.Play();
					gameObject.collider2D.enabled = false;
					gameObject.transform.eulerAngles = new Vector3( other.gameObject.transform.eulerAngles.x, other.gameObject.transform.eulerAngles.y, other.gameObject.transform.eulerAngles.z);
					gameObject.GetComponent<ScriptCafe>().enabled = false;
				}
		}
	}

		public void OnTriggerExit2D(Collider2D other)
	{
		if (other.gameObject.name == name)
		{
			partsPlaced--;
			if (fin.GetComponent<FinAtelierRobot>() != null)
				fin.GetComponent<FinAtelierRobot>().partPlaced--;
			lineRaccordee = false;
				oneTime = false;
			gameObject.GetComponent<ReplaceStethoscope> ().enabled = true;
		}

		
	}
	
	
}
