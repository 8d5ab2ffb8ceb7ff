// The maker's shared names: object tags and broadcast message names.
namespace Selravex.Extentions
{
    public static class Constants
    {
        public const string UNTEGGED_TAG = "Untagged";
        public const string TUTORIAL_GAME_OBJECT_TRAIN_TAG = "TutorialTrain";
        public const string TUTORIAL_GAME_OBJECT_TALENT_TAG = "TutorialTalent";
        public const string RESET_AND_UPDATE_ANCHORS = "ResetAndUpdateAnchors";
    }
}
