/*
 * Drives one player's shirt token in the lineup builder as it moves between its grid cell and the
 * zones of the pitch scheme. A small state machine in CurrentShirtState decides what Update does
 * each frame: follow the touch while dragging, ease toward the cell or a zone, or stay still.
 * Entering a state sets the shirt's position, scale, name visibility and the player's
 * CurrentPositionOnField. Touch input arrives through OnPress, OnDragStart, OnDragEnd and
 * OnDoubleClick. A release is resolved by MoveShirtToZone or SwapShirt, which update the zones,
 * the shared FieldInScheme and, in substitution mode, the substitutes history. Create supplies
 * _field, which the Player setter needs, and Cell must be assigned before Start or any state
 * change.
 */
using UnityEngine;
using Mobile11x11;
using Selravex.UI;
using Library11x11;
using System;
using Selravex;

/// <summary>
/// One instance per player shown in the builder; it keeps its zone links and touch state between
/// frames and works with sibling shirts through their public state.
/// </summary>
public class BuilderShirt : MonoBehaviour
{
    /// <summary>
    /// Owning grid cell. The state setter calls Cell.UpdateUI on every change, and Start and InCell
    /// read Cell.ShirtPosition.
    /// </summary>
    [HideInInspector]
    public PlayersGridCell Cell;

    public SelravexUISprite Overlay;
    public SelravexUILabel LastName;
    public GameObject ShirtPos;

    /// <summary>
    /// Zone the shirt held before the current drag began. StartDrag fills it, and the drop handlers
    /// either make it CurrentField again or clear it.
    /// </summary>
    [HideInInspector]
    public FieldZone LastField;
    /// <summary>
    /// Zone the shirt rests in or is heading to. It is null while the shirt is in its cell or being
    /// dragged.
    /// </summary>
    [HideInInspector]
    public FieldZone CurrentField;
    /// <summary>
    /// Zone under the touch during a drag, kept only so its highlight can be reset when the touch
    /// leaves it or the drag ends.
    /// </summary>
    [HideInInspector]
    public FieldZone DragField;
    /// <summary>
    /// Other shirt showing its overlay because this dragged shirt is over it as a swap target; at
    /// most one at a time.
    /// </summary>
    [HideInInspector]
    public BuilderShirt OverlayedShirt;
    /// <summary>
    /// Shrink tween started on press, kept so that release can play it in reverse. StartDrag drops
    /// the reference, so a release after a drag does not undo the drag scaling.
    /// </summary>
    protected TweenScale _touchScaleTw;
    protected FieldInScheme _field;
    protected UIPanel _fieldPanel;
    protected PlayerAvatar _avatar;
    protected BoxCollider _collider;

    public bool InteractionOnFieldOnly;
    private const float SCALE_ON_FIELD = 0.53f;                     // Коэффициент маштабирования маечек на поле

    /// <summary>
    /// Width and font size of the name label as built from the prefab. Create captures them once,
    /// from the first shirt, while the width is still zero, and all shirts then scale from these
    /// shared values.
    /// </summary>
    public static int LastNameDefaultWidth = 0;
    public static int LastNameDefaultFontSize;

    public bool InteractionEnabled = true;
    public PlayerAvatar Avatar
    {
        get
        {
            return _avatar;
        }
    }

    /// <summary>
    /// Weight of the field's FieldScalePercent in the name font size; see UpdateLastName.
    /// </summary>
    private const float PLAYER_NAME_FONT_FACTOR = 0.31707323f;
    protected bool _isOutOfPosition;
    /// <summary>
    /// Setting this recolours the name label at once.
    /// </summary>
    public bool IsOutOfPosition
    {
        get
        {
            return _isOutOfPosition;
        }
        set
        {
            _isOutOfPosition = value;
            UpdateLastNameColor();
        }
    }

    /// <summary>
    /// Write-only; it only toggles the overlay sprite's object, and HideOverlay leaves alpha at 1
    /// so this shows it fully.
    /// </summary>
    public bool Overlayed
    {
        set
        {
            Overlay.gameObject.SetActive(value);
        }
    }

    /// <summary>
    /// InCell and InField are resting states. MoveToCell and MoveToField are animated by Update
    /// until Move reports arrival. Init is only the first value of _lastShirtState.
    /// </summary>
    public enum ShirtState
    {
        InCell,
        InField,
        MoveToField,
        MoveToCell,
        Dragging,
        Init
    }

