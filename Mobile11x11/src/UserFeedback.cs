/*
 * Shows a rate-the-game dialog no more often than every seven days while Settings.GameRated is
 * false, then branches on the answer. "no" leads to an improvement prompt that can open an
 * external page, and "yes" leads to a five-star prompt that can open the store. Each dialog is a
 * TutorialStep with the same layout and character settings and is shown always on top. State lives
 * in the Settings singleton, in GameRated and LastFeedbackTime.
 */
using UnityEngine;

using Selravex.Utils;

public static class UserFeedback
{
	private static readonly int ShowMessageIntervalDays = 7;

	public static void ShowMessage()
	{
		// Показываем, если игру не оценили и с последнего показа прошло 7 дней.
		if (!Singleton<Settings>.Instance.GameRated)
		{
			//                               последнее время показа + 7 дней
			if (Singleton<Settings>.Instance.LastFeedbackTime.AddDays(ShowMessageIntervalDays) < GlobalTimer.Now)
			{
				// Если диалог уже показывался, больше его не показываем.
				if (Singleton<Settings>.Instance.LastFeedbackTime != GlobalTimer.UnixTimeStampToDateTime(0))
				{
					// On a repeat showing, GameRated is set before the dialog opens. With Settings
					// untouched elsewhere, this is the last time it appears. A fresh install at
					// the zero timestamp passes the seven-day check at once and gets its first
					// showing, then gets a second one seven or more days later.
					Singleton<Settings>.Instance.GameRated = true;
				}

				// Resetting the timestamp starts the next seven-day wait. The comparison is
				// strict, so exactly seven days later is still too early.
				Singleton<Settings>.Instance.LastFeedbackTime = GlobalTimer.Now;

				UIRoot11x11.MountingInProcess = false;
				TutorialStep feedbackDialog;
				
				feedbackDialog = new TutorialStep();
				feedbackDialog.ContentSuffix = "StepText";
				feedbackDialog.Alias = "feedback_win";
				feedbackDialog.MessagePos = new Vector3(412, 220);
				feedbackDialog.MessageFlipY = true;
				feedbackDialog.Type = eTutorStep.TEXT;
				feedbackDialog.TweenDelay = 0;
				feedbackDialog.ShowNext = false;
				feedbackDialog.GirlSuffix = "GirlFun1";
				feedbackDialog.GirlPos = new Vector3(-485, -139);
				feedbackDialog.GirlFlipX = true;

				feedbackDialog.Buttons = new ButtonInfo[]
				{ new ButtonInfo { Alias = "no", Type = ButtonType.DialogBlue, AdjustWidthToLabel = true, Callback = ShowImproveMessage },
				  new ButtonInfo { Alias = "yes", Type = ButtonType.DialogGreen, AdjustWidthToLabel = true, Callback = ShowFiveStarMessage }
				};
				feedbackDialog.CloseOnButtons = true;
				
				TutorialDialog messageDialog = TutorialDialog.Show(feedbackDialog);
				messageDialog.AlwaysOnTop = true;
				UIRoot11x11.MountingInProcess = false;
			}
		}
	}
	
	private static void ShowImproveMessage()
	{
		UIRoot11x11.MountingInProcess = false;
		TutorialStep feedbackDialog;
		feedbackDialog = new TutorialStep();
		feedbackDialog.ContentSuffix = "StepText";
		feedbackDialog.Alias = "feedback_improve_game";
		feedbackDialog.MessagePos = new Vector3(412, 220);
		feedbackDialog.MessageFlipY = true;
		feedbackDialog.Type = eTutorStep.TEXT;
		feedbackDialog.TweenDelay = 0;
		feedbackDialog.ShowNext = false;
		feedbackDialog.GirlSuffix = "GirlFun1";
		feedbackDialog.GirlPos = new Vector3(-485, -139);
		feedbackDialog.GirlFlipX = true;
		
		// "later" has no callback, so pressing it runs nothing from this class.
		feedbackDialog.Buttons = new ButtonInfo[]
		{ new ButtonInfo { Alias = "later", Type = ButtonType.DialogBlue, AdjustWidthToLabel = true }, 
		  new ButtonInfo { Alias = "write", Type = ButtonType.DialogGreen, AdjustWidthToLabel = true, Callback = GoToFacebook}
		};
		feedbackDialog.CloseOnButtons = true;
		
		TutorialDialog messageDialog = TutorialDialog.Show(feedbackDialog);
		messageDialog.AlwaysOnTop = true;
		UIRoot11x11.MountingInProcess = false;
	}
	
	private static void ShowFiveStarMessage()
	{
		UIRoot11x11.MountingInProcess = false;
		
		TutorialStep feedbackDialog;
		feedbackDialog = new TutorialStep();
		feedbackDialog.ContentSuffix = "StepText";
		feedbackDialog.Alias = "feedback_five_stars";
		feedbackDialog.MessagePos = new Vector3(412, 220);
		feedbackDialog.MessageFlipY = true;
		// Unlike the other two dialogs, this one uses the USER_FEEDBACK step type instead of TEXT.
		feedbackDialog.Type = eTutorStep.USER_FEEDBACK;
		feedbackDialog.TweenDelay = 0;
		feedbackDialog.ShowNext = false;
		feedbackDialog.GirlSuffix = "GirlFun1";
		feedbackDialog.GirlPos = new Vector3(-485, -139);
		feedbackDialog.GirlFlipX = true;
		
		feedbackDialog.Buttons = new ButtonInfo[]
		{ new ButtonInfo { Alias = "later", Type = ButtonType.DialogBlue, AdjustWidthToLabel = true }, 
		  new ButtonInfo { Alias = "rate", Type = ButtonType.DialogGreen, AdjustWidthToLabel = true, Callback = GoToStore}
		};
		feedbackDialog.CloseOnButtons = true;
		
		TutorialDialog messageDialog = TutorialDialog.Show(feedbackDialog);
		messageDialog.AlwaysOnTop = true;
		UIRoot11x11.MountingInProcess = false;
	}
	
	private static void GoToFacebook()
	{
		Application.OpenURL("https://www.facebook.com/examplegame/");
	}
	
	private static void GoToStore()
	{
		// GameRated is set before leaving for the store, so choosing "rate" stops ShowMessage from
		// offering the dialog again. The store page is chosen by this app's bundle identifier.
		Singleton<Settings>.Instance.GameRated = true;
		Application.OpenURL("market://details?id=" + Application.bundleIdentifier);
	}
}
