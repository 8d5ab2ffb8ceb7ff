/*
 * Pairs a match event with its global frame index across all periods.
 */
namespace Viewer
{
    using Library11x11;
    using UnityEngine;
    
    public class GameEventAtFrame
    {
        public GameEvent gEvent;
        public float frame;
        
        public GameEventAtFrame(GameEvent _event, float _frame)
        {
            this.gEvent = _event;
            this.frame = _frame;
        }
    }
}
