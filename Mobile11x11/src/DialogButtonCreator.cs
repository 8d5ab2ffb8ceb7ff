/*
 * Builds a DialogButton at runtime from the values set on a placeholder widget, then removes the
 * placeholder. Start calls CreateButton in play mode when ExecuteOnStart is set; in edit mode the
 * context menu entry runs it instead. CreateButton copies the placeholder's sprite settings,
 * transform, size, depth, anchors, name, tag, click handlers and sound flag onto a new button. It
 * then either adopts a prebuilt Label or configures the button's own label from the Label* fields.
 */
using System.Collections.Generic;
using Selravex.UI;
using UnityEngine;

public class DialogButtonCreator : UIWidget
{
    public string Name = "DialogButton";
    
    public bool ExecuteOnStart = true;
    
    //Button
    
    public List<EventDelegate> OnClick = new List<EventDelegate>();
    
    //SelravexUIlabel
        
    public SelravexUILabel Label;
    public ButtonType Type;
    public SelravexUILabel.Types LabelType;
    public string LabelAlias;
    public string LabelText = string.Empty;
    public Vector2 LabelMargin = Vector2.zero;
    public UIAtlas ImagesAtlas;
    public int DefaultImageOffsetY;
    public int LabelFontSize;
    public Color LabelColor = Color.white;
    
    [System.NonSerialized]
    public Localization.LocalizedString LocaleString;
    public string[] LastReplacement;
    public List<SelravexUILabel.ImageData> ImagesInfo;
    [SerializeField] protected UIAtlas Low;
    [SerializeField] protected UIAtlas High;
    
    [SerializeField] 
    public UILabel.Effect EffectStyle = UILabel.Effect.Shadow;
    [SerializeField] 
    public Vector2 EffectDistance = new Vector2(3, 4);
    
    [SerializeField]
	public bool playSound = true;
    
    public void Start()
    {
        base.Start();
        // The button is built automatically only in play mode; in the editor the placeholder is
        // left untouched.
        if (Application.isPlaying)
        {
            if (ExecuteOnStart)
                CreateButton();
        }
        else
        {
            Debug.Log("Button not created in Edit mode, use context menu entry instead");
        }
    }
    
    [ContextMenu("Create button")]
    public DialogButton CreateButton()
    {
        DialogButton button = Utils.CreateDialogButton();
        // The button is parented beside the placeholder, so it takes the placeholder's place in
        // the hierarchy before the placeholder is destroyed.
        button.transform.parent = gameObject.transform.parent;
        
        NGUITools.MarkParentAsChanged(button.gameObject);
        
        SelravexUISprite sprite = button.GetComponent<SelravexUISprite>();
        
        sprite.alpha = alpha;
        sprite.pivot = pivot;
        sprite.aspectRatio = aspectRatio;
        sprite.keepAspectRatio = keepAspectRatio;
        
        //Label
        if (Label != null)
        {
            // An assigned Label replaces the label that comes with the new button, so the default
            // one is destroyed to avoid having two labels.
            if (button.Label != null)
                Destroy(button.Label.gameObject);
            
            // Local values are saved before reparenting and restored afterwards, so the label
            // keeps the same offset, rotation and scale relative to its new parent that it had
            // under the old one.
            var buttonLocalPosition = Label.transform.localPosition;
            var buttonLocalRotation = Label.transform.localRotation;
            var buttonLocalScale = Label.transform.localScale;
            Label.transform.parent = button.transform;
            Label.transform.localPosition = buttonLocalPosition;
            Label.transform.localRotation = buttonLocalRotation;
            Label.transform.localScale = buttonLocalScale;
            
            NGUITools.MarkParentAsChanged(Label.gameObject);
            
            button.Label = Label;
        }
       
        button.Height = height;
        button.Width = width;

        button.Type = Type;
        button.AdjustDepth(depth);
        
        // Position and rotation are copied in world space but scale is copied as local, which
        // matches only because the button shares the placeholder's parent.
        button.transform.position = gameObject.transform.position;
        button.transform.rotation = gameObject.transform.rotation;
        button.transform.localScale = gameObject.transform.localScale;
        
        sprite.updateAnchors = updateAnchors;
        sprite.leftAnchor.Set(leftAnchor.target, leftAnchor.relative, leftAnchor.absolute);
        sprite.rightAnchor.Set(rightAnchor.target, rightAnchor.relative, rightAnchor.absolute);
        sprite.topAnchor.Set(topAnchor.target, topAnchor.relative, topAnchor.absolute);
        sprite.bottomAnchor.Set(bottomAnchor.target, bottomAnchor.relative, bottomAnchor.absolute);
        // Each anchor is copied as its target plus relative and absolute offsets, then all are
        // re-evaluated at once so the sprite snaps to them.
        sprite.ResetAndUpdateAnchors();
        
        button.name = Name;
        button.tag = tag;
        
        button.Button.onClick.AddRange(OnClick);
        
        button.PlaySoundOnClick = playSound;
                
        // The label fields below apply only to the button's own label; an adopted Label keeps its
        // own settings.
        if (Label == null)
        {
            button.Label.ResetAndUpdateAnchors();
            
            button.Label.Type = LabelType;
            
            if (LabelType == SelravexUILabel.Types.Localized)
            {
                button.Label.Alias = LabelAlias;
                if(ImagesAtlas != null)
                {
                    button.Label.Images = ImagesAtlas;
                    button.Label.SetImagesAtlas(High, Low);
                }

                button.Label.Margin = LabelMargin;
                button.Label.DefaultImageOffsetY = DefaultImageOffsetY;

                button.Label.ImagesInfo = ImagesInfo;
                // Format runs after the alias, atlas, margin and image info are set, so the text
                // is built with all of them; LastReplacement supplies the values.
                button.Label.Format(LastReplacement);

                button.Label.effectStyle = EffectStyle;
                button.Label.effectDistance = EffectDistance;
                if (!playSound) button.Sound = null;
            }
            else
                button.Label.text = LabelText;
            // A font size of 0 keeps the label's existing size.
            if (LabelFontSize != 0) button.Label.fontSize = LabelFontSize;
            button.Label.color = LabelColor;
        }
        
        // When CreateButton runs from the editor context menu, the placeholder survives and must
        // be removed by hand.
        if (Application.isPlaying)
            Destroy(gameObject);
        
        return button;
    }
}