    /// <summary>
    /// _touch is the touch followed while dragging. _touchPress is a press on a resting field shirt
    /// that Update turns into a drag once it has been held for longer than PressDelay.
    /// </summary>
    protected UICamera.MouseOrTouch _touch;
    protected UICamera.MouseOrTouch _touchPress;
    protected float _touchStartTime;
    protected BuilderShirt.ShirtState _currentShirtState;


    /// <summary>
    /// Move covers 1/speed of the remaining gap on each call, so larger values move more slowly:
    /// MoveSpeed 5 closes a fifth of the gap per frame, and DragSpeed 2.5 closes two fifths.
    /// </summary>
    protected float MoveSpeed = 5;
    protected float DragSpeed = 2.5f;
    /// <summary>
    /// Hold time in seconds of RealTime before a press on a field shirt becomes a drag.
    /// </summary>
    protected float PressDelay = 0.35f;
    protected BuilderShirt.ShirtState _lastShirtState = BuilderShirt.ShirtState.Init;
    /// <summary>
    /// Setting the current value again does nothing. Otherwise the previous state moves to
    /// _lastShirtState, the cell refreshes, and the side effects of the new state run once.
    /// </summary>
    public ShirtState CurrentShirtState
    {
        get
        {
            return _currentShirtState;
        }

        set
        {
            if (value != _currentShirtState)
            {
                _lastShirtState = _currentShirtState;
                _currentShirtState = value;
                Cell.UpdateUI();

                switch (value)
                {
                    case ShirtState.Dragging:
                        ShowLastName(false);
                        IsOutOfPosition = false;
                        // The dragged shirt is enlarged to 1.2 and hides its name until it lands.
                        TweenScale.Begin(gameObject, 0.1f, new Vector3(1.2f, 1.2f));
                        break;
                    case ShirtState.MoveToField:
                        // Recomputed from the target zone: the shirt is out of position unless the
                        // zone matches the player's Position or Combination. CurrentField must
                        // already be set when this state is entered.
                        IsOutOfPosition = (CurrentField.PositionZone != _player.Position && CurrentField.PositionZone != _player.Combination);
                        TweenScale.Begin(gameObject, 0.1f, new Vector3(SCALE_ON_FIELD, SCALE_ON_FIELD));
                        if (_lastShirtState == ShirtState.InField)
                            if (MonoBehaviourSingleton<TutorialController>.Instance.IsSubstitution() || MonoBehaviourSingleton<TutorialController>.Instance.IsInitPosition())
                                EventManager.Instance.callEvent(InGameEvent.TUTORIAL_SHIRT_RESTORED, this);
                        break;
                    case ShirtState.MoveToCell:
                        ShowLastName(false);
                        IsOutOfPosition = false;
                        // A shirt heading home is linked to no zone.
                        CurrentField = LastField = null;
                        TweenScale.Begin(gameObject, 0.1f, new Vector3(1, 1));
                        if (MonoBehaviourSingleton<TutorialController>.Instance.IsSubstitution() || MonoBehaviourSingleton<TutorialController>.Instance.IsInitPosition())
                            EventManager.Instance.callEvent(InGameEvent.TUTORIAL_SHIRT_RESTORED, this);
                        _player.CurrentPositionOnField = Positions.NONE;
                        break;
                    case ShirtState.InCell:
                        // The shirt snaps to its cell slot and deactivates, so its Update no
                        // longer runs until something reactivates it, as SwapShirt does for a
                        // benched substitute.
                        transform.position = Cell.ShirtPosition;
                        transform.localScale = new Vector3(1, 1);
                        IsOutOfPosition = false;
                        gameObject.SetActive(false);
                        _player.CurrentPositionOnField = Positions.NONE;
                        break;
                    case ShirtState.InField:
                        // Arrival snaps the shirt to the exact slot, shrinks it to field scale and
                        // records the zone's position on the player.
                        transform.position = CurrentField.GetPositionForShirt(this);
                        transform.localScale = new Vector3(SCALE_ON_FIELD, SCALE_ON_FIELD);
                        ShowLastName(true);
                        _player.CurrentPositionOnField = CurrentField.GetPositionInField(this);
                        break;
                }
            }
        }
    }

