/*
 * Fills one hall-of-fame slot from a tournament's parameters. It loads the cup icon, then asks the
 * tournament manager how often that tournament was won: a tournament never won gets a faded cup,
 * and one won more than once gets a normal cup with a win count.
 */
using Mobile11x11;
using Selravex.UI;
using UnityEngine;

public class HallOfFameCell : MonoBehaviour
{
    [SerializeField]
    private Shader _fadeShader;
    [SerializeField]
    private Shader _normalShader;
    [SerializeField]
    private GameObject _countObject;
    [SerializeField]
    private SelravexUILabel _countLabel;
    [SerializeField]
    private SelravexUITexture _cup;
    [SerializeField]
    private SelravexUILabel _cupNameLabel;

    private static Color FADE_COLOR = new Color(0.0196f, 0.098f, 0.1058f);

	public void Init(PvPTournamentParamItem tour)
	{
        // set cup
        _cup.mainTexture = GlobalLoad.Get<Texture>(string.Format("{0}{1}.png", GlobalVars.HallOfFameTexturesPath, tour.Icon));

        int wonCount = Globals.Instance.State.PvPTournamentManager.GetWonCountById(tour.id);
        if (wonCount == 0)
        {
            _cup.shader = _fadeShader;
            _cup.color = FADE_COLOR;

            _countObject.SetActive(false);
        }
        else
        {
            _cup.shader = _normalShader;
            _cup.color = Color.white;

            // A single win shows the bright cup on its own; the number label appears only from two
            // wins up.
            if (wonCount > 1)
            {
                // set count
                _countObject.SetActive(true);
                _countLabel.text = wonCount.ToString();
            }
        }
        _cupNameLabel.Alias = tour.NameAlias;
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
