using UnityEngine;

/// <summary>
/// The game's music and click sound, kept across scenes: the first one made stays, later copies
/// remove themselves.
/// </summary>
public class BGSound : MonoBehaviour
{
	public static BGSound Instance;
	public AudioSource menuMusic, playareaMusic, clickEffect;

	void Awake ()
	{
		if (Instance != null && Instance != this) {
			Destroy (gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad (gameObject);
	}

	public void bgPlay () { menuMusic.Play (); }
	public void bgStop () { menuMusic.Stop (); }
	public void paStop () { playareaMusic.Stop (); }
	public void BTEffect () { clickEffect.Play (); }
}
