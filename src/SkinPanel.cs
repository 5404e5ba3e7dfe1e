/*
 * Skin selection list. Start gathers every child of the content transform except the last,
 * initialises each SkinSetter and untoggles it. AddEvent then gives each item a click handler that
 * untoggles the previous choice and chooses the clicked one. Choosing an item sends the
 * select-role message with its ID, saves it through the data center and shows its tick.
 */
using System.Collections.Generic;
using UnityEngine;
using GameSpace;
using UnityEngine.UI;

public class SkinPanel : BaseUIForm
{
    public Transform ContantTs;
    private List<GameObject> _items;
    private GameObject _curSkin;

    public override void Display()
    {
        base.Display();
    }

    void Start()
    {
        ContantTs = GetUIObj("imgBg/ViewPort/Contant").transform;
        RegisterBtnEvent("btnClose", a => CloseBtnClick());
        _items = new List<GameObject>();
        _curSkin = null;
        // Stops at childCount - 1, so the last child never becomes an item. Init must run before
        // SetUnchoose because it finds Tick.
        for (int i = 0; i < ContantTs.childCount - 1; i++)
        {
            ContantTs.GetChild(i).GetComponent<SkinSetter>().Init();
            ContantTs.GetChild(i).GetComponent<SkinSetter>().SetUnchoose();
            _items.Add(ContantTs.GetChild(i).gameObject);
        }
        AddEvent();
    }

    void AddEvent()
    {
        for (int i = 0; i < _items.Count; i++)
        {
            GameObject item = _items[i];
            // item is a fresh local each iteration, so every handler captures its own button.
            item.GetComponent<Button>().onClick.AddListener(() =>
            {
                if (_curSkin != null)
                {
                    _curSkin.GetComponent<SkinSetter>().SetUnchoose();
                }
                _curSkin = item;
                _curSkin.GetComponent<SkinSetter>().SetChoose();
            });
        }
        // Start has just reset _curSkin to null, so the first item is chosen, sent and saved on
        // opening. This needs at least one item.
        if (_curSkin == null)
        {
            _items[0].GetComponent<SkinSetter>().SetChoose();
            _curSkin = _items[0];
        }
    }

    private void CloseBtnClick()
    {
        CloseUIForm();
    }



}

public class SkinSetter : MonoBehaviour
{
    private string _skinID;
    public int ID;
    public GameObject Tick;

    public void Init()
    {
        // Other methods use Tick without a null check, so this must run before SetChoose or
        // SetUnchoose.
        Tick = transform.Find("imgTick").gameObject;
    }

    public int GetSkinId()
    {
        return ID;
    }

    public void SetChoose()
    {
        MessageDispatcher.SendMessage(this, "SkinPeopleCrateSystem_SelectPlayerRole", GetSkinId(), 0f);
        GameKernel.GetDataCenter().SaveCurSelectSkin(GetSkinId());
        Tick.SetActive(true);
    }
    public void SetUnchoose()
    {
        Tick.SetActive(false);
    }
}
