/*
 * Keeps track of UI forms loaded from prefabs and shows or hides them in one of three modes. Every
 * loaded form is cached by integer id in _dicAllUiForms. Forms shown in Normal or HideOther mode
 * are also kept in _dicCurrentShowForms, while ReverseChange forms live on a stack where only the
 * top form is active and the ones below are frozen. ShowUIForms loads a form on first use, parents
 * it under the Normal, Fixed or PopUp node of the root canvas, then dispatches on the show mode;
 * CloseUIForms dispatches the same way to the matching exit routine. Awake builds the canvas,
 * which must exist before any form is loaded.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIManager : MonoBehaviour
{

    /// <summary>
    /// Every form loaded so far, keyed by id; entries are never removed, so a closed form is reused
    /// on the next show.
    /// </summary>
    private Dictionary<int, BaseUIForm> _dicAllUiForms;
    /// <summary>
    /// Forms currently shown through Normal or HideOther mode.
    /// </summary>
    private Dictionary<int, BaseUIForm> _dicCurrentShowForms;
    /// <summary>
    /// ReverseChange forms; the top entry is the active one.
    /// </summary>
    private Stack<BaseUIForm> _stackCurrentUIForms;

    private Transform _traCanvasTransform;
    private Transform _traNormal;
    private Transform _traFixed;
    private Transform _traPopUI;
    private Transform _traUIScripts;

    public Transform TraNormal
    {
        get
        {
            return _traNormal;
        }
    }

    private static UIManager _instance = null;
    public static UIManager Instance
    {
        get {
			// On first access, builds a new GameObject and adds this component, which runs Awake
			// at once, so the canvas exists before the getter returns.
			return _instance ?? (_instance = new GameObject("_Instance").AddComponent<UIManager>());
        }
    }

    void Awake()
    {
        _dicAllUiForms = new Dictionary<int, BaseUIForm>();
        _dicCurrentShowForms = new Dictionary<int, BaseUIForm>();
        _stackCurrentUIForms = new Stack<BaseUIForm>();

        // The canvas prefab must be instantiated before the tag lookup below, which would
        // otherwise find nothing.
        InitRootCanvasLoading();
        _traCanvasTransform = GameObject.FindGameObjectWithTag("_TagCanvas").transform;
        _traNormal = UnityHelper.FindTheChildNode(_traCanvasTransform.gameObject, "Normal");
        _traFixed = UnityHelper.FindTheChildNode(_traCanvasTransform.gameObject, "Fixed");
        _traPopUI = UnityHelper.FindTheChildNode(_traCanvasTransform.gameObject, "PopUp");
        _traUIScripts = UnityHelper.FindTheChildNode(_traCanvasTransform.gameObject, "_ScriptMgr");

        // The manager sits under _ScriptMgr inside the canvas, so keeping the canvas across scene
        // loads keeps the manager with it.
        gameObject.transform.SetParent(_traUIScripts, false);
        DontDestroyOnLoad(_traCanvasTransform);
    }

    /// <summary>
    /// 初始化UI根节点，方便整体管理跟调试
    /// </summary>
    void InitRootCanvasLoading()
    {
        // 预先载入UI的根节点，否则在Awake方法中找不到CanvasTransform
        GameObject goCanvas = Instantiate(Resources.Load<GameObject>("Prefabs/UI/Canvas"));
        GameObject goUiCamera = Instantiate(Resources.Load<GameObject>("Prefabs/UI/UICamera"));
        // The canvas renders through the UI camera, which is also kept across scene loads.
        goCanvas.GetComponent<Canvas>().worldCamera = goUiCamera.GetComponent<Camera>();
        DontDestroyOnLoad(goUiCamera);
    }

    public void ShowUIForms(int uiFormID)
    {
        if (string.IsNullOrEmpty(uiFormID.ToString()))
        {
            return;
        }
        BaseUIForm baseUIForms = LoadFormsToAllUIFormsCache(uiFormID);
        if (baseUIForms == null)
        {
            return;
        }

        // The stack is emptied before the new form is shown, so a later pop cannot reach forms
        // pushed earlier.
        if (baseUIForms.CurrentType.IsClearStack)
        {
            ClearStack();
        }

        switch (baseUIForms.CurrentType.UiFormShowMode)
        {
            case UIFormShowMode.Normal:
                LoadUIToCurrentCache(uiFormID);
                break;
            case UIFormShowMode.ReverseChange:
                PushUIFormToStack(uiFormID);
                break;
            case UIFormShowMode.HideOther:
                EnterUIFormsAndHideOther(uiFormID);
                break;
            default:
                break;
        }
    }

    public void CloseUIForms(int uiFormID)
    {

        if (string.IsNullOrEmpty(uiFormID.ToString()))
        {
            return;
        }

        BaseUIForm baseUIForm;
		// Only the cache is consulted; an id that was never shown has nothing to close.
		_dicAllUiForms.TryGetValue(uiFormID, out baseUIForm);

        if (baseUIForm == null)
        {
            return;
        }

        switch (baseUIForm.CurrentType.UiFormShowMode)
        {
            case UIFormShowMode.Normal:
                ExitUIForms(uiFormID);
                break;
            case UIFormShowMode.ReverseChange:
                PopUIForms(uiFormID);
                break;
            case UIFormShowMode.HideOther:
				ExitUIFormAndDisplayOther(uiFormID);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 加载UIForm到AllUIsForms缓存，
    /// </summary>
    /// <param name="uiFormID"></param>
    /// <returns></returns>
    BaseUIForm LoadFormsToAllUIFormsCache(int uiFormID)
    {
        BaseUIForm baseUIForm;
		_dicAllUiForms.TryGetValue(uiFormID, out baseUIForm);

        // A cache miss loads the prefab; a failed load returns null, and ShowUIForms then stops.
        if (baseUIForm == null)
        {
            baseUIForm = LoadUIForm(uiFormID);
        }
        return baseUIForm;
    }

    BaseUIForm LoadUIForm(int uiFormID)
    {
        GameObject goCloneUiPrefab = null;
        BaseUIForm baseUiForm = null;
		// Loads the prefab for this id through the resource manager; the result must carry a
		// BaseUIForm component.
		goCloneUiPrefab = GameKernel.GetResourceMgr().LoadUiSync(uiFormID);

		if (_traCanvasTransform != null && goCloneUiPrefab != null)
        {
            baseUiForm = goCloneUiPrefab.GetComponent<BaseUIForm>();
            if (baseUiForm == null)
            {
				Debug.LogError("Error  can't get BaseUIForm script :" + uiFormID);
                return null;
            }
            switch (baseUiForm.CurrentType.UiFormType)
            {
                case UIFormType.Normal:
                    // worldPositionStays is false, so the prefab keeps its local layout relative
                    // to the layer node; an unknown type leaves the form unparented but still
                    // cached.
                    goCloneUiPrefab.transform.SetParent(_traNormal, false);
                    break;
                case UIFormType.Fixed:
                    goCloneUiPrefab.transform.SetParent(_traFixed, false);
                    break;
                case UIFormType.PopUP:
                    goCloneUiPrefab.transform.SetParent(_traPopUI, false);
                    break;
                default:
                    break;
            }
            // Add is reached only after a cache miss, so the key is not yet present.
            _dicAllUiForms.Add(uiFormID, baseUiForm);
        }
        else
        {
			Debug.LogError("_traCanvasTransform == null || goCloneUiPrefab == null:" + uiFormID);
        }
        return baseUiForm;
    }

    void LoadUIToCurrentCache(int uiFormID)
    {
        BaseUIForm baseUIFormFromAllCache;
        BaseUIForm baseUIFormFromCurrentCache;

		_dicCurrentShowForms.TryGetValue(uiFormID, out baseUIFormFromCurrentCache);
        // An already shown form returns here, which avoids a second Display and Reset and a
        // duplicate-key Add.
        if (baseUIFormFromCurrentCache != null)
        {
            return;
        }

		_dicAllUiForms.TryGetValue(uiFormID, out baseUIFormFromAllCache);
        if (baseUIFormFromAllCache == null)
        {
			Debug.LogError("Get BaseUIForm null :" + uiFormID);
            return;
        }

        // Display runs before Reset, so the form is already visible when its state is reset.
        baseUIFormFromAllCache.Display();
        baseUIFormFromAllCache.Reset();
		_dicCurrentShowForms.Add(uiFormID, baseUIFormFromAllCache);
    }

    void PushUIFormToStack(int uiFormID)
    {
        // The form underneath is frozen, not hidden, so it stays visible but inactive until a pop
        // calls ReDisplay on it.
        if (_stackCurrentUIForms.Count > 0)
        {
            BaseUIForm topUIForms = _stackCurrentUIForms.Peek();
            topUIForms.Freeze();
        }

        BaseUIForm baseUIForm;
		_dicAllUiForms.TryGetValue(uiFormID, out baseUIForm);
        if (baseUIForm == null)
        {
			Debug.LogError("_dicAllUiForms find form Name error :" + uiFormID);
        }
        else
        {
            baseUIForm.Display();
            _stackCurrentUIForms.Push(baseUIForm);
        }
    }

    void ExitUIForms(int uiFormID)
    {
        BaseUIForm baseUIForm;
		_dicCurrentShowForms.TryGetValue(uiFormID, out baseUIForm);
        if (baseUIForm == null)
            return;
        baseUIForm.Hiding();

		_dicCurrentShowForms.Remove(uiFormID);
    }

    void PopUIForms(int uiFormID)
    {
        // The id is not compared; whatever form is on top is popped. With two or more entries the
        // new top is redisplayed, with one the stack ends empty, and with none nothing happens.
        if (_stackCurrentUIForms.Count >= 2)
        {
            BaseUIForm topUIForms = _stackCurrentUIForms.Pop();
            topUIForms.Hiding();

            BaseUIForm nextUIForms = _stackCurrentUIForms.Peek();
            nextUIForms.ReDisplay();
        }
        else if (_stackCurrentUIForms.Count == 1)
        {
            BaseUIForm topUIForms = _stackCurrentUIForms.Pop();
            topUIForms.Hiding();
        }
    }

    void ExitUIFormAndDisplayOther(int uiFormID)
    {
        if (string.IsNullOrEmpty(uiFormID.ToString()))
        {
            return;
        }
        BaseUIForm baseUIForm;
		_dicCurrentShowForms.TryGetValue(uiFormID, out baseUIForm);
		if (baseUIForm == null)
		{
			return;
		}

		baseUIForm.Hiding();
		_dicCurrentShowForms.Remove(uiFormID);

        // Closing a HideOther form brings back every remaining current form and every stacked
        // form, which reverses what EnterUIFormsAndHideOther hid.
        foreach (var item in _dicCurrentShowForms)
        {
            item.Value.ReDisplay();
        }

        foreach (var item in _stackCurrentUIForms)
        {
            item.ReDisplay();
        }
    }

    void EnterUIFormsAndHideOther(int uiFormID)
    {
        if (string.IsNullOrEmpty(uiFormID.ToString()))
        {
            return;
        }
        BaseUIForm baseUIForm;
		_dicCurrentShowForms.TryGetValue(uiFormID, out baseUIForm);
        // A form that is already shown returns here, so nothing is hidden or added again.
        if (baseUIForm != null)
        {
            return;
        }
        BaseUIForm baseUIFormFromALL;
        // Everything visible is hidden first, stacked forms included, so the new form is shown
        // alone.
        foreach (var item in _dicCurrentShowForms)
        {
            item.Value.Hiding();
        }

        foreach (var item in _stackCurrentUIForms)
        {
            item.Hiding();
        }

		_dicAllUiForms.TryGetValue(uiFormID, out baseUIFormFromALL);
        if (baseUIFormFromALL == null)
        {
			Debug.LogError("Can't find the Name:" + uiFormID);
            return;
        }

		// Adding the form to the current forms lets CloseUIForms find it and later redisplay the
		// rest.
		_dicCurrentShowForms.Add(uiFormID, baseUIFormFromALL);
        baseUIFormFromALL.Display();
    }

    void ClearStack()
    {
        if (_stackCurrentUIForms == null || _stackCurrentUIForms.Count == 0)
        {
            return;
        }
        _stackCurrentUIForms.Clear();
    }

    void InitUIFormsPath()
    {
    }

    public int ShowAllUIFormsCount()
    {
        if (_dicAllUiForms != null)
            return _dicAllUiForms.Count;
        // A result of -1 means Awake has not yet created the collection, which is distinct from an
        // empty count of 0.
        return -1;
    }

    public int ShowCurrentUIFormsCount()
    {
        if (_dicCurrentShowForms != null)
            return _dicCurrentShowForms.Count;
        return -1;
    }

    public int ShowCurrentStackUIFormsCount()
    {
        if (_stackCurrentUIForms != null)
            return _stackCurrentUIForms.Count;
        return -1;
    }
}
