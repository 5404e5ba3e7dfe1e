/*
 * Lazily loads and caches game configuration tables. On first use, each getter deserializes its
 * table from a binary under the resource manager's TabtoyDataBaseBin folder, then looks up a row
 * by id. GetDataReader wraps the bytes in a tabtoy reader and checks the header before passing it
 * on. Initialize only prepares the audio data; every other table loads on demand.
 */
using System.ComponentModel.Design;
using System.IO;
using UnityEngine;

public class ResBinData 
{
    //音频相关
    private AudioData _audioData;

    private DataBase.DataConfig_UIPath _uiPath;

    private DataBase.DataConfig_ResConfig _resConfig;

    private DataBase.DataConfig_PlayerCharacter _playerCharacter;

    private DataBase.DataConfig_PlayerAutoName _playerAutoName;

    public void Initialize()
    {
        GetAudioData();
    }

    public void UnInitialize()
    {
    }

    /// <summary>
    /// 获取音频数据
    /// </summary>
    /// <returns></returns>
    public AudioData GetAudioData()
    {
        // The audio data is created and initialized once; every later call returns the same
        // instance.
        if (_audioData == null)
        {
            AudioData audioData=new AudioData();
            audioData.Initialize();
            _audioData = audioData;
        }

        return _audioData;
    }

    /// <summary>
    /// 获取界面名称相关的配置
    /// </summary>
    /// <param name="id">指定id</param>
    /// <returns></returns>
    public DataBase.UIPathDefine GetUiPathById(int id)
    {
        if (_uiPath == null)
        {
            _uiPath=new DataBase.DataConfig_UIPath();
            // Example: the first GetUiPathById(5) reads DataConfig_UIPath and deserializes it, and
            // later calls reuse _uiPath. Because the table is assigned before Deserialize runs, a
            // failed load still leaves it non-null, so the load is not retried.
            DataBase.DataConfig_UIPath.Deserialize(_uiPath, GetDataReader("DataConfig_UIPath"));
        }

        return _uiPath.GetUIPathByID(id, null);
    }

    public DataBase.ResConfigDefine GetResConfigById(int id)
    {
        if (_resConfig == null)
        {
            _resConfig=new DataBase.DataConfig_ResConfig();
            // This follows the same load-once pattern as the UI path table, so a table that failed
            // to load stays cached in its partly filled state.
            DataBase.DataConfig_ResConfig.Deserialize(_resConfig, GetDataReader("DataConfig_ResConfig"));
        }

        return _resConfig.GetResConfigByID(id, null);
    }

    public DataBase.PlayerCharacterDefine GetPlayerCharacterDefineById(int id)
    {
        if (_playerCharacter == null)
        {
            _playerCharacter=new DataBase.DataConfig_PlayerCharacter();
            DataBase.DataConfig_PlayerCharacter.Deserialize(_playerCharacter, GetDataReader("DataConfig_PlayerCharacter"));
        }

        return _playerCharacter.GetPlayerCharacterByID(id, null);
    }

    public DataBase.PlayerAutoNameDefine GetPlayerAutoNameById(int id)
    {
        if (_playerAutoName == null)
        {
            _playerAutoName=new DataBase.DataConfig_PlayerAutoName();
            DataBase.DataConfig_PlayerAutoName.Deserialize(_playerAutoName, GetDataReader("DataConfig_PlayerAutoName"));
        }

        return _playerAutoName.GetPlayerAutoNameByID(id, null);
    }

    /// <summary>
    /// 获取数据读取器中的数据
    /// </summary>
    /// <param name="dataConfigName">数据配置文件名称</param>
    /// <returns></returns>
    private tabtoy.DataReader GetDataReader(string dataConfigName)
    {
        // The bytes come only from GetDataStream; a null result makes the MemoryStream constructor
        // below throw.
        byte[] dataStream = GetDataStream(dataConfigName);

        Stream bsVerify = new MemoryStream(dataStream);
        bsVerify.Position = 0;
        var newDataReader = new tabtoy.DataReader(bsVerify);
        // When the header check fails, the error is logged and null is returned to the Deserialize
        // caller.
        if (newDataReader.ReadHeader() == true)
        {
            return newDataReader;
        }
        else
        {
            Debug.LogError("combine file crack!");
        }

        return null;
    }

    /// <summary>
    /// 获取数据文件字节流数据
    /// </summary>
    /// <param name="fileName">文件名称</param>
    /// <returns></returns>
    private byte[] GetDataStream(string fileName)
    {
        byte[] dataBytes = null;
        // Resources are currently the only source consulted for the data bytes.
        dataBytes = ReadFromResources( fileName);
        return dataBytes;
    }

    /// <summary>
    /// 从Resources目录中读取数据
    /// </summary>
    /// <param name="fileName">文件名称</param>
    /// <returns>字节数据</returns>
    private byte[] ReadFromResources(string fileName)
    {
        var _resourceMgr = GameKernel.GetResourceMgr();

        // Example: fileName DataConfig_ResConfig is requested as
        // TabtoyDataBaseBin/DataConfig_ResConfig with the extension bytes.
        byte[] bytes = _resourceMgr.LoadConfigFile("TabtoyDataBaseBin/" + fileName, "bytes");
        return bytes;
    }
}
