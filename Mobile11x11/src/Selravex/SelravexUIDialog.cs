// The maker's dialog: a module component that builds its frame from a prefab (CreateDialog), adds
// its content into the frame's content panel (AddContent), refreshes its layout the frame after its
// Start, follows screen resizes and unmounts its module when destroyed.
using System;
using System.Collections;
using Selravex;
using UnityEngine;

public class SelravexUIDialog : MonoBehaviour
{
    /// <summary>
    /// The frame prefab CreateDialog instantiates; set by Init.
    /// </summary>
    protected string dialogPrefabPath;

    protected SelravexUIDialogInfo dlgScript;

    protected UIPanel dialogPanel;

    protected GameObject content;

    protected EventDelegate _destroyDelegate;

    [NonSerialized]
    public int ContentPadLeft;
    [NonSerialized]
    public int ContentPadRight;
    [NonSerialized]
    public int ContentPadTop;
    [NonSerialized]
    public int ContentPadBottom;

    /// <summary>
    /// Whether the back action may close the dialog.
    /// </summary>
    [NonSerialized]
    public bool CloseOnBack = true;

    private SelravexUIModule _module;
    private int _screenWidth;
    private int _screenHeight;

    public SelravexUIModule Module
    {
        get
        {
            if (_module == null)
            {
                _module = GetComponent<SelravexUIModule>();
            }
            return _module;
        }
    }

    /// <summary>
    /// A modal dialog blocks the UI beneath it with its modal widget.
    /// </summary>
    public bool Modal
    {
        get { return dlgScript.ModalWidget.gameObject.activeSelf; }
        set { dlgScript.ModalWidget.gameObject.SetActive(value); }
    }

    public EventDelegate.Callback DestroyDelegate
    {
        get { return OnDestroyClick; }
    }

    protected virtual void Awake()
    {
        _destroyDelegate = new EventDelegate(OnDestroyClick);
        _screenWidth = Screen.width;
        _screenHeight = Screen.height;
        Init();
    }

    protected virtual void Init()
    {
    }

    /// <summary>
    /// The refresh waits from here, so it comes after the mounting block that the dialog's Awake set.
    /// </summary>
    protected virtual void Start()
    {
        StartCoroutine(RefreshNextFrame());
    }

    /// <summary>
    /// Builds the frame from dialogPrefabPath and puts its panels above every panel already shown.
    /// </summary>
    protected virtual void CreateDialog()
    {
        GameObject root = SelravexUIRoot.Instance != null ? SelravexUIRoot.Instance.gameObject : gameObject;
        int depth = root.CalculateNextPanelDepth(0);
        GameObject frame = gameObject.AddChild(dialogPrefabPath);
        dlgScript = frame.GetComponent<SelravexUIDialogInfo>();
        dialogPanel = frame.GetComponent<UIPanel>();
        foreach (UIPanel panel in frame.GetComponentsInChildren<UIPanel>(true))
        {
            panel.depth += depth;
        }
    }

    /// <summary>
    /// Adds the content prefab into the frame's content panel; call after CreateDialog.
    /// </summary>
    protected virtual GameObject AddContent(string prefabPath)
    {
        content = dlgScript.ContentPanel.gameObject.AddChild(prefabPath);
        return content;
    }

    protected T AddContent<T>(string prefabPath) where T : Component
    {
        return AddContent(prefabPath).GetComponent<T>();
    }

    public void SetContentPad(int left, int right, int top, int bottom)
    {
        ContentPadLeft = left;
        ContentPadRight = right;
        ContentPadTop = top;
        ContentPadBottom = bottom;
    }

    private IEnumerator RefreshNextFrame()
    {
        // The new widgets get valid bounds only after a frame.
        yield return null;
        Refresh();
    }

    protected virtual void Refresh()
    {
        UpdateSize();
        OnRefresh();
    }

    protected virtual void OnRefresh()
    {
    }

    /// <summary>
    /// Fits the frame to the content.
    /// </summary>
    public virtual void UpdateSize()
    {
    }

    protected virtual void OnScreenResize()
    {
        UpdateSize();
    }

    protected virtual void Update()
    {
        if (Screen.width != _screenWidth || Screen.height != _screenHeight)
        {
            _screenWidth = Screen.width;
            _screenHeight = Screen.height;
            OnScreenResize();
        }
    }

    protected virtual void OnDestroy()
    {
    }

    private void OnDestroyClick()
    {
        DestroyDialog();
    }

    /// <summary>
    /// Closes the dialog; subclasses animate before DestroyDialogNow.
    /// </summary>
    public virtual void DestroyDialog(GameObject go = null)
    {
        DestroyDialogNow();
    }

    /// <summary>
    /// Unmounts the dialog's module at once.
    /// </summary>
    public virtual void DestroyDialogNow(bool simpleDestroy = false)
    {
        SelravexUIRoot.Instance.Unmount(Module);
    }

    public void DestroyDialogNextFrame()
    {
        StartCoroutine(DestroyNextFrame());
    }

    private IEnumerator DestroyNextFrame()
    {
        yield return null;
        DestroyDialog();
    }
}
