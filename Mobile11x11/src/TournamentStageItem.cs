/*
 * Builds one row of a tournament bracket: a stage name, a prize or a status icon, and a background
 * whose width can be changed later. Two SetData overloads fill the row, one for world-tour data
 * and one for PvP data; each picks between a lost mark, a completed look and an upcoming-prize
 * look. Both record whether the stage is completed, and the Width setter later reads that to keep
 * room for the icon. Awake must run before Width is changed, so StartWidth holds the width from
 * the layout.
 */
using System;
using UnityEngine;
using Selravex.UI;
using Mobile11x11;


public class TournamentStageItem : MonoBehaviour
{
	[SerializeField] private SelravexUISprite bg;
	[SerializeField] private SelravexUILabel stageName;
	[SerializeField] private SelravexUISprite completedIcon;
	[SerializeField] private SelravexUILabel stagePrize;

	private bool _stageCompleted;
	private int _startWidth;
	private const int stageNamePad = 40;

	void Awake()
	{
		// Captured before any Width assignment, so StartWidth keeps the width from the layout.
		_startWidth = bg.width;
	}
	
	public void SetData(WTTournamentData tour, eTourStage stage)
	{
		stageName.Alias = stage.ToString();
		
		// Compares positions in the country's stage list: with stages [A, B, C] and LastPlayerWon
		// = B (index 1), stage A (index 0) counts as completed and C does not.
		_stageCompleted = (tour.Country.Stages.IndexOf(tour.LastPlayerWon) >= tour.Country.Stages.IndexOf(stage))? true : false;
		// A stage the player never reached in a finished tournament gets the red cross. The three
		// anchor values make it a 66 by 66 square, and the name moves left by half the icon's
		// right edge.
		if(!_stageCompleted && tour.IsFinished) {
			stagePrize.gameObject.SetActive(false);
			completedIcon.spriteName = "red_cross";
			completedIcon.topAnchor.absolute = 33;
			completedIcon.bottomAnchor.absolute = -33;
			completedIcon.rightAnchor.absolute = completedIcon.leftAnchor.absolute + 66;
			stageName.transform.localPosition = new Vector3(-completedIcon.rightAnchor.absolute / 2f, -bg.height / 2f);
		}
		else if(tour.Country.Stages.IndexOf(tour.PreviousCompletedStage) >= tour.Country.Stages.IndexOf(stage)) {
			stageName.transform.localPosition = new Vector3(0f, -bg.height / 2f);
			stagePrize.gameObject.SetActive(false);
			completedIcon.gameObject.SetActive(false);
		}
		else {
			// Any other stage shows its prize. The final takes the country's FinalPrize, and every
			// earlier stage asks the tournament for its prize.
			stageName.transform.localPosition = new Vector3(0f, stageName.transform.localPosition.y);
			completedIcon.gameObject.SetActive(false);
			stagePrize.Alias = "image_value47";
			int money;
			switch(stage) {
			case eTourStage.E_FINAL:
				money = tour.Country.FinalPrize;
				break;
			default:
				tour.GetStagePrize(stage, out money);
				break;
			}
			stagePrize.Format(new object[]{"money_icon_big", money});
		}
	}
	
	/// <summary>
	/// Resets the prize, name position and icon first, so a row that is filled again loses the
	/// previous layout.
	/// </summary>
	public void SetData(PVPTournamentData tour, eTourStage stage) {
		
		stageName.Alias = stage.ToString();
		
		_stageCompleted = tour.IsStageComplete(stage);
		
		stagePrize.gameObject.SetActive(true);
		stageName.transform.localPosition = new Vector3(0f, stageName.transform.localPosition.y);
		// The completion tick needs a finished-state record as well as a completed stage.
		completedIcon.gameObject.SetActive(_stageCompleted && tour.UserFinishedState != null);
		stagePrize.Alias = "image_value17";
		int money = tour.Parm.GetRewardByStage(stage);
		stagePrize.Format(new object[]{"Cup", money});
		
		// Compares enum order: once the user has lost, the stage where they lost and every later
		// stage get the 66 px red cross in place of the cup reward.
		if(tour.UserFinishedState != null && stage >= tour.UserFinishedState.userStage && tour.UserFinishedState.isUserLose) {
			stagePrize.gameObject.SetActive(false);
			completedIcon.gameObject.SetActive(false);
			completedIcon.spriteName = "red_cross";
			completedIcon.SetDimensions(66, 66);
			completedIcon.topAnchor.absolute = 33;
			completedIcon.bottomAnchor.absolute = -33;
			completedIcon.rightAnchor.absolute = completedIcon.leftAnchor.absolute + 66;
			completedIcon.gameObject.SetActive(true);
			stageName.transform.localPosition = new Vector3(-completedIcon.rightAnchor.absolute / 2f, -bg.height / 2f);
		}
	}
	
	public int Width
	{
		get { return bg.width; }
		// Lets the label grow to its natural width and measures it. If less than stageNamePad (40)
		// is left, after reserving the icon width plus its left offset for completed stages, the
		// label is switched to shrink into the remaining width. Example: background 300, name 280,
		// not completed leaves 20 < 40, so the name width becomes 260.
		set {
			bg.width = value;
			stageName.overflowMethod = UILabel.Overflow.ResizeFreely;
			stageName.ProcessText();
			if(bg.width - stageName.width - (_stageCompleted? completedIcon.width + (int)completedIcon.leftAnchor.absolute : 0) < stageNamePad) {
				stageName.overflowMethod = UILabel.Overflow.ShrinkContent;
				stageName.width = bg.width - stageNamePad - (_stageCompleted? completedIcon.width + (int)completedIcon.leftAnchor.absolute : 0);
			}
		}
	}
	
	public int Height
	{
		get { return bg.height; }
		set { bg.height = value; }
	}
	
	public int StartWidth
	{
		get { return _startWidth; }
	}
}