    public ShirtState LastShirtState
    {
        get
        {
            return _lastShirtState;
        }
    }
    protected Player _player;
    public Player Player
    {
        get
        {
            return _player;
        }
        // The avatar is built on the first assignment only; later assignments reuse it and only
        // swap its player. The avatar depth is set first and the name label's second, each from
        // the next free depth, so the label ends up above the avatar.
        set
        {
            _player = value;
            if (_avatar == null)
            {
                _avatar = SelravexUtils.AddChild<PlayerAvatar>(gameObject, GlobalVars.PlayerAvatarSmallPath);
                _avatar.Type = PlayerAvatar.eType.SMALL;
                _avatar.IsHighlightable = false;

                _avatar.Level.transform.localPosition = new Vector3(15f, -57f);
                _avatar.Level.Icon.width = 98;
                _avatar.Level.Icon.height = 98;
                _avatar.Level.Level.fontSize = 52;
                _avatar.Stamina.ThickBorder = true;

                SelravexUtils.AdjustDepth(_avatar.gameObject, NGUITools.CalculateNextDepth(gameObject), true);
                SelravexUtils.AdjustDepth(LastName.gameObject, NGUITools.CalculateNextDepth(gameObject), true);
            }

            _avatar.Player = value;
            UpdateLastName();
        }
    }

    /// <summary>
    /// Instantiates the shirt prefab under the scheme's parent, keeps the scheme for zone lookups
    /// and statistics, and starts with the overlay hidden.
    /// </summary>
    public static BuilderShirt Create(FieldInScheme field)
    {
        var shirt = SelravexUtils.AddChild<BuilderShirt>(field.transform.parent.gameObject, GlobalVars.BuilderShirtPath);
        // The defaults are read before any call to UpdateLastName, so they are the unscaled prefab
        // values.
        if (LastNameDefaultWidth == 0)
        {
            LastNameDefaultWidth = shirt.LastName.width;
            LastNameDefaultFontSize = shirt.LastName.fontSize;
        }

        shirt._field = field;
        shirt._collider = shirt.GetComponent<BoxCollider>();
        SelravexUtils.AdjustDepth(shirt.gameObject, 20, true);
        shirt.Overlay.gameObject.SetActive(false);

        return shirt;
    }

    /// <summary>
    /// Places the shirt on its cell at full size, matching the InCell state.
    /// </summary>
    public void Start()
    {
        transform.position = Cell.ShirtPosition;
        transform.localScale = new Vector3(1, 1);
    }

    /// <summary>
    /// Обновление имени игрока
    /// </summary>
    public void UpdateLastName()
    {
        // Width scales linearly with FieldScaleFactor: a default width of 200 at a factor of 1.2
        // gives 240. The font grows with FieldScalePercent, so a font of 40 stays 40 when the
        // percent is 0.
        LastName.width = Mathf.RoundToInt(LastNameDefaultWidth * _field.Content.FieldScaleFactor);
        LastName.fontSize = Mathf.RoundToInt(LastNameDefaultFontSize * (1 + _field.Content.FieldScalePercent * PLAYER_NAME_FONT_FACTOR));
        if (_player != null)
            Utils.ClampTextWithEllipsis(LastName, _player.LastName);
        UpdateLastNameColor();
    }

    /// <summary>
    /// Being out of position takes priority over rarity. With no player and the shirt in position,
    /// or with a rarity outside the five cases, the colours are left as they were. Each case sets a
    /// fixed text and outline colour pair.
    /// </summary>
    private void UpdateLastNameColor()
    {
        if (_isOutOfPosition)
        {
            LastName.color = new Color32(195, 3, 15, 255);
            LastName.effectColor = new Color32(255, 255, 255, 255);
        }
        else if (_player != null)
        {
            PlayerRarity rarityParams = Singleton<Globals>.Instance.Parms.RarityParams.GetPlayerRarityById(_player.RarityId);

            switch (rarityParams.Rarity)
            {
                case eRarity.REGULAR:
                    LastName.color = new Color32(255, 255, 255, 255);
                    LastName.effectColor = new Color32(70, 71, 70, 255);
                    break;
                case eRarity.SILVER:
                    LastName.color = new Color32(204, 210, 212, 255);
                    LastName.effectColor = new Color32(70, 71, 70, 255);
                    break;
                case eRarity.GOLD:
                    LastName.color = new Color32(255, 234, 116, 255);
                    LastName.effectColor = new Color32(70, 71, 70, 255);
                    break;
                case eRarity.PURPLE:
                    LastName.color = new Color32(140, 52, 208, 255);
                    LastName.effectColor = new Color32(255, 255, 255, 255);
                    break;
                case eRarity.BLACK:
                    LastName.color = new Color32(14, 14, 14, 255);
                    LastName.effectColor = new Color32(255, 255, 255, 255);
                    break;
            }
        }
    }

