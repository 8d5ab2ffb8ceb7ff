/*
 * A row cell that pairs a shirt with a stamina bar. On the first Data assignment it creates a
 * centred ShirtCell child that draws above the stamina sprite, and it reuses that child
 * afterwards. The bar shows the player's stamina, colored by two regeneration borders. It is
 * pinned full and red for injured or sent-off players. Rows sort by stamina, highest first.
 */
using UnityEngine;

using Selravex;
using Selravex.UI;
using Selravex.Utils;

using Mobile11x11;

public class ShirtStaminaCell : BaseCell
{
	public SelravexUISprite Background;
	public SelravexUISprite Stamina;
	public ProgressBar Progress;
	public GameObject ShirtPos;

	[HideInInspector]
	public ShirtCell Shirt;
	
	private void Start()
	{
		UpdateOnEvent(InGameEvent.PLAYER_STAMINA_CHANGED);

		Progress.SmoothUpdate = true;
	}

	public override object Data
	{
		set 
		{
			base.Data = value;

            // The shirt child is created only once, and later Data assignments reuse it.
            if (Shirt == null)
            {
                Shirt = SelravexUtils.AddChild<ShirtCell>(ShirtPos, GlobalVars.ShirtCellPath);
                Shirt.Align = CellDataAlign.Center;
                Shirt.UpdateAlign();
                SelravexUtils.AdjustDepth(Shirt.gameObject, NGUITools.CalculateNextDepth(Stamina.gameObject), true);
            }
            Shirt.Data = value;
            // The cast requires a Player; any other data throws InvalidCastException.
            Player player = (Player)value;

            // Any injury or at least one red card shows a full red bar, whatever the stamina.
            if (player.HasInjury || player.RedCards > 0)
            {
                Progress.CurrentValue = 100;
                Stamina.color = Color.red;
            }
            else
            {
                // With borders {30, 60}, for example, stamina 25 is red, 45 is yellow and 80 is
                // green. A value equal to a border falls into the higher band.
                if (player.Stamina < Globals.Instance.Parms.StaminaRegeneration.Borders[0])
                {
                    Stamina.color = Color.red;
                }
                else if (player.Stamina < Globals.Instance.Parms.StaminaRegeneration.Borders[1])
                {
                    Stamina.color = Color.yellow;
                }
                else
                {
                    Stamina.color = Color.green;
                }

                Progress.CurrentValue = player.Stamina;
            }
		}
	}
		
	protected override void UpdateHeight()
	{
		Background.height = Height;
		Transform t = ShirtPos.transform;
		// The shirt anchor is moved to half the background's width and keeps its y and z.
		ShirtPos.transform.localPosition = new Vector3(Background.width * 0.5f, t.localPosition.y, t.localPosition.z);
	}

	public void Invert()
	{
		Background.flip = SelravexUISprite.Flip.Horizontally;
		Stamina.flip = SelravexUISprite.Flip.Horizontally;
	}

	public void ShirtInRow(bool value)
	{
		if (value)
		{
			Background.alpha = 1f;			
		}
		else
		{
			Background.alpha = 0.3f;
		}
		
		// Shirt is created only by the Data setter, so Data must be set before this call.
		Shirt.ShirtInRow(value);
	}

	#region SelectionComparer

	public override int RowsComparer(BaseRow a, BaseRow b)
	{
		// Compares b to a, so higher stamina sorts first. For a = 80 and b = 50 the result is -1,
		// which puts a ahead of b.
		return (b.Data as Player).Stamina.CompareTo((a.Data as Player).Stamina);
	}

	#endregion
}
