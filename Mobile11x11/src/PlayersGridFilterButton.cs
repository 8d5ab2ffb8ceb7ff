/*
 * Represents one filter tab. Setting Type picks the label alias for that filter, setting Select
 * switches between the highlighted and dimmed looks, and setting Width resizes the back and
 * reflows the label. PlayersGridFilter creates these buttons, sets Type and Select on each one and
 * sets Width from its UpdateSize.
 */
using UnityEngine;
using Selravex.UI;

public class PlayersGridFilterButton : MonoBehaviour{

    public SelravexUISprite Back;
    public SelravexUISprite SecondBack;
    public SelravexUISprite Tip;
    public SelravexUILabel Label;
    public UIEventListener EventListener;

    private FilterType _type;
    public FilterType Type
    {
        get { return _type; }
        set
        {
            _type = value;

            // A type without a case keeps whatever alias was set earlier.
            switch (_type)
            {
                case FilterType.eAll:
                    Label.Alias = "players_all";
                    break;

                case FilterType.eGk:
                    Label.Alias = "players_gk";
                    break;

                case FilterType.eDefence:
                    Label.Alias = "players_def";
                    break;

                case FilterType.eMidfield:
                    Label.Alias = "players_mid";
                    break;

                case FilterType.eAttack:
                    Label.Alias = "players_atck";
                    break;

                case FilterType.eAllQuests:
                    Label.Alias = "all";
                    break;

                case FilterType.eDailyQuests:
                    Label.Alias = "daily_quests_title";
                    break;

                case FilterType.eAchievements:
                    Label.Alias = "achievements_title";
                    break;

                case FilterType.eTable:
                    Label.Alias = "championship_table";
                    break;

                case FilterType.eResults:
                    Label.Alias = "championship_results";
                    break;

                case FilterType.eFixtures:
                    Label.Alias = "championship_fixtures";
                    break;

                default:
                    break;
            }
        }
    }

    public bool Select 
    {
        set
        {
            // The selected button's collider is turned off so it cannot be clicked again, while
            // unselected buttons stay clickable.
            if (value)
            {
                Back.color = Color.white;
                Label.color = Color.black;
                Tip.gameObject.SetActive(true);
                _collider.enabled = false;
            }
            else
            {
                Back.color = new Color32(96, 96, 96, 255);
                Label.color = Color.white;
                Tip.gameObject.SetActive(false);
                _collider.enabled = true;
            }
        
            // SecondBack copies Back's color after either branch, so both sprites always share the
            // selected or dimmed tint.
            SecondBack.color = Back.color;
        }
    }

    public int Width
    {
        set
        {
            Back.width = value;
            // Anchors update after the back width changes, so anchored children follow the new
            // width before the label reprocesses its text.
            Utils.UpdateAnchors(gameObject);
            Label.ProcessText();
        }
    }

    private Collider _collider;

    void Awake() {

        // Cached here because Select toggles it, which means Select needs Awake to have run first.
        _collider = GetComponent<Collider>();
    }

   
}
