using UnityEngine;
using Selravex.UI;

// Player cell container in the confrontation table
// Displays a shirt of the player and a table player stamina cell 
[System.Serializable]
public class BuilderTableRow : PlayerRow
{
    [System.NonSerialized]
    public ShirtStaminaCell ShirtStaminaCell;
	[System.NonSerialized]
	public BuilderShirt Shirt;
	[System.NonSerialized]
	public FieldInScheme Field;

    public Vector3 ShirtPosition
    {
        get { return ShirtStaminaCell.ShirtPos.transform.position; }
    }

    private float _touchStartTime = 0.0f;
    private UICamera.MouseOrTouch _touch;
    private float DragDelay = 0.2f;

    public void onDragOver()
    {
        // _touch is set only by onPress when a drag could start; it is dropped once the finger
        // leaves the shirt cell.
        if (_touch != null)
		{
			// User started dragging over this row
            Vector3 touchPos = UICamera.currentCamera.ScreenToWorldPoint(_touch.pos);
            // The drag starts only while the touch is still over this row's shirt cell, so a swipe
            // across the table scrolls instead of picking up a shirt.
            Bounds bounds = NGUIMath.CalculateAbsoluteWidgetBounds(ShirtStaminaCell.transform);
            if (bounds.Contains(touchPos))
            {
                DragShirt();
            }
            else
            {
                _touch = null;
            }
		}

        onHoverOver();
    }

    public void onDragOut()
    {
        // While the shirt is dragged, the row keeps its hover state.
        if (Shirt.CurrentShirtState == BuilderShirt.ShirtState.Dragging)
            return;

        onHoverOut();
    }

    public void onPress()
    {
        if (Shirt.CanStartDrag())
        {
            _touch = UICamera.currentTouch;
            _touchStartTime = RealTime.time;
        }

        onHoverOver();
    }
    
    public void onRelease()
    {
        _touch = null;
        
        onHoverOut();
    }

    public void onDoubleClick()
    {
        if (Field.BuilderType == eGameState.E_TEAM_SUBSTITUTION)
            return;
        
        // Auto-placement runs only while fewer than 11 players are on the field, and never during
        // a substitution.
        if (Shirt.CanStartDrag() && Field.CountPlayers < 11)
        {
            // Trying to place the player on his own position first
            FieldZone fieldZone = Field.GetZone(_player.Position);

            // Order of tries: own position, then the combination position, then any free zone. A
            // player whose position is VRT and who has no combination is not placed if his own
            // zone is taken.
            if (!fieldZone.IsFree)
            {
                // Thats position is busy, so we check his combination (LP to CF for example)
                if (_player.Combination != Library11x11.Positions.NONE)
                {
                    fieldZone = Field.GetZone(_player.Combination);

                    // Combination is busy too, trying to find any free position
                    if (!fieldZone.IsFree)
                    {
                        fieldZone = Field.GetFreeZone();
                    }
                }
                else
                    if (_player.Position != Library11x11.Positions.GK)
                    {
                        fieldZone = Field.GetFreeZone();
                    }
                    else
                    {
                        fieldZone = null;
                    }
            }
            
            // fieldZone can be null here when a VRT player's zone is busy or when GetFreeZone
            // finds nothing; then the double-click does nothing.
            if (fieldZone != null)
            {
                // Showing shirt, moving it to free position
                Shirt.gameObject.SetActive(true);
                Shirt.transform.position = ShirtPosition;

                Shirt.CurrentField = fieldZone;
                fieldZone.AddShirtInteractive(Shirt);
                
                UpdateUI();
				Field.UpdateStatistic();
            }
        }
    }
    
    void Update()
    {
        // Holding the press longer than DragDelay (0.2 s of real time) starts the drag even
        // without movement.
        if(_touch != null && RealTime.time - _touchStartTime > DragDelay)
        {
            DragShirt();
        }
    }
    
    private void DragShirt()
    {
        // Start dragging shirt
        _touch.dragged = Shirt.gameObject;
        _touch.pressed = Shirt.gameObject;
        _touch.current = Shirt.gameObject;

        Shirt.gameObject.SetActive(true);
        Shirt.transform.position = ShirtPosition;
        
        Shirt.StartDrag(_touch);

        // Reset touch data
        _touch = null;

        UpdateUI();

        Table.HideHint();
    }
    
    public void UpdateUI()
    {
    }
}