    /// <summary>
    /// Each frame, first turns a held press into a drag, then does the work of the current state;
    /// only Dragging, MoveToCell and MoveToField act here.
    /// </summary>
    void Update()
    {

        // A press on a field shirt becomes a drag after PressDelay seconds even if the finger has
        // not moved. Clearing _touchPress stops the drag from being started again on the next
        // frame; if interaction is disabled, StartDrag returns at once and the press is still
        // cleared.
        if (CurrentShirtState != ShirtState.Dragging && _touchPress != null && RealTime.time - _touchStartTime > PressDelay)
        {
            StartDrag(_touchPress);
            _touchPress = null;
        }

        switch (CurrentShirtState)
        {
            case ShirtState.Dragging:
                Vector2 target_pos = _touch.pos;
                // The shirt follows a point 10 screen pixels above the touch.
                target_pos.y += 10;
                Move(UICamera.currentCamera.ScreenToWorldPoint(target_pos), DragSpeed);
                // The zones for the player's Position and, if set, Combination blink on every
                // frame of the drag; StopDrag returns them to normal.
                _field.GetZone(_player.Position).Highlight(FieldZone.HighlightType.BLINK_INTENSE);
                if (_player.Combination != Positions.NONE)
                {
                    _field.GetZone(_player.Combination).Highlight(FieldZone.HighlightType.BLINK_INTENSE);
                }
                // The previous drag zone is kept so it can be un-highlighted once the touch moves
                // off it.
                var lastField = DragField;
                DragField = ZoneForTouch();

                if (DragField != null)
                {
                    // A zone that does not match the player shows red and a matching one shows
                    // intense.
                    if (DragField.PositionZone != _player.Position && DragField.PositionZone != _player.Combination)
                    {
                        DragField.Highlight(FieldZone.HighlightType.RED);
                    }
                    else
                    {
                        DragField.Highlight(FieldZone.HighlightType.INTENSE);
                    }
                }
                if (lastField != null && lastField != DragField)
                {
                    lastField.Highlight(FieldZone.HighlightType.NORMAL);
                }
                break;
            case ShirtState.MoveToCell:
                // With the cell inactive there is no target to fly to, so the shirt goes straight
                // to InCell.
                if (Cell.isActiveAndEnabled == false)
                {
                    CurrentShirtState = ShirtState.InCell;
                }
                else if (Move(Cell.ShirtPosition, MoveSpeed) == false)
                {
                    CurrentShirtState = ShirtState.InCell;
                }
                break;
            case ShirtState.MoveToField:
                // When Move reports arrival the state becomes InField, which snaps the shirt to
                // the exact slot.
                if (Move(CurrentField.GetPositionForShirt(this), MoveSpeed) == false)
                {
                    CurrentShirtState = ShirtState.InField;
                }
                break;
        }
    }

    /// <summary>
    /// Срабатывает когда маечка начали перетаскивать
    /// </summary>
    public void OnDragStart()
    {
        // Only a shirt resting on the field starts a drag from this callback.
        if (!InteractionEnabled)
            return;

        if (CurrentShirtState == ShirtState.InField)
        {
            StartDrag(UICamera.currentTouch);
        }
    }

    /// <summary>
    /// Срабатывает когда маечка перестала таскаться
    /// </summary>
    public void OnDragEnd()
    {
        // Ends the drag only while one is running; OnPress(false) can also reach StopDrag.
        if (CurrentShirtState == ShirtState.Dragging)
        {
            StopDrag();
        }
    }

    /// <summary>
    /// Даблклик по маечке
    /// </summary>
    public void OnDoubleClick()
    {
        // Sends a field shirt back to its cell. In substitution mode the removal is refused with
        // the limit dialog when SubstitutesHistory forbids it, and the scheme is also told through
        // RemoveFromField; otherwise only the zone is cleared. The statistics refresh only after a
        // removal.
        if (!InteractionEnabled)
            return;

        if (InteractionOnFieldOnly)
            return;

        if (CurrentField != null)
        {
            if (_field.BuilderType == eGameState.E_TEAM_SUBSTITUTION)
            {
                if (!Singleton<SubstitutesHistory>.Instance.CanBeRemoved(_player))
                {
                    Utils.ShowSubstLimitDialog();
                    return;
                }
                CurrentField.RemoveShirt(this);
                CurrentShirtState = ShirtState.MoveToCell;
                _field.RemoveFromField(this);
            }
            else
            {
                CurrentField.RemoveShirt(this);
                CurrentShirtState = ShirtState.MoveToCell;
            }
            _field.UpdateStatistic();
        }
    }

