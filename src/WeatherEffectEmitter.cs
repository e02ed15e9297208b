/*
 * Spawns weather particles at a randomised rate from a ring of reusable instances and toggles the
 * effect on touch. ItsRainingMen waits, activates the next slot at the emitter, then starts itself
 * again, looping until toggled off or stopped. Slots are created on first use and reused in order.
 * GetFloreReserve hands out ground-deposit objects from a second ring of the same size.
 */
using UnityEngine;
using System.Collections;

public class WeatherEffectEmitter : Touchable
{
	[SerializeField]
	private float frequencie;

	[SerializeField]
	private int reserveQuantity;

	[SerializeField]
	private GameObject model;

	[SerializeField]
	private GameObject modelFlore;

	WeatherEffect[] pReserve;
	GameObject[] pReserveFlore;

	[SerializeField]
	private float delay;

	[SerializeField]
	private GameObject FxEmmiter;

	bool isFxEnable;

	[SerializeField]
	bool initialFxStatus = true;

	int position;

	int positionFlore;

	bool isFirst;

	private void Start ()
	{
		// reserveQuantity must be at least 1, since slot indices wrap modulo this length.
		pReserve = new WeatherEffect[reserveQuantity];
		pReserveFlore = new GameObject[reserveQuantity];

		for (int i = 0; i < pReserve.Length; i++) {
			pReserve[i] = null;
			pReserveFlore[i] = null;
		}
	}

	protected override void OnEnable ()
	{
		base.OnEnable ();

		isFxEnable = true;

		// Makes the next ItsRainingMen apply initialFxStatus and the start delay.
		isFirst = true;

		StartCoroutine(ItsRainingMen());
	}

	protected override void OnDisable ()
	{
		base.OnDisable ();

		//disable effect
		isFxEnable = false;
	}

	public override void OnTouch ()
	{
		//inverse enabling state
		isFxEnable = !isFxEnable;
		// A touch skips the initial status and delay.
		isFirst = false;

		//delete all coroutine
		StopAllCoroutines();

		//reactivate or reinitialize
		if(isFxEnable)
		{
			StartCoroutine(ItsRainingMen());
			FxEmmiter.GetComponent<ParticleSystem>().enableEmission = true;
		}
		else
		{
			FxEmmiter.GetComponent<ParticleSystem>().enableEmission = false;
		}
	}

	//infinite rain coroutine
	IEnumerator ItsRainingMen ()
	{
		if(isFirst)
		{
			isFxEnable = initialFxStatus;
			if(!isFxEnable)
				FxEmmiter.GetComponent<ParticleSystem>().enableEmission = false;
		}
		if(isFxEnable)
		{
			if(isFirst)
			{
				yield return new WaitForSeconds(delay);
				isFirst = false;
			}
			// Averages 1 / frequencie seconds with ±50% jitter; frequencie 4 gives waits between
			// 0.125 and 0.375 seconds.
			yield return new WaitForSeconds(1 / frequencie * Random.Range(0.5f,1.5f));
			
			//verify if reserve is not free
			if(pReserve[position] == null)
			{
				// An existing slot is reused even while its particle is still active, which moves
				// it back to the emitter.
				pReserve[position] = (GameObject.Instantiate(model) as GameObject).GetComponent<WeatherEffect>();
				pReserve[position].pParent = this;
			}

			//reset position
			pReserve[position].transform.position = transform.position;
			pReserve[position].transform.parent = transform;

			//actualise enabled object
			pReserve[position].gameObject.SetActive(true);

			//reset next position
			position = (position + 1) % pReserve.Length;
			
			//call again
			StartCoroutine(ItsRainingMen());
		}
	}

	public GameObject GetFloreReserve ()
	{
		if(pReserveFlore[positionFlore] == null)
		{
			pReserveFlore[positionFlore] = (GameObject.Instantiate(modelFlore) as GameObject);
		}

		//prepare flore for animation
		pReserveFlore[positionFlore].SetActive(true);

		GameObject ppRender = pReserveFlore[positionFlore];
		// The deposit is handed out with its sprite hidden.
		ppRender.GetComponent<SpriteRenderer>().enabled=false;

		//prepare new order flore
		positionFlore = (positionFlore + 1) % pReserve.Length;

		return ppRender;
	}


}
