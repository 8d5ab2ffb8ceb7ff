/*
 * Holds the labels and fade tween of a construction info panel and drives its countdown: setting
 * TimeSeconds updates a formatted time label and a progress bar that Awake creates under the
 * container.
 */
using UnityEngine;
using Selravex;
using Selravex.UI;

public class ConstructionInfo : MonoBehaviour
{
	[SerializeField] private SelravexUILabel _buildingName;
	[SerializeField] private SelravexUILabel _buildingLevel;
	[SerializeField] private TweenAlpha _alphaTween;
    [SerializeField] private SelravexUILabel _timeLabel;
    [SerializeField] private GameObject _timeBarContainer;
    private ProgressBar _timeBar;
    
    public SelravexUILabel BuildingName
    {
    	get { return _buildingName; }
    }
    
    public SelravexUILabel BuildingLevel
    {
    	get { return _buildingLevel; }
    }
    
    public TweenAlpha AlphaTween
    {
    	get { return _alphaTween; }
    }
    
    public ProgressBar TimeBar
    {
        get { return _timeBar; }
    }
    
    void Awake()
    {
        _timeBar = SelravexUtils.AddChild<ProgressBar>(_timeBarContainer, GlobalVars.ConstructionProgressBarPath);
        // Moves the created bar left and down by half its width and height.
        _timeBar.cachedTransform.localPosition = new Vector3(-_timeBar.Width / 2, -_timeBar.Height / 2);
        _timeBar.SmoothUpdate = true;
    }
    
    public float TimeSeconds
    {
        set
        {
            // The label gets whole seconds, e.g. 90.7 shows as 90, while the bar receives the
            // unrounded value.
            Utils.FormatTime((int)value, _timeLabel, "time", true, null, false, 2);
            _timeBar.CurrentValue = value;
        }
    }
}
