/// <summary>
/// Store FMOD banks.
/// </summary>
public class AudioData
{
    /// <summary>
    /// Holds no state; Initialize only forwards to LoadAllBanks.
    /// </summary>
    public AudioData() { }

    /// <summary>
    /// Load fmod banks.
    /// </summary>
    private void LoadAllBanks()
    {
    }

    /// <summary>
    /// Call this method to execute the intialize stuffs.
    /// </summary>
    public void Initialize()
    {
        LoadAllBanks();
    }
}
