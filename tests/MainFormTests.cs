/*
 * Checks the main menu and UIManager's form handling in a game started fresh by GameRun.Start. The
 * persistence tests restart with the same prefs folder and check that the saved name and toggle
 * state come back. The stack tests put RecordingForm instances into UIManager's private dictionary
 * of loaded forms by reflection. ShowUIForms and button clicks then use those forms under their
 * ids, and the tests compare the order of calls each form received.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainFormTests
{
    /// <summary>
    /// A form that notes which of UIManager's calls it got.
    /// </summary>
    public class RecordingForm : BaseUIForm
    {
        /// <summary>
        /// Each override records the call before calling base, so the form still works as a
        /// BaseUIForm and Calls keeps the order in which the calls came.
        /// </summary>
        public readonly List<string> Calls = new List<string>();

        public override void Display() { Calls.Add("Display"); base.Display(); }
        public override void Hiding() { Calls.Add("Hiding"); base.Hiding(); }
        public override void ReDisplay() { Calls.Add("ReDisplay"); base.ReDisplay(); }
        public override void Freeze() { Calls.Add("Freeze"); base.Freeze(); }
        public void Close() { CloseUIForm(); }
    }

    // A loaded form under id, as UIManager keeps a form after loading its prefab once.
    static RecordingForm AddForm(int id, UIFormShowMode mode, bool isClearStack = false)
    {
        var form = new GameObject("Form" + id).AddComponent<RecordingForm>();
        form.UiFormId = id;
        form.CurrentType.UiFormShowMode = mode;
        form.CurrentType.IsClearStack = isClearStack;
        // The form starts inactive, as a loaded form that is not yet shown. Dictionary.Add throws
        // on an id already present, so an id can be added only once per fresh game.
        form.gameObject.SetActive(false);
        var loaded = (Dictionary<int, BaseUIForm>)typeof(UIManager)
            .GetField("_dicAllUiForms", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(UIManager.Instance);
        loaded.Add(id, form);
        return form;
    }

    static GameObject MainForm()
    {
        return Program.Find("Canvas(Clone)/Normal/MainPanel(Clone)");
    }

    static string ShownName()
    {
        return Program.Find("ipdfPlayerName").GetComponent<InputField>().text;
    }

    static bool MarkerShown(string button)
    {
        // A toggle's state is read from whether its first child is active.
        return Program.Find(button).transform.GetChild(0).gameObject.activeSelf;
    }

    static float MusicVolume()
    {
        FMODUnity.RuntimeManager.GetVCA("vca:/Music").getVolume(out float volume);
        return volume;
    }

    [Fact]
    public void TheNameIsSavedWhenTheEditEndsAndShownAfterARestart()
    {
        string prefs = GameRun.Start();
        Assert.Equal("Player", ShownName());

        // After typing, a restart with the same folder shows the saved name.
        Program.Run("type ipdfPlayerName Shepherd");
        GameRun.Start(prefs);
        Assert.Equal("Shepherd", ShownName());

        // An empty name is kept as it is.
        Program.Run("type ipdfPlayerName");
        // The restart shows the empty name, not the default "Player".
        GameRun.Start(prefs);
        Assert.Equal("", ShownName());
    }

    [Fact]
    public void TheTogglesMuteAndAreShownAfterARestart()
    {
        string prefs = GameRun.Start();
        // The first start already writes the MusicData key.
        Assert.True(PlayerPrefs.HasKey("MusicData"));
        Assert.False(MarkerShown("btnYinYue"));
        Assert.False(MarkerShown("btnYinXiao"));

        Program.Run("click btnYinYue");
        Program.Run("click btnYinXiao");
        Assert.True(MarkerShown("btnYinYue"));
        Assert.True(MarkerShown("btnYinXiao"));
        // Muting music sets the Music VCA to 0. After the restart, unmuting brings it back to 1.
        Assert.Equal(0f, MusicVolume());

        GameRun.Start(prefs);
        Assert.True(MarkerShown("btnYinYue"));
        Assert.True(MarkerShown("btnYinXiao"));

        Program.Run("click btnYinYue");
        Assert.False(MarkerShown("btnYinYue"));
        Assert.Equal(1f, MusicVolume());
    }

    [Fact]
    public void ANormalFormIsShownOnceAndShownAgainAfterClosing()
    {
        GameRun.Start();
        GameObject main = MainForm();
        // The panel is moved so that a later reset of its position can be seen.
        main.transform.localPosition = new Vector3(5f, 0f, 0f);

        UIManager.Instance.ShowUIForms(UIFormID.MainMenuViewPage);
        // Showing an already shown form leaves its position at x = 5.
        Assert.Equal(new Vector3(5f, 0f, 0f), main.transform.localPosition);

        UIManager.Instance.CloseUIForms(UIFormID.MainMenuViewPage);
        Assert.False(main.activeSelf);

        UIManager.Instance.ShowUIForms(UIFormID.MainMenuViewPage);
        Assert.True(main.activeSelf);
        Assert.Equal(Vector3.zero, main.transform.localPosition);

        // A form loaded under a scaled canvas keeps its own size and place there.
        Program.Find("Canvas(Clone)").transform.localScale = new Vector3(0.5f, 0.5f, 1f);
        // Even with the canvas at half scale, the new SkinPanel gets local scale one and local
        // position zero.
        Program.Run("click btnSkin");
        Transform skin = Program.Find("SkinPanel(Clone)").transform;
        Assert.Equal((Vector3.one, Vector3.zero), (skin.localScale, skin.localPosition));
    }

    [Fact]
    public void AReverseChangeFormFreezesTheOneBelowUntilItCloses()
    {
        GameRun.Start();
        RecordingForm skin = AddForm(1007, UIFormShowMode.ReverseChange);
        RecordingForm pause = AddForm(1004, UIFormShowMode.ReverseChange);

        // The test relies on btnSkin showing id 1007, here the recording form. Showing 1004 over
        // it freezes it, and closing 1004 redisplays it.
        Program.Run("click btnSkin");
        UIManager.Instance.ShowUIForms(1004);
        pause.Close();

        Assert.Equal(new[] { "Display", "Freeze", "ReDisplay" }, skin.Calls);
        Assert.Equal(new[] { "Display", "Hiding" }, pause.Calls);
        Assert.True(skin.gameObject.activeSelf);
        Assert.False(pause.gameObject.activeSelf);
    }

    [Fact]
    public void AHideOtherFormHidesTheOthersAndBringsThemBackOnClose()
    {
        GameRun.Start();
        GameObject main = MainForm();
        RecordingForm stacked = AddForm(1007, UIFormShowMode.ReverseChange);
        RecordingForm ending = AddForm(1006, UIFormShowMode.HideOther);
        // The ReverseChange form is shown before the HideOther form, so showing 1006 hides both it
        // and the main panel. Closing 1006 brings both back.
        UIManager.Instance.ShowUIForms(1007);

        UIManager.Instance.ShowUIForms(1006);
        Assert.False(main.activeSelf);
        Assert.False(stacked.gameObject.activeSelf);
        Assert.True(ending.gameObject.activeSelf);

        ending.Close();
        Assert.True(main.activeSelf);
        Assert.True(stacked.gameObject.activeSelf);
        Assert.False(ending.gameObject.activeSelf);
    }

    [Fact]
    public void AClearStackFormEmptiesTheStackWithoutHidingIt()
    {
        GameRun.Start();
        RecordingForm below = AddForm(1004, UIFormShowMode.ReverseChange);
        RecordingForm loading = AddForm(1005, UIFormShowMode.ReverseChange, isClearStack: true);
        UIManager.Instance.ShowUIForms(1004);

        UIManager.Instance.ShowUIForms(1005);
        // The clear-stack form drops 1004 from the stack and leaves only itself. Closing it
        // empties the stack, and 1004 never gets Hiding, Freeze or ReDisplay.
        Assert.Equal(1, UIManager.Instance.ShowCurrentStackUIFormsCount());

        loading.Close();
        Assert.Equal(0, UIManager.Instance.ShowCurrentStackUIFormsCount());
        Assert.Equal(new[] { "Display" }, below.Calls);
        Assert.Equal(new[] { "Display", "Hiding" }, loading.Calls);
    }
}