    /// <summary>
    /// Начало перетаскивания
    /// </summary>
    /// <param name="touch"></param>
    public void StartDrag(UICamera.MouseOrTouch touch)
    {
        // Lifts the shirt above the others, detaches it from its zone while keeping that zone in
        // LastField, and turns its collider off until StopDrag.
        if (!InteractionEnabled)
            return;

        // Dropping the press tween means the release will not reverse it and undo the drag scale.
        if (_touchScaleTw != null)
        {
            _touchScaleTw = null;
        }
        AdgustDepth(true);
        DragField = null;
        _touch = touch;

        if (CurrentField != null)
        {
            CurrentField.RemoveShirt(this);
            LastField = CurrentField;
            CurrentField = null;
        }

        GetComponent<Collider>().enabled = false;
        CurrentShirtState = ShirtState.Dragging;

        // Starting any drag during the substitution or initial-position tutorials hides the
        // tutorial hand, which also closes an overlay opened by ShowOwerlay.
        if (MonoBehaviourSingleton<TutorialController>.Instance.IsSubstitution() || MonoBehaviourSingleton<TutorialController>.Instance.IsInitPosition())
            EventManager.Instance.callEvent(InGameEvent.TUTORIAL_HAND_HIDE, null);
    }

    /// <summary>
    /// Конец перетаскивания
    /// </summary>
    public void StopDrag()
    {
        // Undoes the drag's depth, highlights, collider and overlay first, then decides what the
        // drop means from what lies under the touch.
        AdgustDepth(false);
        if (DragField != null)
        {
            DragField.Highlight(FieldZone.HighlightType.NORMAL);
            DragField = null;
        }
        _field.GetZone(_player.Position).Highlight(FieldZone.HighlightType.NORMAL);
        if (_player.Combination != Positions.NONE)
        {
            _field.GetZone(_player.Combination).Highlight(FieldZone.HighlightType.NORMAL);
        }
        GetComponent<Collider>().enabled = true;

        if (OverlayedShirt != null)
        {
            OverlayedShirt.Overlayed = false;
            OverlayedShirt = null;
        }

        // Outside substitution mode, dropping onto another shirt swaps only when that shirt's zone
        // is taken or the field is full; otherwise the drop counts as a move to a zone.
        if (_field.BuilderType != eGameState.E_TEAM_SUBSTITUTION)
        {
            BuilderShirt touched = ShirtForTouch();
            if (touched == null)
            {
                MoveShirtToZone();
            }
            else
            {
                if (touched.CurrentField != null && (touched.CurrentField.IsFree == false || _field.FieldFull == true))
                {
                    SwapShirt(touched);
                }
                else
                {
                    MoveShirtToZone();
                }
            }
        }
        else
        {
            // In substitution mode, a drop on empty space over a grid cell whose shirt can start a
            // drag swaps with that benched player, but only if this shirt did not itself come from
            // a cell. A drop onto another shirt always goes to SwapShirt, which applies the rules.
            BuilderShirt touched = ShirtForTouch();

            if (touched == null)
            {
                PlayersGridCell cell = CellForTouch();
                if (cell != null && cell.ShirtInteraction.Shirt.CanStartDrag() && LastShirtState != ShirtState.InCell)
                {
                    MonoBehaviourSingleton<SoundManager>.Instance.PlayFX(GlobalVars.SoundBuilderChangePlayer, false, 1);
                    SwapShirt(cell.ShirtInteraction.Shirt);
                }
                else
                {
                    if (MonoBehaviourSingleton<TutorialController>.Instance.IsSubstitution() || MonoBehaviourSingleton<TutorialController>.Instance.IsInitPosition())
                        EventManager.Instance.callEvent(InGameEvent.TUTORIAL_SHIRT_RESTORED, this);
                    MoveShirtToZone();
                }
            }
            else
            {
                SwapShirt(touched);
            }
        }
    }

