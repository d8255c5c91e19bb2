/*
 * Makes lightning with a random wait between strikes. Once the wait has passed, Update switches
 * the light on or off at random each frame. After thunderDuration more seconds, LateUpdate plays
 * the thunder sound, turns the light off and chooses the next wait.
 */
using UnityEngine;

public class DirectionalLightCtrl : MonoBehaviour
{
		public Light theLight;
		
		AudioSource thunderSound;
		
		float lastTime;
		float curInterval;
		
		public float minInterval = 3f;
		public float maxInterval = 5f;
		
		public float threshHold = 0.5f;
		
		public float thunderDuration = 0.5f;
	
		void Start ()
		{
				thunderSound = GetComponent<AudioSource> ();
				theLight.enabled = false;
				lastTime = Time.time;
				curInterval = Random.Range (minInterval, maxInterval);
		}
	
		void Update ()
		{
				if (curInterval + lastTime < Time.time) {
						// With threshHold 0.5, about half of the flicker frames are lit.
						if (Random.value > threshHold) {
								theLight.enabled = true;
						} else {
								theLight.enabled = false;
						}
				}
		}
	
		void LateUpdate ()
		{
				
				// For example, with lastTime 10 and curInterval 4, the light flickers from 14 s
				// until 14.5 s, then the thunder plays.
				if (curInterval + lastTime + thunderDuration < Time.time) {
						thunderSound.Play ();
						theLight.enabled = false;
						lastTime = Time.time;
						curInterval = Random.Range (minInterval, maxInterval);
				}
		}
}
