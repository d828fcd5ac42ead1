// Stand-in for ClockStone's Audio Toolkit AudioController, written from what the game's scripts call; not the
// library's code. Nothing is heard: it keeps what would be playing, so that the host and tests can read
// the music playing, the sounds played (in order) and each category's volume.
using System.Collections.Generic;

public static class AudioController
{
	static readonly List<string> _soundsPlayed = new List<string>();
	static readonly List<string> _playing = new List<string>();
	static readonly Dictionary<string, float> _categoryVolumes = new Dictionary<string, float>();

	/// <summary>The music track playing, or null when none plays.</summary>
	public static string MusicPlaying { get; private set; }
	/// <summary>Every sound Play was asked for, oldest first (music is not listed here).</summary>
	public static IReadOnlyList<string> SoundsPlayed { get { return _soundsPlayed; } }
	/// <summary>The sounds started and not stopped since.</summary>
	public static IReadOnlyList<string> SoundsPlaying { get { return _playing; } }

	public static void Play(string audioID)
	{
		_soundsPlayed.Add(audioID);
		_playing.Add(audioID);
	}

	/// <summary>Starts a track as the music; the track playing before stops.</summary>
	public static void PlayMusic(string audioID) { MusicPlaying = audioID; }

	/// <summary>Stops every instance of that sound, or the music if it is that track.</summary>
	public static void Stop(string audioID)
	{
		_playing.RemoveAll(s => s == audioID);
		if (MusicPlaying == audioID) MusicPlaying = null;
	}

	public static void StopAll()
	{
		_playing.Clear();
		MusicPlaying = null;
	}

	public static void SetCategoryVolume(string name, float volume) { _categoryVolumes[name] = volume; }

	/// <summary>The volume last set for the category; 1 (full) for one never set.</summary>
	public static float GetCategoryVolume(string name)
	{
		return _categoryVolumes.TryGetValue(name, out float v) ? v : 1f;
	}

	/// <summary>Host: forgets everything played and set (for a fresh run or test).</summary>
	public static void Reset()
	{
		_soundsPlayed.Clear();
		_playing.Clear();
		_categoryVolumes.Clear();
		MusicPlaying = null;
	}
}
