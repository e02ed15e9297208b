using UnityEngine;
using System.Collections;

public class ApplyVelocityOnDrag : ExtendedTouchable {
	
	private bool	isWaitingEvent = false;
	
	private ArrayList	savedPosition;
	
	private float	coef = 1f;
	
	public void Start() {
		savedPosition = new ArrayList();
	}
	
	public override void OnTouch() {
		isWaitingEvent = true;
		savedPosition.Clear();
	}
	
	public override void OnRelease() {
		isWaitingEvent = false;
		
		float lastTime = Time.time;
		Vector2 lastPos = transform.position;
		
		Vector2 velocity = Vector2.zero;
		
		// Walks up to three recorded samples oldest first, each taken off the front, summing
		// position change over time.
		for(int i = 0; i < 6 && 0 < savedPosition.Count; i += 2)
		{
			float currentTime = (float)savedPosition[0];
			Vector2 currentPos = (Vector2)savedPosition[1];
			
			savedPosition.RemoveRange(0, 2);
			
			
			// Samples with the same timestamp as the previous one are skipped, avoiding a division
			// by zero.
			if(currentTime != lastTime)
			{
				Vector2 direction = lastPos - currentPos;
				float time = currentTime - lastTime;
				
				velocity += direction / time;
			}
			
			lastPos = currentPos;
			lastTime = currentTime;
		}
		
		// Flips the summed rate and scales it down by 10.
		velocity /= -10f;
		
		// Caps each component at 10 either way.
		rigidbody2D.velocity = new Vector2(Mathf.Clamp(velocity.x, -10.0f, 10.0f), Mathf.Clamp(velocity.y, -10.0f, 10.0f));
	}
	
	void Update() {
		if(isWaitingEvent)
		{
			// Keeps at most four (time, position) pairs, oldest first.
			if(savedPosition.Count > 6)
			{
				savedPosition.RemoveRange(0, 2);
			}
			
			savedPosition.Add(Time.time); // sauvegder le temps
			savedPosition.Add((Vector2)transform.position); // sauvegarder la position
		}
	}
}
