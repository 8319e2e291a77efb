/// <summary>
/// Background music by name, for the screens before the player exists.
/// </summary>
public static class AudioController
{
    public static void PlayMusic(string name)
    {
        MusicManager.instance.PlayMusic(name);
    }
}
