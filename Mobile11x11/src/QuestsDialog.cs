/*
 * Hosts QuestsContent in a main dialog: Show brings an existing instance to the front, rebuilding
 * its quests, or mounts a new one, and Awake creates and initialises the content.
 */
using UnityEngine;

public class QuestsDialog : MainDialog
{
	private QuestsContent _questsContent;
	
	//==================================
	public static void Show()
	{
		var dialog = SelravexUIRoot.Instance.GetComponentInChildren<QuestsDialog>();
		if (dialog != null)
		{
			dialog.ShowOnTop();
		}
		else
		{
			SelravexUIRoot.Instance.Mount<QuestsDialog>("quests_dialog");
		}
	}

	//==================================
	public override void ShowOnTop()
	{
		// Rebuilds the rows each time an existing dialog is brought back to the front.
		_questsContent.UpdateAllQuest();

		base.ShowOnTop();
	}

	//==================================
	protected override void Awake()
	{
		base.Awake();
		
		CreateDialog();
		
		Title = "quests_title";
		
		infoMenuAlias.Add("menu_quests");
		
		_questsContent = this.AddContent<QuestsContent>(GlobalVars.QuestsContentPath);
		
		_questsContent.Init(this);
		
		SetContentPad(30, 30, 12, 20);
		
		AutoDestroyAllowed = false;
		dialogScript.InfoBtn.gameObject.SetActive(true);
	}

	//==================================
	protected override void ShowDialogAnimation()
	{
		base.ShowDialogAnimation();
		
		// Places the buy panel without a tween as the dialog opens.
		_questsContent.UpdateBuyQuestPanel(true);
	}
}