    /// <summary>
    /// Перетащиние игрока на поле
    /// </summary>
    private void MoveShirtToZone()
    {
        // Resolves a drop onto the field: the shirt lands in the zone under the touch, falls back
        // to LastField, or goes home. The scheme statistics are refreshed afterwards in every
        // case.
        MonoBehaviourSingleton<SoundManager>.Instance.PlayFX(GlobalVars.SoundBuilderChangePlayer, false, 1);
        FieldZone zone = ZoneForTouch();
        // Если мы пытаемся выставить новый состав раньше времени
        if (LastField == null && _field.CountPlayers >= FieldInScheme.ValidPlayersCount)
            zone = null;

        // A shirt from the cell has no LastField, so once CountPlayers has reached
        // ValidPlayersCount its zone is discarded and it takes the no-zone path below.
        if (zone != null)
        {
            if (zone.IsFree == true)
            {
                // Если на одну из позиций не может встать игрок - вернем его назад на прежнюю позицию
                if (((zone.PositionZone != Positions.GK && _player.Position == Positions.GK) ||
                    (zone.PositionZone == Positions.GK && _player.Position != Positions.GK)))
                {
                    if (LastField != null)
                    {
                        CurrentField = LastField;
                        CurrentField.AddShirtInteractive(this);
                        LastField = null;
                    }
                    else
                    {
                        CurrentShirtState = ShirtState.MoveToCell;
                        _field.RemoveFromField(this);
                    }
                }
                else
                {
                    // The previous zone is forgotten only after a successful placement, and
                    // AddToField records the shirt in the scheme.
                    LastField = null;
                    CurrentField = zone;
                    zone.AddShirtInteractive(this);
                    _field.AddToField(this);
                }
            }
            else
            {
                // An occupied zone is handled the same way as a goalkeeper mismatch: back to
                // LastField if there is one, otherwise home.
                if (LastField != null)
                {
                    CurrentField = LastField;
                    CurrentField.AddShirtInteractive(this);
                    LastField = null;
                }
                else
                {
                    CurrentShirtState = ShirtState.MoveToCell;
                    _field.RemoveFromField(this);
                }
            }
        }
        else
        {
            // При замене данной логики запрещается удалять маечки с футбольного поля.
            // Иначе при нажатии Ф/1 иконка может работать так: игрок остается на старом месте,
            // но считается уже как удаленный со свободного места (из предложенных) и без фотографии.
            if (InteractionOnFieldOnly)
            {
                // A shirt limited to the field returns to the zone it was dragged from when
                // dropped off the field.
                CurrentField = LastField;
                CurrentField.AddShirtInteractive(this);
                LastField = null;
            }
            else if (CurrentField != null)
            {
                CurrentField.RemoveShirt(this);
                CurrentShirtState = ShirtState.MoveToCell;
            }
            else if (Singleton<SubstitutesHistory>.Instance.CanBeRemoved(_player) == false && LastField != null)
            {
                // When the history forbids removing this player, dropping off the field is
                // refused: the dialog is shown and the shirt returns to its previous zone.
                Utils.ShowSubstLimitDialog();
                CurrentField = LastField;
                CurrentField.AddShirtInteractive(this);
                LastField = null;
            }
            else
            {
                CurrentShirtState = ShirtState.MoveToCell;
                _field.RemoveFromField(this);
            }
        }
        _field.UpdateStatistic();
    }

    /// <summary>
    /// Замена игроков
    /// </summary>
    /// <param name="subst"></param>
    public void SwapShirt(BuilderShirt subst)
    {
        // Мы не можем заменить вратаря на игрока поля и наоборот
        if ((Player.Position != Positions.GK && subst.Player.Position == Positions.GK) || (Player.Position == Positions.GK && subst.Player.Position != Positions.GK) || this == subst)
        {
            // LastShirtState still holds the pre-drag state because the shirt is in Dragging while
            // StopDrag runs. A goalkeeper paired with an outfield player, or a drop onto itself,
            // cancels the move: a cell shirt goes home and a field shirt returns to LastField.
            if (LastShirtState == ShirtState.InCell)
            {
                CurrentShirtState = ShirtState.MoveToCell;
            }
            else
            {
                CurrentField = LastField;
                CurrentField.AddShirtInteractive(this);
                LastField = null;
            }
            return;
        }
        // In substitution mode, bringing a bench shirt onto subst's zone sends subst home, and the
        // reverse direction brings the benched subst into LastField. Both are gated by CanDoSubst
        // and recorded with the incoming player first; a refusal shows the limit dialog.
        if (_field.BuilderType == eGameState.E_TEAM_SUBSTITUTION)
        {
            if (LastShirtState == ShirtState.InCell)
            {
                if (CanDoSubst(this, subst))
                {
                    // CurrentField is set before the zone swap so that this shirt's later
                    // MoveToField targets subst's former zone.
                    CurrentField = subst.CurrentField;
                    subst.CurrentField.SwapShirt(this, subst);
                    subst.CurrentShirtState = ShirtState.MoveToCell;
                    if (MonoBehaviourSingleton<TutorialController>.Instance.IsSubstitution())
                        EventManager.Instance.callEvent(InGameEvent.TUTORIAL_STEP_DONE, null);
                    _field.AddToHistory(this, subst);
                }
                else
                {
                    CurrentShirtState = ShirtState.MoveToCell;
                    Utils.ShowSubstLimitDialog();
                }
            }
            else if (LastShirtState == ShirtState.InField && subst.CurrentShirtState == ShirtState.InCell)
            {
                if (CanDoSubst(subst, this))
                {
                    // The benched shirt was deactivated when it entered InCell, so it is
                    // reactivated before it is placed.
                    subst.gameObject.SetActive(true);
                    subst.CurrentField = LastField;
                    subst.CurrentField.AddShirtInteractive(subst);
                    CurrentShirtState = ShirtState.MoveToCell;
                    subst.Cell.UpdateUI();
                    if (MonoBehaviourSingleton<TutorialController>.Instance.IsSubstitution())
                        EventManager.Instance.callEvent(InGameEvent.TUTORIAL_STEP_DONE, null);
                    _field.AddToHistory(subst, this);
                }
                else
                {
                    CurrentField = LastField;
                    CurrentField.AddShirtInteractive(this);
                    LastField = null;
                    Utils.ShowSubstLimitDialog();
                }
            }
            else
            {
                // The remaining cases, such as two field shirts, exchange zones without adding a
                // history entry.
                CurrentField = subst.CurrentField;
                subst.CurrentField.SwapShirt(this, subst);
                // subst takes the zone this shirt left, so a field-to-field drop exchanges their
                // zones.
                subst.CurrentField = LastField;
                subst.CurrentField.AddShirtInteractive(subst);
            }
        }
        else
        {
            // Outside substitution mode there is no limit check; the same two moves happen without
            // history.
            if (LastShirtState == ShirtState.InCell)
            {
                CurrentField = subst.CurrentField;
                subst.CurrentField.SwapShirt(this, subst);
                subst.CurrentShirtState = ShirtState.MoveToCell;
            }
            else if (LastShirtState == ShirtState.InField)
            {
                CurrentField = subst.CurrentField;
                subst.CurrentField.SwapShirt(this, subst);
                subst.CurrentField = LastField;
                subst.CurrentField.AddShirtInteractive(subst);
            }
        }

        _field.UpdateStatistic();
    }

