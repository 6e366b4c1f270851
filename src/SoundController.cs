/*
 * Plays looping background music and effect clips through two AudioSources it adds to its own
 * object. Clips load from Resources on the first PlayMusic call, guarded by mLoadingDone. All
 * effects share one source, so starting an effect replaces any that is playing. Outside the
 * editor, PlayMusic and StopMusic do nothing when kSceneManager.GetSound() returns false.
 * ShareInstance finds the scene's instance on first access and caches it.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {

	public static SoundController m_instance = null;
	
	private AudioClip mBackgroundAudio;
	private AudioClip mJumpAudio;
	private AudioClip mJumpTrickAudio;
	private AudioClip mRunAudio;
	private AudioClip mGameOverAudio;
	private AudioClip mTurnAudio;
	private AudioClip mItemAudio;
	/// <summary>
	/// Static, so these are shared across instances; initValue fills them once.
	/// </summary>
	private static AudioSource mBackgroundASource =null;
	private static AudioSource mEffectASource =null;
	
	private bool mLoadingDone;
	
	public static SoundController ShareInstance{
		get{
			if(m_instance == null){
				m_instance = FindObjectOfType(typeof(SoundController)) as SoundController;
			}
			return m_instance;
		}
	}
	
	void Awake (){
	
	}
	
	void Start () {
	}
	
	void Update (){
	}
	
	private void initValue()
	{
		// Prevents duplicate AudioSources from being added on repeated calls.
		if(mLoadingDone){
			return;
		}
		//init background audio source
		mBackgroundASource = gameObject.AddComponent<AudioSource>();
		mBackgroundASource.playOnAwake = true;
		mBackgroundASource.loop = true;
		mBackgroundAudio = Resources.Load("Music/bgm",typeof(AudioClip)) as AudioClip;
		
        mBackgroundASource.volume = 0.2f;
		mBackgroundASource.clip = mBackgroundAudio;
		
		//init effect audio source
		mEffectASource = gameObject.AddComponent<AudioSource>();
		mEffectASource.playOnAwake = false;
		mEffectASource.loop = false;
		mJumpAudio = Resources.Load("Music/jump",typeof(AudioClip)) as AudioClip;
		mJumpTrickAudio = Resources.Load("Music/jump_trick",typeof(AudioClip)) as AudioClip;
		mTurnAudio = Resources.Load("Music/curve",typeof(AudioClip)) as AudioClip;
		mItemAudio = Resources.Load("Music/getItem",typeof(AudioClip)) as AudioClip;
		mGameOverAudio = Resources.Load("Music/gameover",typeof(AudioClip)) as AudioClip;
		
		mLoadingDone = true;
	}
	
	public void PlayMusic(MusicType type)
	{
		if(!Application.isEditor && !kSceneManager.GetSound()){
			return;
		}
		if (mLoadingDone == false){
			initValue();
         }
		
		switch(type)
		{
		case MusicType.BACKGROUND:
                if (mBackgroundASource.isPlaying == false)
			{
				mBackgroundASource.loop = true;
				mBackgroundASource.Play();
			}
			// Returns early so that the effect source's Play below is not triggered for background
			// music.
			return;
		case MusicType.ITEM:
			
			mEffectASource.clip = mItemAudio;
			break;
		case MusicType.JUMP:
			mEffectASource.clip = mJumpAudio;
			break;
		case MusicType.JUMPTRICK:
			mEffectASource.clip = mJumpTrickAudio;
			break;
		case MusicType.TURN:
			mEffectASource.clip = mTurnAudio;
			break;
		case MusicType.GAMEOVER:
			
			mEffectASource.clip = mGameOverAudio;
			break;
		}
		// A type with no case above replays whatever clip was set last.
		mEffectASource.Play();
	}
	
	public void StopMusic(MusicType type)
	{
		if(!Application.isEditor && !kSceneManager.GetSound()){
			return;
		}
		// StopMusic does not call initValue, so it relies on an earlier PlayMusic having created
		// the sources.
		if (type == MusicType.BACKGROUND){
			if(mBackgroundASource.isPlaying){
				mBackgroundASource.Stop();
				
			}
		}else{
			mEffectASource.Stop();
			mEffectASource.loop = false;
		}
	}
}
