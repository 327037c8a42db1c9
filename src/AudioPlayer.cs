using UnityEngine;

/// <summary>
/// Music player on the object tagged "AudioPlayer". It plays the chosen track on loop while sound is
/// enabled.
/// </summary>
public class AudioPlayer : MonoBehaviour {
	#region PRIVATE_VARIABLE
	/// <summary>
	/// Tracks 1 to 3, indexed by GameModel._SoundSelected - 1.
	/// </summary>
	[SerializeField]
	private AudioClip[] _SoundTrack;
	#endregion

	#region PUBLIC_METHOD
	/// <summary>
	/// Plays track GameModel._SoundSelected on loop, only while GameModel._isSoundEnabled.
	/// </summary>
	public void PlaySound()
	{
		if(GameModel._isSoundEnabled)
		{
			audio.clip=_SoundTrack[GameModel._SoundSelected-1];
			audio.loop=true;
			audio.Play();
		}
	}

	/// <summary>
	/// Stops the music.
	/// </summary>
	public void StopSound()
	{
		audio.Stop();
	}
	#endregion
}
