/*
 * Picks a troop's sound on spawn from the alliance and type on its troopMover. Captured troops
 * sometimes play a one-off taunt at full volume and otherwise loop their tank or plane sound at
 * full volume. Other troops always loop that sound at half volume.
 */
using UnityEngine;

public class troopAudioManager : MonoBehaviour {

	public AudioClip[] tauntArray;
	public AudioClip[] defaultPlaneSfx;
	public AudioClip[] defaultTankSfx;

	private AudioClip currentSfx;

	void Awake () {
		// The integer Random.Range excludes its upper bound, so any index is valid, but tauntArray
		// must hold at least one clip.
		currentSfx = tauntArray[Random.Range(0, tauntArray.Length)];
	}

	void Start () {

		if(gameObject.GetComponent<troopMover>().troopAlliance == troopMover.troopSide.captured){

			// Random.value lies in [0, 1], so the taunt plays about 35% of the time.
			if(Random.value > 0.65f){
				playTaunt(currentSfx,false,1.0f);		
			}

			else{
								
				if(gameObject.GetComponent<troopMover>().troopAppliance == troopMover.troopType.ground){
					playTaunt(defaultTankSfx[Random.Range(0, defaultTankSfx.Length)],true,1.0f);		
				}

				else if(gameObject.GetComponent<troopMover>().troopAppliance == troopMover.troopType.aerial){
					playTaunt(defaultPlaneSfx[Random.Range(0, defaultPlaneSfx.Length)],true,1.0f);	
				}
			}
		}
		
		else{
						
			if(gameObject.GetComponent<troopMover>().troopAppliance == troopMover.troopType.ground){
								
				playTaunt(defaultTankSfx[Random.Range(0, defaultTankSfx.Length)],true,0.5f);
			}
			
			else if(gameObject.GetComponent<troopMover>().troopAppliance == troopMover.troopType.aerial){
								
				playTaunt(defaultPlaneSfx[Random.Range(0, defaultPlaneSfx.Length)],true,0.5f);
			}
		}
	}

	/// <summary>
	/// Clip, volume and loop are set on every call, and Play starts only when the source is idle.
	/// </summary>
	void playTaunt (AudioClip _audio, bool _loop, float _volume) {
		
		GetComponent<AudioSource>().clip = _audio;
		GetComponent<AudioSource>().volume = _volume;
		
		if(_loop){
			GetComponent<AudioSource>().loop = true;
		}
		else{
			GetComponent<AudioSource>().loop = false;
		}

		if(!GetComponent<AudioSource>().isPlaying)
		{	
			GetComponent<AudioSource>().Play();
		}
	}
}
