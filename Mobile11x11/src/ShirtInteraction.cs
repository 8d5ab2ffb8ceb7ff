/*
 * Turns touches on a player in the players grid into shirt placement on the field. A press stores
 * the touch when the shirt may be dragged. The drag then starts either after a 0.2 s hold, in
 * Update, or at once when the finger moves more sideways than vertically; mostly vertical movement
 * drops the touch. A double click puts the shirt straight into a zone instead, and both paths
 * refresh the grid cell.
 */
using UnityEngine;

using Library11x11;
using Mobile11x11;



public class ShirtInteraction : MonoBehaviour
{
    //PARAMS
   [System.NonSerialized]
    public PlayersGridCell Cell;
   
   [System.NonSerialized]
    public BuilderShirt Shirt;
   
   [System.NonSerialized]
    public FieldInScheme Field;
    
    private float _touchStartTime;
    private UICamera.MouseOrTouch _touch;
    
    private float DragDelay = 0.2f;

    //METHODS
    public void onDragOver()
    {
		if (!enabled) return;
		
        if (_touch != null)
        {
            Vector2 th = UICamera.currentTouch.totalDelta;
            
            if (Mathf.Abs(th.x) > Mathf.Abs(th.y))
            {
                DragShirt();
            }
            else
            {
                _touch = null;
            }
        }
    }
    
    public void onPress()
    {
		if (!enabled) return;

        if (Shirt.CanStartDrag())
        {
            _touch = UICamera.currentTouch;
            _touchStartTime = RealTime.time;
        }
    }
    
    public void onRelease()
    {
		if (!enabled) return;

        _touch = null;
    }

    public void onDoubleClick()
    {
		if (!enabled) return;
		
        // A shirt is placed only while the field holds fewer than ValidPlayersCount players.
        if (Shirt.CanStartDrag() && Field.CountPlayers < FieldInScheme.ValidPlayersCount)
        {
            // The zone for the player's Position is tried first and the zone for Combination
            // second. If neither is free, the full zones blink red and nothing is placed.
            FieldZone zone = Field.GetZone(Cell.Player.Position);
            FieldZone addZone = Field.GetZone(Cell.Player.Combination);
            if(!zone.IsFree)
            {
                if (addZone!=null)
                {
                    if (!addZone.IsFree)
                    {
                        zone.Highlight(FieldZone.HighlightType.BLINK_RED);
                        addZone.Highlight(FieldZone.HighlightType.BLINK_RED);
                        zone = null;
                    }
                    else
                    {
                        zone = addZone;
                    }
                }
                else
                {
                    zone.Highlight(FieldZone.HighlightType.BLINK_RED);
                    zone = null;
                }
            }
            
            if (zone != null)
            {
                Shirt.gameObject.SetActive(true);
                Shirt.transform.position = Cell.ShirtPosition;

                Shirt.CurrentField = zone;
                zone.AddShirtInteractive(Shirt);
                
                // In substitution mode, the field is also given the added shirt.
                if (Field.BuilderType == eGameState.E_TEAM_SUBSTITUTION)
                {
                    Field.AddToField(Shirt);
                }
                
                Cell.UpdateUI();
                Field.UpdateStatistic();
            }
        }
    }

    private void Update()
    {
		if (!enabled) return;
		
        if (_touch != null && (RealTime.time - _touchStartTime) > DragDelay)
        {
            DragShirt();
        }
    }

    private void DragShirt(){
		if (!enabled) return;	

        // Pointing the touch at the shirt makes further drag and release events go to the shirt
        // instead of this cell.
        _touch.dragged = Shirt.gameObject;
        _touch.pressed = Shirt.gameObject;
        _touch.current = Shirt.gameObject;

        Shirt.gameObject.SetActive(true);
        Shirt.transform.position = Cell.ShirtPosition;
        Shirt.StartDrag(_touch);
        
        // Clearing the touch stops Update from starting the drag a second time.
        _touch = null;

        Cell.UpdateUI();
    }
}
