using UnityEngine;

/// <summary>
/// One per scene: plays every effect of the game. Effects play once on the effects source; the music, the oxygen mask
/// and the laser loop on their own sources until stopped; the cotton bud rubbing has its own source so HS_Tissue can ask
/// whether it is still playing.
/// </summary>
public class SoundController : MonoBehaviour {

	public AudioSource _effects;
	public AudioSource _bgMusic;
	public AudioSource _oxygenMaskSound;
	public AudioSource _laserSound;
	public AudioSource _cottonBudRubbingSound;

	public AudioClip bgMusic, buttonTap, collision, toolBegin, goodJob, particles, alarm, popupWoosh, popupDown;
	public AudioClip oxygenMask, heartBeat, clickBP, injectionInsert, cottonBudRubbing, jhilri, metal, plierCut;
	public AudioClip scissorCutting, stitches, bandage, pyodine, spray, tweezerPick, laser;

	void Play (AudioClip clip) {
		_effects.PlayOneShot (clip);
	}

	void Loop (AudioSource source, AudioClip clip) {
		source.clip = clip;
		source.loop = true;
		if (!source.isPlaying)
			source.Play ();
	}

	public void PlayBgMusic ()
	{
		Loop (_bgMusic, bgMusic);
	}

	public void StopBgMusic ()
	{
		_bgMusic.Stop ();
	}

	public void PlayOxygenMaskSound ()
	{
		Loop (_oxygenMaskSound, oxygenMask);
	}

	public void StopOxygenMaskSound ()
	{
		_oxygenMaskSound.Stop ();
	}

	public void PlayLaserSound ()
	{
		Loop (_laserSound, laser);
	}

	public void StopLaserSound ()
	{
		_laserSound.Stop ();
	}

	public void PlayCottonBudrubbingSound ()
	{
		_cottonBudRubbingSound.clip = cottonBudRubbing;
		_cottonBudRubbingSound.Play ();
	}

	public void PlayButtonTap ()
	{
		Play (buttonTap);
	}

	public void PlayCollisionSound ()
	{
		Play (collision);
	}

	public void PlayToolBeginSound ()
	{
		Play (toolBegin);
	}

	public void PlayGoodJobSound ()
	{
		Play (goodJob);
	}

	public void particlesEffect ()
	{
		Play (particles);
	}

	public void PlayAlarm ()
	{
		Play (alarm);
	}

	public void PlayPopupWooshSound ()
	{
		Play (popupWoosh);
	}

	public void PlayPopupDown ()
	{
		Play (popupDown);
	}

	public void PlayHeartBeat ()
	{
		Play (heartBeat);
	}

	public void ClickBP ()
	{
		Play (clickBP);
	}

	public void PlayInjectionInsertSound ()
	{
		Play (injectionInsert);
	}

	public void PlayJhilriSound ()
	{
		Play (jhilri);
	}

	public void PlayMetalSound ()
	{
		Play (metal);
	}

	public void PlayPlierCutSound ()
	{
		Play (plierCut);
	}

	public void PlayScissorCuttingSound ()
	{
		Play (scissorCutting);
	}

	public void PlayStitchesSound ()
	{
		Play (stitches);
	}

	public void PlayBandageSound ()
	{
		Play (bandage);
	}

	public void PlayPyodineSound ()
	{
		Play (pyodine);
	}

	public void PlaySpray ()
	{
		Play (spray);
	}

	public void PlayTweezerPick ()
	{
		Play (tweezerPick);
	}
}
