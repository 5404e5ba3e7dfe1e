using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 窗体基类. Each form prefab sets UiFormId (its DataConfig_UIPath id) and CurrentType on this
/// component. Display, Hiding, ReDisplay and Freeze are called by UIManager as the show modes need.
/// </summary>
public class BaseUIForm : MonoBehaviour
{
    /// <summary>
    /// The form's own id, by which CloseUIForm closes it; set in the prefab.
    /// </summary>
    public int UiFormId;

    public UIType CurrentType = new UIType();

    /// <summary>
    /// Shows the form.
    /// </summary>
    public virtual void Display()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides the form.
    /// </summary>
    public virtual void Hiding()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the form again after another form hid it or was closed above it.
    /// </summary>
    public virtual void ReDisplay()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Keeps the form shown below a ReverseChange form pushed over it.
    /// </summary>
    public virtual void Freeze()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Puts the form back at the origin of its canvas layer, unrotated and unscaled, after UIManager
    /// shows it as a Normal form.
    /// </summary>
    public virtual void Reset()
    {
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
    }

    /// <summary>
    /// The child at path (e.g. "imgBG/txtProgress") below this form; null, with an error, if none.
    /// </summary>
    protected GameObject GetUIObj(string path)
    {
        Transform child = transform.Find(path);
        if (child == null)
        {
            Debug.LogError(GetType().Name + ": no child " + path);
            return null;
        }
        return child.gameObject;
    }

    /// <summary>
    /// Adds handler to the onClick of the Button on the child named buttonName (searched at any
    /// depth); the handler gets that child.
    /// </summary>
    protected void RegisterBtnEvent(string buttonName, Action<GameObject> handler)
    {
        Transform child = UnityHelper.FindTheChildNode(gameObject, buttonName);
        Button button = child != null ? child.GetComponent<Button>() : null;
        if (button == null)
        {
            Debug.LogError(GetType().Name + ": no button " + buttonName);
            return;
        }
        GameObject go = child.gameObject;
        button.onClick.AddListener(() => handler(go));
    }

    protected void OpenUIForm(int uiFormId)
    {
        UIManager.Instance.ShowUIForms(uiFormId);
    }

    /// <summary>
    /// Closes this form by its own id.
    /// </summary>
    protected void CloseUIForm()
    {
        UIManager.Instance.CloseUIForms(UiFormId);
    }

    protected void CloseOtherUIForm(int uiFormId)
    {
        UIManager.Instance.CloseUIForms(uiFormId);
    }
}
