/*
 * Public data holder for one game state entry; only push starts non-default, as true.
 */
using Selravex;
using UnityEngine;

public class GameStateData
{
    public eGameState state;
    public int substate;
    public eStateType type;
    public object data;
    public int id;
    public bool fullscreenDialog;
    public bool manualState;
    public bool push = true;
}
