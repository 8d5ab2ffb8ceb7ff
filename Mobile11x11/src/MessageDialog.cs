/*
 * Builds a message dialog whose content is a single label prefab, and keeps the dialog from
 * growing past MaxHeight by shrinking that label.
 */
using UnityEngine;

public class MessageContent : MonoBehaviour
{
	public Selravex.UI.SelravexUILabel Label;
  public UIAtlas commonAtlas;
}


public class MessageDialog : MainDialog
{
  private MessageContent messageContent;

  public MessageDialog()
  {}
  
  protected override void Awake()
  {
    base.Awake();

    CreateDialog();
    MinHeight = 600;
    MaxHeight = 1400;
    messageContent = AddContent<MessageContent>(GlobalVars.MessageContentPath);
    SetContentPad(102, 102, 63, 63);
  }

  protected override void OnRefresh()
  {
    base.OnRefresh();
    // When the background grows past MaxHeight, the label loses the excess height and switches to
    // ShrinkContent so its text is scaled down to fit. For example, a background of 1600 with a
    // MaxHeight of 1400 takes 200 off the label before UpdateSize recomputes the dialog.
    if (dlgScript.Bg.height > MaxHeight)
    {
      messageContent.Label.overflowMethod = UILabel.Overflow.ShrinkContent;
      messageContent.Label.height += MaxHeight - dlgScript.Bg.height;
      
      UpdateSize();
    }
  }

  public Selravex.UI.SelravexUILabel Label { get { return messageContent.Label; } }
  public UIAtlas CommonAtlas { get { return messageContent.commonAtlas; } }
}
