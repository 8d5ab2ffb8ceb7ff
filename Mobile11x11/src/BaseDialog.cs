/*
 * Base class for game dialogs. CreateDialog wires the close, info and tab-table controls from the
 * BaseDialogScript held in dlgScript. Refresh lays out any tab buttons, selects DefaultTabIndex,
 * hides the global preloader and shows the dialog, with an optional animation one frame later.
 * Tabs come from AddTabsContent, which appends to three lists (content, button and info alias) at
 * the same index, so one selectedTabIndex addresses all three. Closing goes through
 * GameManager.GoBack, whose callback unmounts the module and raises DIALOG_CLOSED. The public
 * layout fields are read during Refresh, so they must be set before it runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Selravex;
using Selravex.UI;
using UnityEngine;

[RequireComponent(typeof(Module11x11))]
public abstract class BaseDialog : SelravexUIDialog
{
    [NonSerialized]
    public int ButtonsPadHor = 0;

    [NonSerialized]
    public int ButtonsPadBottom = 0;

    /// <summary>
    /// Passed to NGUITools.AdjustDepth for the buttons table on every Refresh call, including a
    /// call made by ShowOnTop.
    /// </summary>
    [NonSerialized]
    public int ButtonsDepthAdjustment = 900;

    /// <summary>
    /// When true, ShowDialog lifts ModalWidget to depth 3000 and defers ShowDialogAnimation by one
    /// frame. OnShow restores the saved depth.
    /// </summary>
    [NonSerialized]
    public bool ShowAnimation = false;

	/// <summary>
	/// ShowBackButton ignores dialogs with this set, so a closing dialog no longer counts as an
	/// open fullscreen one.
	/// </summary>
	[NonSerialized]
	public bool DestroyingInProgress;

    /// <summary>
    /// DestroyOtherDialogs skips any dialog with this cleared.
    /// </summary>
    [NonSerialized]
    public bool AutoDestroyAllowed = true;

    /// <summary>
    /// When nonzero, Refresh sets this as the tab table's horizontal padding and moves the table's
    /// left anchor left by the same amount. UpdateTabButtons also counts it in the width budget.
    /// </summary>
    [NonSerialized]
    public int TabButtonsPad = 0;

    /// <summary>
    /// Space that UpdateTabButtons keeps free between the last tab and the left edge of the
    /// top-right buttons.
    /// </summary>
    [NonSerialized]
    public int TabButtonsMinPadRight = 40;

    /// <summary>
    /// Copied to each tab as it is created. When false, the tab also gets TabButtonWidth.
    /// </summary>
    [NonSerialized]
    public bool TabButtonAutoSize = false;

    [NonSerialized]
    public int TabButtonWidth = 800;

    /// <summary>
    /// Refresh selects this tab each time it runs, so any earlier selection is lost.
    /// </summary>
    [NonSerialized]
    public int DefaultTabIndex = 0;

    /// <summary>
    /// Index into infoMenuAlias used by the info button. It is stored even when it matches no tab.
    /// </summary>
    protected int selectedTabIndex;

    /// <summary>
    /// Must hold a TabButton prefab before the first AddTabsContent call.
    /// </summary>
    protected string tabButtonPrefabPath;

    /// <summary>
    /// tabContents, tabButtons and infoMenuAlias are parallel by index. The first two are created
    /// on the first AddTabsContent call, so a null tabButtons means the dialog has no tabs.
    /// </summary>
    protected List<GameObject> tabContents;
    protected List<TabButton> tabButtons;
    protected List<string> infoMenuAlias;

    protected UIWidget tabButtonsWidget;
    /// <summary>
    /// Original left anchor offset, captured once in CreateDialog. Refresh then computes from this
    /// value each time instead of shifting the anchor again.
    /// </summary>
    protected int tabButtonsLeftAnchor;

    protected int modalWidgetDepth;

    protected DialogButton[] buttons;

    public Action<BaseDialog> OnShowDialog;

    protected UIPanel contentPreloaderPanel;

    public Action OnDestroyDialog;

    public string openSound;
    public string closeSound;

    protected bool _alwaysOnTop;

	protected BaseDialog()
	{
	}
	
    /// <summary>
    /// infoMenuAlias is created here, before any tab is added, so AddTabsContent can append to it.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        UIRoot11x11.MountingInProcess = true;
        infoMenuAlias = new List<string>();
    }

    protected override void CreateDialog()
    {
        base.CreateDialog();

        // The close button both destroys the dialog and plays closeSound. The dialog script must
        // be a BaseDialogScript, because every access here casts dlgScript to that type.
        if ((dlgScript as BaseDialogScript).CloseBtn != null)
        {
            (dlgScript as BaseDialogScript).CloseBtn.onClick.Add(_destroyDelegate);
			(dlgScript as BaseDialogScript).CloseBtn.onClick.Add(new EventDelegate(PlayCloseSound));
        }
        if ((dlgScript as BaseDialogScript).InfoBtn != null)
        {
            EventDelegate.Add((dlgScript as BaseDialogScript).InfoBtn.onClick, OnInfoBtnClick);
        }
        if ((dlgScript as BaseDialogScript).TabButtonsTable != null)
        {
            tabButtonsWidget = (dlgScript as BaseDialogScript).TabButtonsTable.GetComponent<UIWidget>();
            // Stored so that Refresh can apply TabButtonsPad relative to the prefab's own anchor.
            tabButtonsLeftAnchor = tabButtonsWidget.leftAnchor.absolute;
        }

        dialogPanel.Refresh();
    }
	
	/// <summary>
	/// An empty or null closeSound plays nothing.
	/// </summary>
	protected void PlayCloseSound()
	{
		if (!string.IsNullOrEmpty(closeSound))
		{
			SoundManager.Instance.PlayFX(closeSound);
		}
	}

    protected override void OnScreenResize()
    {
        base.OnScreenResize();
        Utils.UpdateAnchors(gameObject);
    }

    /// <summary>
    /// Order matters here. Tabs are padded, resized to fit and selected before ShowDialog runs, and
    /// the preloader is hidden just before the dialog appears.
    /// </summary>
    protected override void Refresh()
    {
        base.Refresh();
        if (tabButtons != null)
        {
            //Tab buttons table position
            if (TabButtonsPad != 0)
            {
                (dlgScript as BaseDialogScript).TabButtonsTable.padding = new Vector2(TabButtonsPad, 0);
                // Example: an original anchor of 20 with a pad of 10 gives 10, which offsets the
                // padding the table adds before its first button.
                tabButtonsWidget.leftAnchor.absolute = tabButtonsLeftAnchor - TabButtonsPad;
                tabButtonsWidget.UpdateAnchors();
            }

            UpdateTabButtons();

            SelectTab(DefaultTabIndex);
        }

        // The depth is raised only while the panel sits below 50000.
        if (_alwaysOnTop && dialogPanel.depth < 50000)
        {
            dialogPanel.gameObject.AdjustDepth(50000, true);
        }

        NGUITools.AdjustDepth((dlgScript as BaseDialogScript).ButtonsTable.gameObject, ButtonsDepthAdjustment);

        Preloader.Instance.Hide();
        ShowDialog();
    }

	/// <summary>
	/// Makes the background fully transparent, then runs the whole Refresh and show sequence again.
	/// </summary>
	public virtual void ShowOnTop()
	{
		dlgScript.Bg.alpha = 0f;
		Refresh();
	}
    /// <summary>
    /// Adds one tab: content built from prefabPath under ContentPanel, a tab button under
    /// TabButtonsTable, and the info alias. An empty prefabPath stores a null content entry, which
    /// SelectTab skips. The return value is then null.
    /// </summary>
    protected virtual GameObject AddTabsContent(string prefabPath, string titleAlias, string infoMenu = null)
    {
        if (tabContents == null)
        {
            tabContents = new List<GameObject>();
            tabButtons = new List<TabButton>();
        }

        GameObject contentGO = String.IsNullOrEmpty(prefabPath) ? null : dlgScript.ContentPanel.gameObject.AddChild(prefabPath);

        tabContents.Add(contentGO);

        TabButton tabButton = (dlgScript as BaseDialogScript).TabButtonsTable.gameObject.AddChild<TabButton>(tabButtonPrefabPath);
        tabButton.Label.Alias = titleAlias;
        tabButton.AutoSize = TabButtonAutoSize;
        if (!TabButtonAutoSize)
        {
            tabButton.Width = TabButtonWidth;
        }

        EventDelegate.Add(tabButton.Button.onClick, OnTabClick);
        tabButtons.Add(tabButton);

        infoMenuAlias.Add(infoMenu);

        return contentGO;
    }

    /// <summary>
    /// Calls GetComponent on the returned content, so it needs a non-empty prefabPath.
    /// </summary>
    protected TComponent AddTabsContent<TComponent>(string prefabPath, string titleAlias, string infoMenu = null)
        where TComponent : Component
    {
        return AddTabsContent(prefabPath, titleAlias, infoMenu).GetComponent<TComponent>();
    }

    protected virtual void OnTabClick()
    {
        // UIButton.current is the button whose onClick NGUI is dispatching, which is one of the
        // tab buttons registered in AddTabsContent.
        TabButton tabButton = UIButton.current.gameObject.GetComponent<TabButton>();
        SoundManager.Instance.PlayFX(GlobalVars.SoundButtonClick);
        SelectTab(tabButton);
    }

    protected void SelectTab(TabButton btn)
    {
        // A button that is not in the list gives index -1, which deselects every tab.
        SelectTab(tabButtons.IndexOf(btn));
    }

    /// <summary>
    /// Marks only the matching tab as selected and activates only its content. An index out of
    /// range deselects every tab.
    /// </summary>
    public virtual void SelectTab(int index)
    {
        for (int i = 0; i < tabButtons.Count; i++)
        {
            tabButtons[i].Selected = (i == index);
            if (tabContents[i] != null)
            {
                tabContents[i].SetActive(tabButtons[i].Selected);
            }
        }

        selectedTabIndex = index;
    }

    /// <summary>
    /// Returns null when there are no tabs or when idx is at or past the end of the list.
    /// </summary>
    protected TabButton GetTabBtn(int idx)
    {
        if (tabButtons != null && idx < tabButtons.Count)
        {
            return tabButtons[idx];
        }

        return null;
    }

    /// <summary>
    /// Shrinks every tab by one common factor when the tabs plus padding would reach the top-right
    /// buttons, then repositions the table.
    /// </summary>
    protected virtual void UpdateTabButtons()
    {
        int widthSum = 0;
        foreach (TabButton tabButton in tabButtons)
        {
            widthSum += tabButton.Width;
        }
        // Example: three tabs of 200, a pad of 10 and a minimum right pad of 40 give 600 + 60 − 10
        // + 40 = 690.
        int maxWidthSum = widthSum + TabButtonsPad * 2 * tabButtons.Count - TabButtonsPad + TabButtonsMinPadRight;

        List<Transform> topRightBtnList = (dlgScript as BaseDialogScript).TopRightButtonsTable.GetChildList();
        int topRightButtonWidth = (topRightBtnList.Count > 0) ? topRightBtnList[0].GetComponent<Selravex.UI.SelravexUISprite>().width : 0;

        // Left edge of the first top-right button: its x plus the table's x minus half its width,
        // using integer halving. With no such button, the table's own x is used.
        float topRightButtonLeftPos = (topRightButtonWidth > 0) ? topRightBtnList[0].localPosition.x + topRightBtnList[0].parent.localPosition.x - topRightButtonWidth / 2 : (dlgScript as BaseDialogScript).TopRightButtonsTable.transform.localPosition.x;
        float tableLeftPos = (dlgScript as BaseDialogScript).TabButtonsTable.transform.localPosition.x;

        //Float point comparition

        float shiftValue = tableLeftPos + maxWidthSum - topRightButtonLeftPos;

        // Example: a table at −400, a total of 690 and a left edge at 200 give a shift of 90. The
        // scale is then (600 − 90) / 600 = 0.85, so each 200-wide tab floors to 170.
        if (shiftValue > 0.0f)
        {
            float scale = (widthSum - shiftValue) / widthSum;

            foreach (TabButton tabButton in tabButtons)
            {
                // AutoSize is switched off so that the scaled width is not recomputed from the
                // label.
                tabButton.AutoSize = false;
                tabButton.Width = Mathf.FloorToInt(tabButton.Width * scale);
            }
        }

        (dlgScript as BaseDialogScript).TabButtonsTable.Reposition();
    }

    public virtual void OnInfoBtnClick()
    {
        // Passes null to the encyclopedia when the selected index has no alias entry.
        EncyclopediaDialog.Show(infoMenuAlias.Count > selectedTabIndex ? infoMenuAlias[selectedTabIndex] : null);
    }

    /// <summary>
    /// openSound plays in both branches. Without animation, OnShow runs right away.
    /// </summary>
    protected virtual void ShowDialog()
    {
        if (ShowAnimation)
        {
            if (dlgScript.ModalWidget != null)
            {
                modalWidgetDepth = dlgScript.ModalWidget.depth;
                dlgScript.ModalWidget.depth = 3000;
            }
            StartCoroutine(ShowDialogAnimationNextFrame());
        }
        else
        {
            OnShow();
        }
        if (!string.IsNullOrEmpty(openSound))
        {
            SoundManager.Instance.PlayFX(openSound);
        }
    }

    /// <summary>
    /// Waits one frame before ShowDialogAnimation runs.
    /// </summary>
    protected IEnumerator ShowDialogAnimationNextFrame()
    {
        yield return null;

        ShowDialogAnimation();
    }

    /// <summary>
    /// Empty in this class. An override must end up calling OnShow, or ModalWidget keeps depth
    /// 3000.
    /// </summary>
    protected virtual void ShowDialogAnimation()
    {
    }

    protected virtual void OnShow()
    {
        if (ShowAnimation && dlgScript.ModalWidget != null)
        {
            dlgScript.ModalWidget.depth = modalWidgetDepth;
        }
    }

    /// <summary>
    /// The sorting order is shifted by +1 or −1 only when the value actually changes, so repeated
    /// sets do not stack.
    /// </summary>
    public bool AlwaysOnTop
    {
        get { return _alwaysOnTop; }
        set
        {
            if (_alwaysOnTop != value)
            {
                _alwaysOnTop = value;
                dialogPanel.gameObject.AdjustSortingOrder(_alwaysOnTop ? 1 : -1);
            }
        }
    }

    /// <summary>
    /// Setting this switches a plain-text title to localized mode, assigns the alias, then
    /// uppercases the text the label produced. The getter returns the alias, not the text.
    /// </summary>
    public virtual string Title
    {
        get { return (dlgScript as BaseDialogScript).Title.Alias; }
        set 
        {
            var title = (dlgScript as BaseDialogScript).Title;
            if (title.Type == SelravexUILabel.Types.Text)
            {
                title.Type = SelravexUILabel.Types.Localized;
            }
            title.Alias = value;
            title.text = title.text.ToUpper();
        }
    }

    /// <summary>
    /// Setting this switches a localized title to plain-text mode and stores the value uppercased.
    /// </summary>
    public virtual string TitleText
    {
        get { return (dlgScript as BaseDialogScript).Title.text; }
        set
        {
            var title = (dlgScript as BaseDialogScript).Title;
            if (title.Type == SelravexUILabel.Types.Localized)
            {
                title.Type = SelravexUILabel.Types.Text;
            }
            title.text = value.ToUpper();
        }
    }

    public int TitleLabelFontSize
    {
        get { return (dlgScript as BaseDialogScript).Title.fontSize; }
        set { (dlgScript as BaseDialogScript).Title.fontSize = value; }
    }

    public Vector2 TitleLabelPrintedSize
    {
        get { return (dlgScript as BaseDialogScript).Title.printedSize; }
    }

    public virtual UIWidget TitleLabel
    {
        get { return (dlgScript as BaseDialogScript).Title; }
    }

    public virtual int DialogPanelDepth
    {
        get { return dialogPanel.depth; }
    }

	/// <summary>
	/// Each button is parented to ButtonsTable with an identity local transform and given the
	/// table's layer. Buttons with CloseDialogOnClick also get the destroy delegate.
	/// </summary>
	public virtual void AddButtons(params DialogButton[] btns)
	{
		if (buttons != null)
		{
			btns.CopyTo(buttons, 0);
		}
		else
		{
			buttons = btns;
		}
		foreach (DialogButton btn in btns)
		{
			Transform t = btn.transform;
			t.parent = (dlgScript as BaseDialogScript).ButtonsTable.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;

			btn.gameObject.layer = (dlgScript as BaseDialogScript).ButtonsTable.gameObject.layer;

			if (btn.CloseDialogOnClick)
			{
				EventDelegate.Add(btn.Button.onClick, DestroyDelegate);
			}
		}
	}

    public virtual void CorrectButtonsPositions()
    {
        (dlgScript as BaseDialogScript).ButtonsTable.Reposition();
    }

    public virtual bool ButtonsEnable
    {
        get { return (dlgScript as BaseDialogScript).ButtonsTable.gameObject.activeSelf; }
        set { (dlgScript as BaseDialogScript).ButtonsTable.gameObject.SetActive(value); }
    }

    /// <summary>
    /// The panel and its LoadingCell are created only once and are reactivated on later calls. The
    /// depth is reset to 0 before computing the next free depth above ContentPanel for the panel's
    /// sorting order.
    /// </summary>
    public virtual void ShowContentPreloader()
    {
        if (contentPreloaderPanel == null)
        {
            contentPreloaderPanel = NGUITools.AddChild<UIPanel>(gameObject);

            contentPreloaderPanel.gameObject.AddChild<LoadingCell>(GlobalVars.LoadingCell);
        }
        else
        {
            contentPreloaderPanel.gameObject.SetActive(true);
        }

        contentPreloaderPanel.depth = 0;
        contentPreloaderPanel.depth = dlgScript.ContentPanel.gameObject.CalculateNextPanelDepth(contentPreloaderPanel.sortingOrder);
    }

    public virtual void HideContentPreloader()
    {
        if (contentPreloaderPanel != null)
        {
            contentPreloaderPanel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// simpleDestroy inverts the first GoBack argument. OnSetBackState runs as the completion
    /// callback.
    /// </summary>
    public override void DestroyDialogNow(bool simpleDestroy = false)
    {
        GameManager.Instance.GoBack(!simpleDestroy, Module, OnSetBackState);
    }

    /// <summary>
    /// Overrides the base Update with an empty body, so the base per-frame logic is not called.
    /// </summary>
    protected override void Update()
    {
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (OnDestroyDialog != null)
        {
            OnDestroyDialog();
        }
    }

    public override void DestroyDialog(GameObject go = null)
    {
        base.DestroyDialog(go);
    }

    /// <summary>
    /// Unmounts the module and only then raises DIALOG_CLOSED with this dialog as the argument.
    /// </summary>
    private void OnSetBackState(object data)
    {
        SelravexUIRoot.Instance.Unmount(Module);
        EventManager.Instance.callEvent(InGameEvent.DIALOG_CLOSED, this);
    }

    /// <summary>
    /// True when another fullscreen state is current or stacked, or when any other mounted
    /// BaseDialog has a fullscreen module and is neither closing nor a TutorialDialog.
    /// </summary>
    protected virtual bool ShowBackButton
    {
        get 
        {
            if ((!GameManager.Instance.IsCurrentState(Module) && GameManager.Instance.CurrentState.fullscreenDialog) || GameManager.Instance.IsFullscreenDialogInStack)
            {
                return true;
            }

            List<BaseDialog> baseDialogList = SelravexUIRoot.Instance.GetModulesComponent<BaseDialog>();
            foreach (BaseDialog dlg in baseDialogList)
            {
                if (dlg != this && !dlg.DestroyingInProgress && !(dlg is TutorialDialog) && (dlg.Module as Module11x11).fullscreenModule)
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Does nothing when CloseOnBack is false. It runs the first button with alias "cancel", else
    /// the first with alias "no", else closes through the close button, but only if that button is
    /// active.
    /// </summary>
    public virtual void GoBack()
    {
		if (!CloseOnBack)
		{
			return;
		}

        if (buttons != null)
        {
            foreach (DialogButton btn in buttons)
            {
                if (btn.Label.Alias == "cancel")
                {
                    EventDelegate.Execute(btn.Button.onClick);
                    return;
                }
            }

            foreach (DialogButton btn in buttons)
            {
                if (btn.Label.Alias == "no")
                {
                    EventDelegate.Execute(btn.Button.onClick);
                    return;
                }
            }
        }
        

        if ((dlgScript as BaseDialogScript).CloseBtn != null && (dlgScript as BaseDialogScript).CloseBtn.gameObject.activeSelf)
        {
            DestroyDialog();
        }
    }

    /// <summary>
    /// Walks the mounted dialogs from the second-to-last down to the first, so the last one is left
    /// alone. Example: with four dialogs, indices 2 and 1 close with simpleDestroy true and index 0
    /// with false.
    /// </summary>
    public virtual void DestroyOtherDialogs()
    {
        GameManager.Instance.ClearManualStates();
        GameManager.Instance.GoBack(false, Module);

        List<BaseDialog> dialogs = SelravexUIRoot.Instance.GetModulesComponent<BaseDialog>();

        for (int i = dialogs.Count - 2; i >= 0; i--)
        {
            if (dialogs[i].AutoDestroyAllowed)
            {
                dialogs[i].DestroyDialogNow(i > 0);
            }
        }
    }
}
