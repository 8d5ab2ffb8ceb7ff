/*
 * Configures a building action button for one BuildingButtonType. The Type setter picks a sprite,
 * icon offset, label alias and sometimes a tutorial tag or a not-available alias, then refreshes
 * the label shadow. Two position tweens are chained into a show sequence and its reverse, and the
 * collider is enabled only when the show sequence finishes. ButtonEnabled toggles the press-scale
 * feedback and grays both icons.
 */
using UnityEngine;
using Selravex.UI;

public class BuildingButton : MonoBehaviour
{
    /// <summary>
    /// Label texts of at most this many characters count as short and get the larger shadow offset
    /// in SetLabelEffect.
    /// </summary>
    private const int BIG_LABEL_MAX_LENGTH = 7;
    
    public SelravexUISprite Icon;
    public SelravexUISprite IconCommon;
    public SelravexUILabel IconLabel;    
    public SelravexUILabel Label;
    public UIButtonScale ScaleScript;
    public TweenPosition FirstTween;
    public TweenPosition SecondTween;
    public TweenAlpha AlphaTween;

    /// <summary>
    /// Only the CreateGuild, Transfer and MasterClass cases assign this; other types keep whatever
    /// value it already held.
    /// </summary>
    public string NotAvailableAlias;
	
    private BuildingButtonType _type;	

    public BuildingButtonType Type
	{
		get
		{
			return _type;
		}
		
		set
		{
			_type = value;
                        
            // Most cases fill one of the two icon sprites, Icon or IconCommon, and deactivate the
            // other's object; cases that skip the tag or NotAvailableAlias leave the earlier
            // values in place.
            switch (_type)
			{
			    case BuildingButtonType.Build:
				IconCommon.spriteName = "build_icon";
                IconCommon.transform.localPosition = new Vector3(0, 18);
                Label.Alias = "build";
                IconCommon.MakePixelPerfect();
                gameObject.tag = "TutorialBuild";
				Icon.gameObject.SetActive(false);
			    
				break;
			    
			    case BuildingButtonType.Upgrade:
				Icon.spriteName = "upgrade_icon";
                Icon.transform.localPosition = new Vector3(0, 27);
                Label.Alias = "upgrade";
                Icon.MakePixelPerfect();
                gameObject.tag = "TutorialBuild";
                IconCommon.gameObject.SetActive(false);
                
				break;

            case BuildingButtonType.CreateGuild:
                Icon.spriteName = "create_guild_icon";
                Icon.transform.localPosition = new Vector3(0, 27);
                Label.Alias = "create";
                Icon.MakePixelPerfect();
                IconCommon.gameObject.SetActive(false);
                NotAvailableAlias = "create_guild_not_available";

                break;

            case BuildingButtonType.AdminGuild:
                IconCommon.spriteName = "admin_guild_icon";
                IconCommon.transform.localPosition = new Vector3(0, 27);
                Label.Alias = "admin";
                IconCommon.MakePixelPerfect();
                Icon.gameObject.SetActive(false);

                break;

            case BuildingButtonType.JoinTheGuild:
                IconCommon.spriteName = "admin_guild_icon";
                IconCommon.transform.localPosition = new Vector3(0, 27);
                Label.Alias = "join_the_guild";
                IconCommon.MakePixelPerfect();
                Icon.gameObject.SetActive(false);

                break;

            case BuildingButtonType.MyGuild:
                IconCommon.spriteName = "admin_guild_icon";
                IconCommon.transform.localPosition = new Vector3(0, 27);
                Label.Alias = "alliance_profile";
                IconCommon.MakePixelPerfect();
                Icon.gameObject.SetActive(false);

                break;
            
            case BuildingButtonType.Transfer:
                Icon.spriteName = "transfer_icon";
                Icon.transform.localPosition = new Vector3(10, 22);
                Label.Alias = "transfer";
                Icon.MakePixelPerfect();
                gameObject.tag = "TutorialTransfer";
                IconCommon.gameObject.SetActive(false);
			    NotAvailableAlias = "transfer_not_available";

				break;
			    
			    // Shows a price label instead of any icon: both icon objects are hidden and the
			    // label is made taller.
			    case BuildingButtonType.FinishNow:
				IconLabel.Alias = "bottom_menu_price";
				IconLabel.transform.localPosition = new Vector3(-6f,32f);
            	IconLabel.gameObject.SetActive(true);                                
				Label.Alias = "finish_now";
				Label.height = 84;
				gameObject.tag = "TutorialConstructBoost";
				Icon.gameObject.SetActive(false);
				IconCommon.gameObject.SetActive(false);				
				break;
				
			    case BuildingButtonType.Kit:
                IconCommon.spriteName = "kit_icon";
                IconCommon.transform.localPosition = new Vector3(0, 33);
                Label.Alias = "kit";
                IconCommon.MakePixelPerfect();
			    Icon.gameObject.SetActive(false);
				
				break;
			    
			    case BuildingButtonType.Tactics:
				Icon.spriteName = "tactics_icon";
                Icon.transform.localPosition = new Vector3(0, 27);
                Label.Alias = "tactics";
                Icon.MakePixelPerfect();
                IconCommon.gameObject.SetActive(false);
                
				break;
			    
			    // The collect cases set an explicit sprite size instead of calling
			    // MakePixelPerfect.
			    case BuildingButtonType.CollectMoney:
                IconCommon.spriteName = "money_icon_big";
			    IconCommon.width = 144;
			    IconCommon.height = 124;
                IconCommon.transform.localPosition = new Vector3(0, 30);
                Label.Alias = "collect";
			    Icon.gameObject.SetActive(false);
			    
				break;

                    case BuildingButtonType.CollectExp:
                IconCommon.spriteName = "xp_icon_big";
                IconCommon.width = 138;
                IconCommon.height = 132;
                IconCommon.transform.localPosition = new Vector3(0, 40);
                Label.Alias = "collect";				
				Icon.gameObject.SetActive(false);				
				break;

                     case BuildingButtonType.CollectUnionPoint:
                IconCommon.spriteName = "union_points";
                IconCommon.width = 138;
                IconCommon.height = 132;
                IconCommon.transform.localPosition = new Vector3(0, 40);
                Label.Alias = "collect";				
				Icon.gameObject.SetActive(false);				
				break;
			    
			    case BuildingButtonType.Specialists:
				Icon.spriteName = "specialists";
                Icon.transform.localPosition = new Vector3(0, 27);
                Label.Alias = "specialists";
                Icon.MakePixelPerfect();
			    gameObject.tag = "TutorialSpecialists";
			    IconCommon.gameObject.SetActive(false);
			    
				break;
			    
			    case BuildingButtonType.MasterClass:
				Icon.spriteName = "masterclass_icon";
                Icon.transform.localPosition = new Vector3(0, 27);
				Label.Alias = "master_class";
				Icon.MakePixelPerfect();
				IconCommon.gameObject.SetActive(false);
				NotAvailableAlias = "master_class_not_available";
			    
				break;
			    
			    case BuildingButtonType.HallOfFame:
				Icon.spriteName = "hall_of_fame_icon";
                Icon.transform.localPosition = new Vector3(0, 27);
				Label.Alias = "hall_of_fame";
				Icon.MakePixelPerfect();
				IconCommon.gameObject.SetActive(false);
			    
				break;
			}
			
			// Runs after the alias change so the shadow offset follows the new label text length.
			SetLabelEffect();
		}
	}
	
