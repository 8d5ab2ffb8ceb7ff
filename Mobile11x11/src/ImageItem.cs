/*
 * Shows one match-type entry as a picture with a title and a lock caption. Setting MatchType loads
 * the picture and texts for that type and resizes the item. ItemEnabled dims a disabled item,
 * turns off its collider and shows the lock caption instead.
 */
using UnityEngine;
using Selravex.UI;
using Mobile11x11;

public class ImageItem : MonoBehaviour
{
  [SerializeField] private UIWidget _container;
  [SerializeField] private UIPanel _imagePanel;
  [SerializeField] private UITexture _image;
  [SerializeField] private SelravexUILabel _label;
  [SerializeField] private SelravexUILabel _blockLabel;
  [SerializeField] private SelravexUISprite _clock;
  public UIWidget NotificationContainer;
  
  eMatchType _matchType;
  bool _enabled = true;
  
  public eMatchType MatchType
  {
    get { return _matchType;}
    set
    {
      _matchType = value;
      // Each case builds the texture path from GlobalVars.MatchTypeTexturesPath, a fixed base name
      // and ".png". For example, WORLD_TOUR gives the prefix followed by "world_tour.png". It also
      // sets the title alias and, in most cases, the lock caption alias and the GameObject tag. A
      // value not listed here leaves the texture, labels and tag as they were, but the sizing
      // below still runs.
      switch (_matchType)
      {
        case eMatchType.WORLD_TOUR:
          _image.mainTexture = GlobalLoad.Get<Texture>(string.Format("{0}{1}.png", GlobalVars.MatchTypeTexturesPath, "world_tour"), string.Empty);
          _label.Alias = "wt_title";
          tag = "TutorialWT";
          break;
        
        case eMatchType.CHAMPIONSHIP:
          _image.mainTexture = GlobalLoad.Get<Texture>(string.Format("{0}{1}.png", GlobalVars.MatchTypeTexturesPath, "championship"), string.Empty);
          _label.Alias = "championship_title";
          _blockLabel.Alias = "manager_lock_text";
          tag = "TutorialChampionship";
          break;
        
        case eMatchType.PVP_LEAGUE:
          _image.mainTexture = GlobalLoad.Get<Texture>(string.Format("{0}{1}.png", GlobalVars.MatchTypeTexturesPath, "pvp_league"), string.Empty);
          _label.Alias = "pvp_title";
          _blockLabel.Alias = "manager_lock_text";
          tag = "TutorialPVP";
          break;
        
        case eMatchType.PVP_TOURNAMENT:
          _image.mainTexture = GlobalLoad.Get<Texture>(string.Format("{0}{1}.png", GlobalVars.MatchTypeTexturesPath, "pvp_tournament"), string.Empty);
          _label.Alias = "pvp_tournament_title";
          _blockLabel.Alias = "manager_lock_text";
          break;
      }
      // The size is the same for every type. The container takes the image height so that anchors
      // computed against it match. UpdateAnchors then re-runs anchoring on the new sizes.
      _image.width = 1314;
      _image.height = 558;
      _container.height = 558;
      
      Utils.UpdateAnchors(gameObject);
    }
  }


  public SelravexUISprite Clock { get { return _clock; } }
  
  public SelravexUILabel BlockLabel { get { return _blockLabel; } }

  public bool ItemEnabled
  {
    get { return _enabled;}
    set
    {
      _enabled = value;
      // A disabled item keeps its picture at alpha 0.32 and its title at 0.59. Turning off the
      // collider stops the item from receiving touches, and the lock caption appears only in this
      // state.
      _image.alpha = value ? 1f : 0.32f;
      _label.alpha = value ? 1f : 0.59f;
      GetComponent<Collider>().enabled = value;
      _blockLabel.gameObject.SetActive(!value);
   }
  }

  public int Width
  {
    get { return _container.width; }
    set
    {
      // Only the container is resized. Refreshing the anchors lets anchored children follow the
      // new width.
      _container.width = value;
      Utils.UpdateAnchors(gameObject);
    }
  }
}
