/*
 * A snowflake that, on collision, leaves a ground deposit at the contact point or chills a player
 * character that is not busy.
 */
using UnityEngine;

public class WeatherEffectSnow : WeatherEffect
{

	[SerializeField]
	Vector3 decalage;

	protected override void OnCollisionEnter2D(Collision2D coll)
	{
		base.OnCollisionEnter2D(coll);

		//generate snow flor
		if(coll.collider.tag != "Player")
		{
			GameObject ppFlore = pParent.GetFloreReserve();

			//set rotation to push forward the direction
			
			float angle = Vector2.Angle(Vector2.up, coll.contacts[0].normal) * Mathf.Sign (coll.contacts[0].normal.x);
			ppFlore.transform.rotation = Quaternion.AngleAxis(angle,-Vector3.forward);

			//set position
			ppFlore.transform.position = new Vector3(coll.contacts[0].point.x,coll.contacts[0].point.y,transform.position.z) + decalage;
		}
		else if(!coll.collider.GetComponent<CharacterAnimationManager>().IsInInterraction())
		{
			coll.collider.GetComponent<CharacterAnimationManager>().EquipStuff(null);
			coll.collider.GetComponent<Animator>().Play("Iced_Cold");
		}

	}
}
