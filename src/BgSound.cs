/// <summary>
/// Background music: the menu theme between matches, the match theme while questions run, silence
/// from the match start until the questions and after the last answer.
/// </summary>
public class BgSound : Singleton<BgSound>
{
	const string MUSIC_MENU = "Music_Menu";
	const string MUSIC_MATCH = "Music_Match";

	string currentMusic;

	public void OnMainMenu()
	{
		play(MUSIC_MENU);
	}

	public void OnMatchPressPlay()
	{
		play(null);
	}

	public void OnMatchBegin()
	{
		play(MUSIC_MATCH);
	}

	public void OnMatchEnd()
	{
		play(null);
	}

	/// <summary>
	/// A music already playing goes on; null only stops the current one.
	/// </summary>
	void play(string music)
	{
		if (music == currentMusic)
			return;

		if (currentMusic != null)
			AudioManager.Instance.StopAudio(currentMusic);

		currentMusic = music;

		if (music != null)
			AudioManager.Instance.playAudio(music, 1f, true);
	}
}
