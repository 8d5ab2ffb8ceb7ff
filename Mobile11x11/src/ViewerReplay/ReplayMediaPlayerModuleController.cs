/*
 * Adapts the shared media-player controls to the replay: pause state and the end-of-time event
 * come from ReplayTimeController, and screen clicks and mouse moves feed the base class's hide
 * handlers.
 */
using Viewer.UI;

namespace ViewerReplay
{
    public class ReplayMediaPlayerModuleController : MediaPlayerModuleController
    {
        /// <summary>
        /// Shares the base class singleton slot, which Awake overwrites with the scene instance.
        /// </summary>
        public new static MediaPlayerModuleController Instance
        {
            get
            {
                if (MonoBehaviourSingleton<MediaPlayerModuleController>._instance == null)
                    MonoBehaviourSingleton<MediaPlayerModuleController>._instance = new ReplayMediaPlayerModuleController();

                return MonoBehaviourSingleton<MediaPlayerModuleController>._instance;
            }
        }

        protected override bool Pause
        {
            get
            {
                return ReplayTimeController.Instance.Pause;
            }
        }

        private void Awake()
        {
            MonoBehaviourSingleton<MediaPlayerModuleController>._instance = this;
        }

        /// <summary>
        /// Subscribes the inherited OnScreenClick and OnMouseMove handlers to UICamera input.
        /// </summary>
        protected override void CheckHidePlayer()
        {
            UICamera.onClick += OnScreenClick;
            UICamera.onMouseMove += OnMouseMove;
        }

        protected override void AddTimeEndEvent()
        {
            ReplayTimeController.Instance.OnTimeEnd += OnTimeEnd;
        }
    }
}
