using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays sound effects and music by name, one AudioSource per sound on a single object that lasts
/// across scene loads, so a sound can be stopped by the name it was played with.
/// </summary>
public class SoundManager : MonoBehaviour
{
	/// <summary>
	/// Number of the music playing: 0 the menu music, n + 1 character n's theme.
	/// </summary>
	public int bgmAtual;
	/// <summary>
	/// 0 until the menu intro's rope sound has been played once.
	/// </summary>
	public int bgmSecundario;

	private static SoundManager instance = null;
	private Dictionary<string, AudioSource> sources = new Dictionary<string, AudioSource>();
	private string musicName;

	/// <summary>
	/// Created on first use when no scene holds one.
	/// </summary>
	public static SoundManager Instance()
	{
		if (instance == null)
			instance = new GameObject("SoundManager").AddComponent<SoundManager>();
		return instance;
	}

	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	#region SFX
	public static void PlaySFX(string name)
	{
		Instance().Play(name, false);
	}

	public static void StopSFX(string name)
	{
		Instance().Stop(name);
	}
	#endregion

	#region BGM
	/// <summary>
	/// A looping track replaces the music playing; a one-shot (rope swing, bomb clock) plays
	/// over it. Every caller passes restart true: the track starts from its beginning.
	/// </summary>
	public static void PlayBGM(string name, bool loop, bool restart)
	{
		SoundManager manager = Instance();
		if (loop)
		{
			if (manager.musicName != null && manager.musicName != name)
				manager.Stop(manager.musicName);
			manager.musicName = name;
		}
		manager.Play(name, loop);
	}

	/// <summary>
	/// Music by number as bgmAtual counts it: 0 "MainMenu", n + 1 character n's theme.
	/// </summary>
	public static void PlayBGM(int number, bool loop, bool restart)
	{
		PlayBGM(number == 0 ? "MainMenu" : ((ECharacters)(number - 1)).ToString() + "Theme", loop, restart);
	}

	public static void StopBGM(string name)
	{
		Instance().Stop(name);
	}
	#endregion

	private void Play(string name, bool loop)
	{
		AudioSource source;
		if (!sources.TryGetValue(name, out source))
		{
			source = gameObject.AddComponent<AudioSource>();
			source.clip = Resources.Load("Sounds/" + name) as AudioClip;
			sources[name] = source;
		}
		source.loop = loop;
		source.Play();
	}

	private void Stop(string name)
	{
		AudioSource source;
		if (sources.TryGetValue(name, out source))
			source.Stop();
	}
}