    private bool CanDoSubst(BuilderShirt add, BuilderShirt remove)
    {
        // Any substitution is allowed below MaxSubstCount; at exactly the limit only a pair that
        // IsNegativeSubst accepts is allowed; above it none are. With a limit of 3, counts 0 to 2
        // pass, 3 asks the history and 4 fails.
        if (Singleton<SubstitutesHistory>.Instance.SubstCount < Singleton<Globals>.Instance.Parms.MaxSubstCount)
        {
            return true;
        }
        if (Singleton<SubstitutesHistory>.Instance.SubstCount == Singleton<Globals>.Instance.Parms.MaxSubstCount)
        {
            return Singleton<SubstitutesHistory>.Instance.IsNegativeSubst(add.Player, remove.Player);
        }
        return false;
    }

    public void OnPress(bool IsDown)
    {
        // Pressing a resting field shirt arms the hold timer that Update turns into a drag, and
        // shrinks it to 0.7 when interaction is on. Release cancels the timer, reverses a pending
        // shrink and ends an active drag.
        if (IsDown)
        {
            if (_currentShirtState == ShirtState.InField)
            {
                _touchPress = UICamera.currentTouch;
                _touchStartTime = RealTime.time;
                if (InteractionEnabled)
                    _touchScaleTw = TweenScale.Begin(gameObject, 0.1f, new Vector3(0.7f, 0.7f));
            }
        }
        else
        {
            _touchPress = null;
            if (_touchScaleTw != null)
            {
                _touchScaleTw.PlayReverse();
                _touchScaleTw = null;
            }
            if (_currentShirtState == ShirtState.Dragging)
            {
                StopDrag();
            }
        }
    }

    public void AdgustDepth(bool onTop)
    {
        // Passes +100 for on top and -100 otherwise; StartDrag and StopDrag call it as a pair.
        SelravexUtils.AdjustDepth(this.gameObject, onTop ? 100 : -100, true);
    }

    public void ShowLastName(bool value)
    {
        LastName.gameObject.SetActive(value);
        // Showing the label re-runs UpdateLastName, so its size, text and colour follow the
        // current field scale and player.
        if (value == true)
            UpdateLastName();
    }

    /// <summary>
    /// Движение игрока
    /// </summary>
    /// <param name="target_pos">Позиция цели</param>
    /// <param name="speed">Скорость движения</param>
    /// <returns></returns>
    private bool Move(Vector3 target_pos, float speed)
    {
        // Расчет смещения для плавного перемещения 
        Vector3 vector = target_pos - transform.position;
        // The gap is flattened to X and Y, so the shirt keeps its own z while moving.
        vector.z = 0f;
        // Above a squared gap of 0.00005 the shirt steps toward the target; otherwise it snaps
        // onto it and returns false, which Update takes as arrival.
        if (vector.sqrMagnitude > 0.0000500f)
        {
            float xDiff = Mathf.Abs(transform.position.x - target_pos.x);
            float yDiff = Mathf.Abs(transform.position.y - target_pos.y);
            float distance = Mathf.Sqrt(xDiff * xDiff + yDiff * yDiff);
            // Each call covers 1/speed of the remaining distance: with speed 5 a gap of 10 becomes
            // 8, then 6.4, shrinking per frame rather than per second.
            transform.position += vector.normalized * (distance / speed);
            return true;
        }
        transform.position = target_pos;
        return false;
    }