	/// <summary>
	/// Chains the show sequence: once FirstTween has played forward, SecondTween starts forward; a
	/// reverse run of FirstTween triggers nothing further.
	/// </summary>
	public void OnFirstTweenEnd()
	{		
		if (FirstTween.direction == AnimationOrTween.Direction.Forward)
		{
			SecondTween.PlayForward();
		}
	}
	
	/// <summary>
	/// A forward finish ends the show sequence and enables clicks through the collider; a reverse
	/// finish continues hiding by reversing FirstTween, mirroring OnFirstTweenEnd.
	/// </summary>
	public void OnSecondTweenEnd()
	{
		if (SecondTween.direction == AnimationOrTween.Direction.Forward)
		{
			GetComponent<Collider>().enabled = true;
		}
		else
		{
			FirstTween.PlayReverse();
		}
	}
	
	public void SetLabelEffect()
    {
        // Example: a 7-character text gets the offset (2,3), an 8-character text the thinner
        // (1,2).
        bool useSmallLabel = Label.text.Length <= BIG_LABEL_MAX_LENGTH;
        Label.effectDistance = useSmallLabel ? new Vector2(2f, 3f) : new Vector2(1.0f, 2.0f);
    }

    /// <summary>
    /// The getter reports only the scale script's state; the setter also grays both icons when
    /// false and restores them when true, but leaves the collider alone.
    /// </summary>
    public bool ButtonEnabled
    {
        get
        {
            return ScaleScript.enabled;
        }
        set
        {
            ScaleScript.enabled = value;
            Icon.SetGrayscale(!value);
            IconCommon.SetGrayscale(!value);
        }
    }
}
