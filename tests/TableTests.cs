/*
 * Checks the binary tables behind GameKernel.GetBinData. The tests cover lookups by ID across
 * several tables, the error line and null for an unknown ID, the "combine file crack!" log for a
 * file with a wrong header, and the decoding of rows built by hand. Reader writes a table in
 * memory: the TABTOY header, version 1, then each row tagged 0xa0000 with its byte length. Int and
 * Str write the tag-and-value fields inside a row, which the generated Deserialize methods read.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using DataBase;
using UnityEngine;
using Xunit;

public class TableTests
{
    [Fact]
    public void TheKernelGivesEachTablesRowsById()
    {
        GameRun.Start();
        ResBinData data = GameKernel.GetBinData();

        PlayerCharacterDefine ram = data.GetPlayerCharacterDefineById(2012);
        Assert.Equal("Ram 2012", ram.Name);
        Assert.Equal(6f, ram.Speed);
        Assert.Equal("808080", ram.IndicatorColor);
        Assert.Equal("Free Sheep", data.GetPlayerCharacterDefineById(1000).Name);
        // ResID links the character row to its resource path row.
        Assert.Equal("Prefabs/Characters/SkinPeople2012", data.GetResConfigById(ram.ResID).Path);
        Assert.Equal("Prefabs/UI/MainPanel", data.GetUiPathById(UIFormID.MainMenuViewPage).Path);
        Assert.Equal("Flora", data.GetPlayerAutoNameById(1199).Name);

        var names = OwnUtility.GetAutoNames();
        // Exactly seven distinct non-empty names must come back.
        Assert.Equal(7, names.Distinct().Count(name => name.Length > 0));
    }

    [Fact]
    public void AnUnknownIdLogsTheGeneratedLineAndGivesNull()
    {
        GameRun.Start();
        PlayerCharacterDefine row = null;
        // Captured returns what was logged while the action ran, and the assignment inside it lets
        // the test check the returned row as well.
        string output = GameRun.Captured(() => row = GameKernel.GetBinData().GetPlayerCharacterDefineById(1500));

        Assert.Null(row);
        Assert.Contains("tabtoy [Error] GetPlayerCharacterByID failed, ID: 1500", output);
    }

    [Fact]
    public void AFileWithAWrongHeaderTakesTheCrackPath()
    {
        // Resources from a fresh folder that holds only a UI table with a wrong header.
        string root = GameRun.NewPrefsFolder();
        Directory.CreateDirectory(Path.Combine(root, "TabtoyDataBaseBin"));
        // The header differs from TABTOY in its last letter, followed by the little-endian int 1.
        File.WriteAllBytes(Path.Combine(root, "TabtoyDataBaseBin", "DataConfig_UIPath.bytes"), Encoding.ASCII.GetBytes("TABTOX\u0001\0\0\0"));
        // The finally block resets this to null so later tests load the default resources.
        EngineHost.ResourcesRoot = root;
        try
        {
            GameRun.Start();
            // The null reader goes on to Deserialize, as the first commit has it.
            string output = GameRun.Captured(() => Assert.Throws<NullReferenceException>(() => new ResBinData().GetUiPathById(1002)));
            Assert.Contains("combine file crack!", output);
        }
        finally
        {
            EngineHost.ResourcesRoot = null;
        }
    }

    [Fact]
    public void EnemyAndSceneConfigRowsReadThroughTheSameReader()
    {
        var enemies = new DataConfig_Enemy();
        DataConfig_Enemy.Deserialize(enemies, Reader(
            w => { Int(w, 0x10000, 7); Str(w, 0x60001, "Wolf"); Int(w, 0x10002, 2001); Int(w, 0x80003, 0); w.Write(0x50004); w.Write(3.5f); Int(w, 0x10005, 10); },
            w => { Int(w, 0x10000, 8); Str(w, 0x60001, "Fox"); }));
        var scenes = new DataConfig_SceneConfig();
        // The scene row writes its ID as an 8-byte value, which GetSceneConfigByID(1) finds.
        DataConfig_SceneConfig.Deserialize(scenes, Reader(w => { w.Write(0x20000); w.Write(1L); Str(w, 0x60001, "MainScene_Town"); }));

        EnemyDefine wolf = enemies.GetEnemyByID(7);
        // The 0 written for the enum field comes back as EnemyType.None.
        Assert.Equal(new object[] { "Wolf", 2001, EnemyType.None, 3.5f, 10 }, new object[] { wolf.Name, wolf.ResID, wolf.EnemyType, wolf.LinearSpeed, wolf.Score });
        Assert.Equal("Fox", enemies.GetEnemyByID(8).Name);
        Assert.Equal("MainScene_Town", scenes.GetSceneConfigByID(1).SceneName);
    }

    // A table as the README describes it: the header, then each row as a struct field 0xa0000.
    static tabtoy.DataReader Reader(params Action<BinaryWriter>[] rows)
    {
        var table = new MemoryStream();
        var writer = new BinaryWriter(table);
        // Six ASCII bytes, then a 4-byte int 1 as the version.
        writer.Write(Encoding.ASCII.GetBytes("TABTOY"));
        writer.Write(1);
        foreach (var row in rows)
        {
            var body = new MemoryStream();
            row(new BinaryWriter(body));
            writer.Write(0xa0000);
            // The length prefix gives the byte span of the row that follows.
            writer.Write((int)body.Length);
            writer.Write(body.ToArray());
        }
        // The stream is rewound, since the reader would otherwise start at its end.
        table.Position = 0;
        var reader = new tabtoy.DataReader(table);
        Assert.True(reader.ReadHeader());
        return reader;
    }

    static void Int(BinaryWriter writer, int tag, int value)
    {
        writer.Write(tag);
        writer.Write(value);
    }

    static void Str(BinaryWriter writer, int tag, string value)
    {
        // The count written is in UTF-8 bytes, not characters, e.g. 4 for "Wolf".
        byte[] bytes = Encoding.UTF8.GetBytes(value);
        writer.Write(tag);
        writer.Write(bytes.Length);
        writer.Write(bytes);
    }
}