    public bool CanStartDrag()
    {
        // StopDrag uses this to accept a bench cell as a substitution target: its shirt must be
        // resting in the cell and its player must be allowed on the field.
        return CurrentShirtState == ShirtState.InCell && _player.CanBeOnField() == true;
    }

    /// <summary>
    /// Метод определяет свободную ячейку игрока по позиции мыши.
    /// Если рядом есть занятые ячейки - возвращает их для перестановки местами
    /// </summary>
    /// <returns></returns>
    private FieldZone ZoneForTouch()
    {
        // Reads the last raycast hit. A zone hit is returned as is. Over another shirt, that
        // shirt's zone is returned at once only if it is free and the field is not full; otherwise
        // that shirt is marked as the overlaid swap target and its zone, possibly null, is still
        // returned. Hovering over anything else clears the overlay.
        FieldZone fieldZone = UICamera.lastHit.transform.GetComponent<FieldZone>();
        BuilderShirt shirt = UICamera.lastHit.transform.GetComponent<BuilderShirt>();
        if (shirt != null && shirt != this)
        {
            fieldZone = shirt.CurrentField;
            if (fieldZone && fieldZone.IsFree && _field.FieldFull == false)
            {
                return fieldZone;
            }
            else
            {
                // Only one shirt is overlaid at a time; the previous one is cleared when the hover
                // moves to another.
                if (OverlayedShirt != null)
                {
                    if (OverlayedShirt != shirt)
                    {
                        OverlayedShirt.Overlayed = false;
                        shirt.Overlayed = true;
                    }
                }
                else
                {
                    shirt.Overlayed = true;
                }
                OverlayedShirt = shirt;
            }
        }
        else if (OverlayedShirt != null)
        {
            OverlayedShirt.Overlayed = false;
            OverlayedShirt = null;
        }
        return fieldZone;
    }

    /// <summary>
    /// Метод возвращает комонент BuilderShirt игрока по позиции мыши.
    /// </summary>
    /// <returns></returns>
    private BuilderShirt ShirtForTouch()
    {
        // This can return the dragged shirt itself, which SwapShirt treats as a cancelled move.
        return UICamera.lastHit.transform.GetComponent<BuilderShirt>();
    }

    /// <summary>
    /// Метод определяет ячейку игрока по позиции мыши.
    /// </summary>
    /// <returns></returns>
    private PlayersGridCell CellForTouch()
    {
        // Uses the hovered object rather than the last raycast hit that the other two lookups use.
        return UICamera.hoveredObject.GetComponent<PlayersGridCell>();
    }

    /// <summary>
    /// Fades the overlay in over 0.3 s and keeps it shown until the tutorial hand-hide event, which
    /// HideOverlay handles once before unsubscribing.
    /// </summary>
    public void ShowOwerlay()
    {
        Overlay.gameObject.SetActive(true);
        Overlay.alpha = 0;
        var tween = TweenAlpha.Begin(Overlay.gameObject, 0.3f, 1);
        // The alpha tween is removed once it finishes, so another ShowOwerlay starts a fresh one.
        // Set, not Add: the hide callback left on a reused tween would deactivate the overlay.
        tween.SetOnFinished(() => UnityEngine.Object.Destroy(tween));
        EventManager.Instance.addEventListener(InGameEvent.TUTORIAL_HAND_HIDE, HideOverlay);
    }

    /// <summary>
    /// Fades the overlay out over 0.3 s, then deactivates it and restores alpha to 1, so a later
    /// Overlayed = true shows it fully.
    /// </summary>
    private void HideOverlay(ExtentionBehaviour.CallEventArgs arg)
    {
        EventManager.Instance.removeEventListener(InGameEvent.TUTORIAL_HAND_HIDE, HideOverlay);
        Overlay.alpha = 1;
        TweenAlpha.Begin(Overlay.gameObject, 0.3f, 0).AddOnFinished(() =>
        {
            Overlay.alpha = 1;
            Overlay.gameObject.SetActive(false);
        });
    }

    public FieldInScheme Field
    {
        get { return _field; }
    }

}
