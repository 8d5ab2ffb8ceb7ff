/*
 * Holds the background padding in pixels for each side, and the title padding on each horizontal
 * side. MainDialog's layout reads these values.
 */
using UnityEngine;
using Selravex.UI;

public class MainDialogScript : BaseDialogScript
{
    public int BgPadLeft = 0;
    public int BgPadRight = 0;
    public int BgPadTop = 0;
    public int BgPadBottom = 0;
    public int TitlePadHor = 0;
    public MainDialogScript()
    {
    }
}
