using System;

/// <summary>
/// How UIManager places and shows a form; set on each form's prefab.
/// </summary>
[Serializable]
public class UIType
{
    /// <summary>
    /// Whether showing the form first empties UIManager's stack of ReverseChange forms.
    /// </summary>
    public bool IsClearStack = false;

    /// <summary>
    /// The canvas layer the form goes under.
    /// </summary>
    public UIFormType UiFormType = UIFormType.Normal;

    public UIFormShowMode UiFormShowMode = UIFormShowMode.Normal;
}

/// <summary>
/// Canvas layer of a form: under the Normal, Fixed or PopUp node.
/// </summary>
public enum UIFormType
{
    Normal,
    Fixed,
    PopUP,
}

/// <summary>
/// Normal: shown beside the others. ReverseChange: pushed on a stack, freezing the form below
/// until it closes. HideOther: hides every other form until it closes.
/// </summary>
public enum UIFormShowMode
{
    Normal,
    ReverseChange,
    HideOther,
}
