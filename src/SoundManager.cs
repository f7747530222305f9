/*
 * Plays all game audio through three AudioSources on one persistent object: music, creature sounds
 * and general effects. Clips are loaded by Resources path into a static array indexed by the
 * AudioClipsNames enum, so LoadAudioClips must run before any play method; the creature and item
 * loaders overwrite particular slots afterwards. Play methods fire one-shots on the general
 * source, swap and restart a source's clip, or use a coroutine to chain a looped clip after the
 * first one ends. Volume fades go through iTween, which calls UpdateMusicVolume by name on each
 * step.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour
{
	/// <summary>
	/// The instance property fills this on first access. isActive reports only whether that has
	/// happened, not whether a manager exists in the scene.
	/// </summary>
	private static SoundManager _instance;
	
	/// <summary>
	/// Although static, these sources are components on the manager's GameObject, added when the
	/// instance getter first resolves it.
	/// </summary>
	private static AudioSource MusicAudioSource;
	private static AudioSource CreatureAudioSource;
	private static AudioSource GeneralAudioSource;
	/// <summary>
	/// MuteEffectsSound sets this. While it is true, MuteCreatureSoundForReturningToMachine leaves
	/// the creature source alone.
	/// </summary>
	private bool isCreatureAudioSourceMuted;
	/// <summary>
	/// Only the delayed coroutine checks this, so setting it false drops pending PlaySoundDelayed
	/// calls. PlaySound ignores it.
	/// </summary>
	public bool canPlay;
	/// <summary>
	/// Null until LoadAudioClips allocates it, and indexed by casting an AudioClipsNames value to
	/// int.
	/// </summary>
	private static AudioClip[] clipArr;


	/// <summary>
	/// Each member doubles as the index of its clip in clipArr. The seven creature slots stay null
	/// until LoadCreatureSounds fills them.
	/// </summary>
	public enum AudioClipsNames { activeItemChoosingSound, activeItemInsertionToMachineSound, lobbyButtonSound, mixButtonSound, mixingTheItemsSound, breakingTheItemsSound, openTheDoorsSound, closeTheDoorsSound, mixIntroMusic, mixGameMusic, creatureUP, creatureLEFT, creatureRIGHT, creatureTAP1, creatureTAP2, creatureNORMAL, creatureDOWN, pangolinBrand, gearStartSound, gearLoopSound, gearEndSound, zigzagStartSound, zigzagLoopSound, zigzagEndSound, machineHandle, objectsBack }


	
	public static bool isActive
	{
		get{
			
			return _instance != null;
		}
	}
	
	/// <summary>
	/// A manager already in the scene is reused; otherwise a persistent one is built. Either way
	/// it gets its three sources here.
	/// </summary>
	public static SoundManager instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(SoundManager)) as SoundManager;
				if (_instance == null)
				{
					GameObject go = new GameObject("_soundmanager");
					DontDestroyOnLoad(go);

					_instance = go.AddComponent< SoundManager >();

				}
				// Giving music, creature sounds and effects their own sources lets each play, stop
				// and mute independently.
				MusicAudioSource = _instance.gameObject.AddComponent< AudioSource >();
				CreatureAudioSource = _instance.gameObject.AddComponent< AudioSource >();
				GeneralAudioSource = _instance.gameObject.AddComponent< AudioSource >();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Awake runs inside AddComponent as well, so a manager built by the getter already has these
	/// flags set when instance returns.
	/// </summary>
	private void Awake()
	{

		isCreatureAudioSourceMuted = false;
		canPlay = true;
	}




	/// <summary>
	/// Writes the slot of activeItemChoosingSound, so that clip is replaced by the item sound.
	/// </summary>
	public void LoadItemSound(string itemName)
	{

		clipArr[(int)AudioClipsNames.activeItemChoosingSound] = Resources.Load("Sounds/Creatures/Symbols/"+itemName) as AudioClip;
	}

	/// <summary>
	/// Six clips come from a folder chosen by animal and instrument, while creatureDOWN always
	/// loads from one shared path. A missing asset leaves its slot null because of the as cast.
	/// </summary>
	public void LoadCreatureSounds(string tempAnimalName, string tempInstrumentName)
	{
		clipArr[(int)AudioClipsNames.creatureNORMAL] = Resources.Load("Sounds/Creatures/"+tempAnimalName+"/"+tempInstrumentName+"/Normal") as AudioClip;
		clipArr[(int)AudioClipsNames.creatureUP] = Resources.Load("Sounds/Creatures/"+tempAnimalName+"/"+tempInstrumentName+"/Up") as AudioClip;
		clipArr[(int)AudioClipsNames.creatureLEFT] = Resources.Load("Sounds/Creatures/"+tempAnimalName+"/"+tempInstrumentName+"/Left") as AudioClip;
		clipArr[(int)AudioClipsNames.creatureRIGHT] = Resources.Load("Sounds/Creatures/"+tempAnimalName+"/"+tempInstrumentName+"/Right") as AudioClip;
		clipArr[(int)AudioClipsNames.creatureTAP1] = Resources.Load("Sounds/Creatures/"+tempAnimalName+"/"+tempInstrumentName+"/Tap1") as AudioClip;
		clipArr[(int)AudioClipsNames.creatureTAP2] = Resources.Load("Sounds/Creatures/"+tempAnimalName+"/"+tempInstrumentName+"/Tap2") as AudioClip;
		clipArr[(int)AudioClipsNames.creatureDOWN] = Resources.Load("Sounds/Creatures/Down") as AudioClip;

	}
	

	
	/// <summary>
	/// Each call allocates a new array, which discards anything LoadCreatureSounds or LoadItemSound
	/// wrote earlier; those must be loaded again afterwards.
	/// </summary>
	public void LoadAudioClips(){

		clipArr = new AudioClip[100];
		clipArr[(int)AudioClipsNames.pangolinBrand] = Resources.Load("Sounds/General/Pangolin_Logo") as AudioClip;
		clipArr[(int)AudioClipsNames.activeItemChoosingSound] = Resources.Load("Sounds/Machine/Mix_choose_character") as AudioClip;
		clipArr[(int)AudioClipsNames.activeItemInsertionToMachineSound] = Resources.Load("Sounds/Machine/Mix_put_character_in_machine_2") as AudioClip;
		clipArr[(int)AudioClipsNames.mixButtonSound] = Resources.Load("Sounds/Machine/Mix_mix_button") as AudioClip;
		clipArr[(int)AudioClipsNames.mixingTheItemsSound] = Resources.Load("Sounds/Machine/Mix_machine_woriking_3") as AudioClip;
		clipArr[(int)AudioClipsNames.openTheDoorsSound] = Resources.Load("Sounds/Machine/Mix_machine_door_open") as AudioClip;
		clipArr[(int)AudioClipsNames.mixIntroMusic] = Resources.Load("Sounds/General/Mix_intro_music") as AudioClip;
		clipArr[(int)AudioClipsNames.lobbyButtonSound] = Resources.Load("Sounds/Machine/Mix_playground_button") as AudioClip;
		clipArr[(int)AudioClipsNames.mixGameMusic] = Resources.Load("Sounds/General/Mix_bg_music") as AudioClip;
		clipArr[(int)AudioClipsNames.closeTheDoorsSound] = Resources.Load("Sounds/Machine/Mix_machine_door_open_2") as AudioClip;
		clipArr[(int)AudioClipsNames.breakingTheItemsSound] = Resources.Load("Sounds/Machine/Mix_machine_woriking_2") as AudioClip;

		clipArr[(int)AudioClipsNames.gearStartSound] = Resources.Load("Sounds/Machine/Gear/Gear_loop_start") as AudioClip;
		clipArr[(int)AudioClipsNames.gearLoopSound] = Resources.Load("Sounds/Machine/Gear/Gear_loop") as AudioClip;
		clipArr[(int)AudioClipsNames.gearEndSound] = Resources.Load("Sounds/Machine/Gear/Gear_loop_end") as AudioClip;

		clipArr[(int)AudioClipsNames.zigzagStartSound] = Resources.Load("Sounds/Machine/Zigzag/zigzag_drill_start") as AudioClip;
		clipArr[(int)AudioClipsNames.zigzagLoopSound] = Resources.Load("Sounds/Machine/Zigzag/zigzag_drill_loop") as AudioClip;
		clipArr[(int)AudioClipsNames.zigzagEndSound] = Resources.Load("Sounds/Machine/Zigzag/zigzag_drill_end") as AudioClip;

		clipArr[(int)AudioClipsNames.machineHandle] = Resources.Load("Sounds/Machine/Mix_machine_handle") as AudioClip;
		clipArr[(int)AudioClipsNames.objectsBack] = Resources.Load("Sounds/Machine/Mix_objects_back") as AudioClip;


	}
	
	/// <summary>
	/// The one-shot overlaps whatever the general source is playing and leaves its clip property
	/// unchanged. A pending follow-up loop from
	/// PlayTwoSoundsFollowedByEachOtherFromGeneralAudioSource therefore still goes ahead.
	/// </summary>
	public void PlaySound(AudioClipsNames clipName, float vol = 1)
	{

		GeneralAudioSource.PlayOneShot (clipArr [(int)clipName],vol);
		GeneralAudioSource.loop = false;
	}

	/// <summary>
	/// Example: PlaySoundDelayed(mixButtonSound, 2) plays the clip two seconds later, but only if
	/// canPlay is still true at that moment.
	/// </summary>
	public void PlaySoundDelayed(AudioClipsNames clipName, float waitTime, float vol = 1)
	{

		StartCoroutine (PlaySoundDelayedCoroutine (clipName, waitTime, vol));
	}

	IEnumerator PlaySoundDelayedCoroutine(AudioClipsNames clipName, float waitTime, float vol)
	{
		yield return new WaitForSeconds(waitTime);

		if (canPlay) {
			GeneralAudioSource.PlayOneShot (clipArr [(int)clipName], vol);
			GeneralAudioSource.loop = false;
		}
	}

	/// <summary>
	/// Stopping before swapping the clip keeps the creature source to one sound at a time. Setting
	/// loop after Play still applies to the clip that is running.
	/// </summary>
	public void PlaySoundFromCreatureAudioClipSource(AudioClipsNames clipName, float vol = 1, bool isLoop = false)
	{

		CreatureAudioSource.Stop ();
		CreatureAudioSource.clip = clipArr[(int)clipName];
		CreatureAudioSource.volume = vol;
		CreatureAudioSource.Play ();
		CreatureAudioSource.loop = isLoop;

	}

	/// <summary>
	/// Uses the same stop-swap-play pattern on the music source, but loops by default.
	/// </summary>
	public void PlaySoundFromMusicAudioClipSource(AudioClipsNames clipName, float vol = 1, bool isLoop = true)
	{
		MusicAudioSource.Stop ();
		MusicAudioSource.clip = clipArr[(int)clipName];
		MusicAudioSource.volume = vol;
		MusicAudioSource.Play ();
		MusicAudioSource.loop = isLoop;
	}

	/// <summary>
	/// Replacing the general clip here also cancels a pending follow-up from the two-sound method,
	/// because that follow-up checks which clip is loaded.
	/// </summary>
	public void PlayLoopedSoundFromGeneralAudioSource(AudioClipsNames clipName, float vol = 1, bool isLoop = true)
	{
		GeneralAudioSource.loop = isLoop;
		GeneralAudioSource.Stop ();
		GeneralAudioSource.clip = clipArr[(int)clipName];
		GeneralAudioSource.volume = vol;
		GeneralAudioSource.Play ();
	}

	/// <summary>
	/// Plays the first clip once, then schedules the second as a loop after the first clip's
	/// length. Example: a 1.5-second gearStartSound followed by gearLoopSound switches to the loop
	/// 1.5 seconds later, unless the general clip has been replaced in the meantime.
	/// </summary>
	public void PlayTwoSoundsFollowedByEachOtherFromGeneralAudioSource(AudioClipsNames clipName, AudioClipsNames clipName2, float vol = 1)
	{
		GeneralAudioSource.loop = false;
		GeneralAudioSource.Stop ();
		GeneralAudioSource.clip = clipArr[(int)clipName];
		GeneralAudioSource.volume = vol;
		GeneralAudioSource.Play ();

		float waitTime = GeneralAudioSource.clip.length;
	
		StartCoroutine (PlayTheFollowedLoopedSoundFromGeneralAudioSource(clipName,clipName2,waitTime,vol));


	}


	/// <summary>
	/// The switch happens only if the general source still holds the first clip. Loop is set before
	/// Play, so the second clip repeats from its start.
	/// </summary>
	IEnumerator PlayTheFollowedLoopedSoundFromGeneralAudioSource(AudioClipsNames prevClipName, AudioClipsNames clipName, float waitTime, float vol)
	{
		yield return new WaitForSeconds(waitTime);
	
		if(GeneralAudioSource.clip == clipArr[(int)prevClipName]) //Check if it didn't changed
		{
			GeneralAudioSource.loop = true;
			GeneralAudioSource.Stop ();
			GeneralAudioSource.clip = clipArr[(int)clipName];
			GeneralAudioSource.volume = vol;
			GeneralAudioSource.Play ();
		}
	}


	public void StopSound()
	{
		MusicAudioSource.Stop ();
		GeneralAudioSource.Stop ();
		CreatureAudioSource.Stop ();
	}


	/// <summary>
	/// This acts only while MuteEffectsSound has not muted effects, so passing false here cannot
	/// unmute a creature source silenced by the effects mute.
	/// </summary>
	public void MuteCreatureSoundForReturningToMachine(bool tempBool)
	{
		if (!isCreatureAudioSourceMuted) {
			CreatureAudioSource.mute = tempBool;
			print ("CREATURE MUSIC STOP");
		}
	}

	/// <summary>
	/// Asks whichever AudioSource GetComponent returns on this object, not a specific one of the
	/// three.
	/// </summary>
	public bool IsPlayingAudioSource()
	{
		return GetComponent<AudioSource> ().isPlaying;
	}

	public void MuteMusicSound(bool tempBool)
	{
		MusicAudioSource.mute = tempBool;
	}

	/// <summary>
	/// Records the state for MuteCreatureSoundForReturningToMachine, then mutes or unmutes both
	/// effect sources together. Music is left to MuteMusicSound.
	/// </summary>
	public void MuteEffectsSound(bool tempBool)
	{
		if (tempBool) {
			isCreatureAudioSourceMuted = true;

		} else {
			isCreatureAudioSourceMuted = false;
		}

		GeneralAudioSource.mute = tempBool;
		CreatureAudioSource.mute = tempBool;

	}


	/// <summary>
	/// Fades linearly from the current music volume to targetValue. iTween reaches
	/// UpdateMusicVolume through the "onupdate" name string, so that string and the method name
	/// must stay matched.
	/// </summary>
	public void SetMusicVolume(float targetValue)
	{
		iTween.ValueTo(gameObject,iTween.Hash("from", MusicAudioSource.volume, "to", targetValue, "onupdate", "UpdateMusicVolume","easeType","linear"));

	}

	void UpdateMusicVolume(float value){
		
		MusicAudioSource.volume = value;

	}


	/// <summary>
	/// Acts only on resume, when pause is false: music drops to zero and fades back to its earlier
	/// volume over five seconds. Example: at volume 0.8, music restarts silent and reaches 0.8
	/// after 5 s.
	/// </summary>
	void OnApplicationPause(bool pause) {
		if (!pause) {

			float t = MusicAudioSource.volume;
			MusicAudioSource.volume = 0;
			iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", t, "onupdate", "UpdateMusicVolume","easeType","linear", "time", 5));

		}
	}

}
