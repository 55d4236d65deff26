/// <summary>What the scene is built with: where PlayerPrefs live, the app's version and the servers.</summary>
public class Settings
{
    public string prefsFile = "playerprefs.txt";
    public string version = "1.0.0";

    /// <summary>Whether the ad SDK stand-ins have a video ready.</summary>
    public bool adsReady = true;

    /// <summary>Base address of the game-server stand-in (stubs/GameServer) on this machine.</summary>
    public string server = "http://127.0.0.1:3355";
}
