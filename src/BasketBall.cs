/*
 * Counts balls that pass through a basket trigger, up to 99, and shows the score with two digit
 * sprites. It also drives the hoop and scoreboard animations.
 */
using System;
using System.Collections;
using UnityEngine;


public class BasketBall : MonoBehaviour
{

	[SerializeField]
	private GameObject pTarget;
	[SerializeField]
	private GameObject pBasket;

	[SerializeField]
	private SpriteRenderer Unite;
	[SerializeField]
	private SpriteRenderer Decade;
	[SerializeField]
	private AudioSource audioSource;
	[SerializeField]
	private float delay_GoUp;
	[SerializeField]
	private float delayIncraseScore;
	private float TimerLast;


	public Sprite[] numbers;

	private int score;
	private bool needFx;
	private bool isUp = true;

	private void OnEnable()
	{
		isUp = true;
	}


	private void OnTriggerEnter2D(Collider2D other)
	{

		OrderMe pOrder = other.GetComponent<OrderMe>();
		ObjectAttach pAttach = other.GetComponent<ObjectAttach>();

		// Snow, dragged objects and objects with an owner don't count, and neither does anything
		// within 3 seconds of the last score.
		if (other.name.Contains("Snow"))
			return;

		if (pOrder != null && pOrder.IsDraging)
		{
			return;
		}
		if ( pAttach != null && pAttach.Owner != null )
			return;



		if (Time.time - TimerLast < 3.0f)
			return;

		TimerLast = Time.time;

		// Only Ball_Basket earns the extra point animation in ScoreUpdate.
		needFx = other.gameObject.name == "Ball_Basket";
		if (isUp)
			pTarget.GetComponent<Animator>().Play( "Basket_Score_In");

		if (score < 99)
			score++;
		
		StartCoroutine ( ScoreUpdate());
		StartCoroutine ( GoUp());

		pBasket.GetComponent<Animator>().Play( "Basket_Using" );

		audioSource.Play();

	}

	IEnumerator GoUp()
	{
		// A newer score changes TimerLast, so only the last score in a run plays Score_Out and
		// sets isUp again.
		float pTimer = TimerLast;
		yield return new WaitForSeconds(delay_GoUp);
		if (pTimer == TimerLast)
		{
			pTarget.GetComponent<Animator>().Play("Basket_Score_Out");
			isUp = true;
		}
	}

	IEnumerator ScoreUpdate()
	{

		// The first score while the board is up waits delayIncraseScore before the display
		// changes.
		if (isUp)
		{
			isUp = false;
			yield return new WaitForSeconds(delayIncraseScore);

		}

		if (needFx)
		{
			pTarget.GetComponent<Animator>().Play("Basket_Score_Point");
			yield return new WaitForSeconds(2.25f);
		}
		pTarget.GetComponent<Animator>().Play("Basket_Score_Loop");
		
		// Example: score 47 shows numbers[4] then numbers[7], so numbers needs ten sprites.
		Decade.sprite = numbers[score / 10];
		Unite.sprite = numbers[score % 10];

	}
}
