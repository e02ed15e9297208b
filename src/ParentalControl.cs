/*
 * A parent gate. On enable it sets a random arithmetic question and shows the right answer on one
 * of three text meshes and wrong ones on the other two. A click on the object whose name matches
 * the correct slot (2, 3 or 4) opens opening_Link and hides the parent. A click on Back or a wrong
 * slot only hides the parent.
 */
using UnityEngine;
public class ParentalControl : Touchable {
	public TextMesh question;
	public TextMesh _text1;
	public TextMesh _text2;
	public TextMesh _text3;
	/// <summary>
	/// Static, so it is shared by every instance, and the last question set by any instance decides
	/// it.
	/// </summary>
	private static int correctAnswer;
    public string opening_Link;

	protected override void OnEnable()
		{
		base.OnEnable();
		SetQuestion(Random.Range(1, 6));
		}

	 void Update() {
		 	if( gameObject.activeInHierarchy && Input.GetMouseButtonDown(0))
			{
				// A zero-length raycast hits the collider under the clicked point.
				RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
				
				if(hit.collider != null)
				{
					if(hit.transform.name == "" + correctAnswer)
					{
						
						Application.OpenURL(opening_Link);
						transform.parent.gameObject.SetActive(false);
					}
					else if(hit.transform.name == "Back")
					{
						bool tempActive = gameObject.activeInHierarchy;

						transform.parent.gameObject.SetActive(false);
						
						if(!tempActive)
						{
							SetQuestion(Random.Range(1, 6));	
						}
						
					}
					else if(hit.transform.name == ""+2 || hit.transform.name == ""+3 || hit.transform.name == ""+4)
					{

			
						bool tempActive = gameObject.activeInHierarchy;

						transform.parent.gameObject.SetActive(false);
						if(!tempActive)
						{
							SetQuestion(Random.Range(1, 6));	
						}
						

					}
					else
					{
						
					}
				}
			}
	}
	
	private void SetQuestion(int number)
	{
		int result=0;
		int number2=0;
		// Integer Random.Range excludes its maximum. In case 1, number 1 gives Range(1,1), which
		// returns 1, so the question is 1 - 0 with result 1. In case 3, number 3 becomes 8 and
		// number2 becomes 4. In general number is 2(n+1) and number2 is n+1, so the answer there
		// is always 2.
		int v = Random.Range(0, 4);
		switch(v)
		{
		case 0:
			number2 = number + Random.Range(1, 5);
			question.text = number + " + "+ number2 + " = ?";
			result = number + number2;
			break;
			
		case 1:
			number2 =  number - Random.Range (1,number);
			question.text = number + " - "+ number2 + " = ?";
			result = number - number2;
			break;
			
		case 2:
			number2 =  number + Random.Range (1,5);
			question.text = number + " x "+ number2 + " = ?";
			result = number * number2;
			break;
			
		case 3:
			number ++;
			number *= 2;
			number2 =  number - 2;
			number2 /= 2;
			number2 ++;
			
			question.text = number + " / "+ number2 + " =?";
			
			result = number / number2;
			break;
		}
		
		
		// The integer ranges below each yield a single value. The wrong answers are therefore
		// always the result plus 1, plus 2 and minus 2, by slot.
		int placement = Random.Range(0,3);
		
		if(placement == 0) 
		{_text1.text = "" + result;
			correctAnswer = 2;}
		else
		{_text1.text = "" + (result + Random.Range(1, 2));}
		
		
		if(placement == 1) 
		{_text2.text = "" + result;
			correctAnswer = 3;}
		else 
		{_text2.text = "" + (result + Random.Range(2, 3));}
		
		if(placement == 2) 
		{_text3.text = "" + result;
			correctAnswer = 4;}
		else
		{_text3.text = "" + (result + Random.Range(-2, -1));}
	}
	
	/// <summary>
	/// A touch on the gate itself just hides the parent.
	/// </summary>
	public override void OnTouch ()
		{
		transform.parent.gameObject.SetActive(false);
		}
}
