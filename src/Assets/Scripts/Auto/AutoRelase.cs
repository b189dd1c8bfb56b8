/*
 * Starts a lifeTime timer when enabled or when StartAutoRelease is called. Update compares elapsed
 * time each frame, and once lifeTime has passed AutoRelease clears the flag so the check stops
 * until restarted.
 */
using UnityEngine;

public class AutoRelase : MonoBehaviour {

	public float lifeTime =  2f;
	private float startTime;
	private bool autoRelase;

	//生命周期开始
	void OnEnable(){
		startTime = Time.time;
		autoRelase = true;
	}

	void OnDisable(){
		startTime = 0;
		autoRelase = false;
	}
	
	public void StartAutoRelease()
	{
		startTime = Time.time;
		autoRelase = true;
	}

	void AutoRelease()
	{
		startTime = 0;
		autoRelase = false;
	}

	void Update () 
	{
		if(Time.time - startTime >= lifeTime && autoRelase)
		{
			AutoRelease();
		}
	}
}
