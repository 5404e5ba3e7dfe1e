/// <summary>
/// Holds the player's saved settings, chosen skin and name, plus a lazily built ResBinData. Each
/// record is stored through PlayerPrefsExtend under its type name; StartLoadConfigData loads each
/// one and writes defaults when it is missing. The Save methods change the in-memory record and
/// then rewrite the whole record, and the properties return those same live objects.
/// </summary>
public class DataCenter : IInitializeable
{
    ResBinData _resBinData = null;
    MusicData _musicData = null;
    PlayerData _playerData = null;
    SkinData _skinData = null;
    public PlayerData PlayerData
    {
        get
        {
            return _playerData;
        }
    }

    /// <summary>
    /// Needs StartLoadConfigData to have run first, since the record fields start as null.
    /// </summary>
    public void SavePlayerNameData(string name)
    {
        _playerData.userName = name;
        PlayerPrefsExtend.Save(typeof(PlayerData).Name, _playerData);
    }

    public MusicData MusicData
    {
        get
        {
            return _musicData;
        }
    }
    public SkinData SkinData
    {
        get
        {
            return _skinData;
        }
    }

    public void SaveCurSelectSkin(int id)
    {
        _skinData.CurSkinId = id;
        PlayerPrefsExtend.Save(typeof(SkinData).Name, _skinData);
    }

    public void SaveMusic(int value)
    {
        _musicData.BG_Volume = value;
        PlayerPrefsExtend.Save(typeof(MusicData).Name, _musicData);
    }

    public void SaveSfx(int value)
    {
        _musicData.Sfx_Volume = value;
        PlayerPrefsExtend.Save(typeof(MusicData).Name, _musicData);
    }

    public void Initialize()
    {

        StartLoadConfigData();
    }

    public void StartLoadConfigData()
    {

        #region Music
        // When a key is absent, the defaults are written at once, so the next load finds a stored
        // record.
        _musicData = PlayerPrefsExtend.GetValue<MusicData>(typeof(MusicData).Name);
        if (_musicData == null)
        {
            _musicData = new MusicData();
            _musicData.BG_Volume = 1;
            _musicData.Sfx_Volume = 1;
            PlayerPrefsExtend.Save(typeof(MusicData).Name, _musicData);
        }
        #endregion


        #region Skin
        _skinData = PlayerPrefsExtend.GetValue<SkinData>(typeof(SkinData).Name);
        if (_skinData == null)
        {
            _skinData = new SkinData();
            _skinData.CurSkinId = 2005;
            PlayerPrefsExtend.Save(typeof(SkinData).Name, _skinData);
        }
        #endregion


        #region Player
        _playerData = PlayerPrefsExtend.GetValue<PlayerData>(typeof(PlayerData).Name);
        if (_playerData == null)
        {
            _playerData = new PlayerData();
            _playerData.userName = "Player";
            PlayerPrefsExtend.Save(typeof(PlayerData).Name, _playerData);
        }
        #endregion
    }

    public void UnInitialize()
    {

    }

    /// <summary>
    /// Built and initialized on the first call; later calls return the same object.
    /// </summary>
    public ResBinData GetResBinData()
    {
        if (_resBinData != null)
        {
            return _resBinData;
        }
        _resBinData = new ResBinData();
        _resBinData.Initialize();
        return _resBinData;
    }





}
