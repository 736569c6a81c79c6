using UnityEngine;

/// <summary>
/// Plays the background music on one source and the sound effects on another.
/// </summary>
public class MusicManager : MonoBehaviour {
	public static MusicManager Instance;
	
	public AudioSource MusicSource;
	public AudioSource EffectSource;
	
	public AudioClip GameBackground;
	public AudioClip UIBackground;
	public AudioClip DaoShu;
	public AudioClip DaoShuLast;
	public AudioClip Run;
	public AudioClip Jump;
	public AudioClip BuyItemFalse;
	public AudioClip BuyItemSuccess;
	public AudioClip BeginnerComplete;
	public AudioClip Congratulation;
	public AudioClip FallInWater;
	public AudioClip Gold;
	public AudioClip BaiBaoXiang;
	public AudioClip ButtonClick;
	public AudioClip StoreBtnClick;
	
	void Awake () {
		Instance = this;
		if (MusicSource == null) {
			MusicSource = gameObject.AddComponent<AudioSource>();
		}
		if (EffectSource == null) {
			EffectSource = gameObject.AddComponent<AudioSource>();
		}
	}
	
	void PlayMusic(AudioClip clip) {
		if (MusicSource.clip == clip && MusicSource.isPlaying)
			return;
		MusicSource.clip = clip;
		MusicSource.loop = true;
		MusicSource.Play();
	}
	
	void PlayEffect(AudioClip clip) {
		EffectSource.PlayOneShot(clip);
	}
	
	public void PlayGameBackground() {
		PlayMusic(GameBackground);
	}
	
	public void PlayUIBackground() {
		PlayMusic(UIBackground);
	}
	
	public void PauseBackgroudMusic() {
		MusicSource.Pause();
	}
	
	public void PlayDaoShu() {
		PlayEffect(DaoShu);
	}
	
	/// <summary>
	/// The countdown's last beep ends a pause, so music paused by PauseBackgroudMusic goes on.
	/// </summary>
	public void PlayDaoShuLast() {
		PlayEffect(DaoShuLast);
		if (!MusicSource.isPlaying)
			MusicSource.Play();
	}
	
	/// <summary>
	/// Asked for every frame while the runner lands, so it only starts when not already playing.
	/// </summary>
	public void PlayRun() {
		if (EffectSource.clip == Run && EffectSource.isPlaying)
			return;
		EffectSource.clip = Run;
		EffectSource.loop = false;
		EffectSource.Play();
	}
	
	public void PlayJump() {
		PlayEffect(Jump);
	}
	
	public void PlayBuyItemFalse() {
		PlayEffect(BuyItemFalse);
	}
	
	public void PlayBuyItemSuccess() {
		PlayEffect(BuyItemSuccess);
	}
	
	public void PlayBeginnerComplete() {
		PlayEffect(BeginnerComplete);
	}
	
	public void PlayCongratulation() {
		PlayEffect(Congratulation);
	}
	
	public void PlayFallInWater() {
		PlayEffect(FallInWater);
	}
	
	public void PlayGold() {
		PlayEffect(Gold);
	}
	
	public void PlayBaiBaoXiang() {
		PlayEffect(BaiBaoXiang);
	}
	
	public void PlayButtonClick() {
		PlayEffect(ButtonClick);
	}
	
	public void PlayStoreBtnClick() {
		PlayEffect(StoreBtnClick);
	}
}
