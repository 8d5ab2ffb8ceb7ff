/*
 * Draws a shirt number from digit sprites layered over matching outline sprites. A number below
 * ten uses one centred digit. Larger numbers use two digits offset 0.329 left and right. Both
 * layers are then tinted.
 */
using UnityEngine;

public class ShirtNumber : MonoBehaviour {
    [SerializeField]
    private SpriteRenderer _firstNum;

    [SerializeField]
    private SpriteRenderer _secondNum;

    [SerializeField]
    private SpriteRenderer _firstOutline;

    [SerializeField]
    private SpriteRenderer _secondOutline;

    [SerializeField]
    private Sprite[] _numbers;

    [SerializeField]
    private Sprite[] _outlines;


    public void SetData(int number, Color numColor, Color outlineColor)
    {
        // Digits index the sprite arrays directly, so the expected input is 0 to 99 with ten
        // sprites per array; e.g. 23 shows _numbers[2] on the left and _numbers[3] on the right.
        if (number < 10)
        {
			_secondNum.gameObject.SetActive(false);
			_secondOutline.gameObject.SetActive(false);
			// The number is set 0.00005 further along negative z than its outline, which keeps the
			// two layers at separate depths.
			_firstNum.transform.localPosition = new Vector3(0,0f, -0.0002f);
			_firstOutline.transform.localPosition = new Vector3(0,0f, -0.00015f);
            _firstNum.sprite = _numbers[number];
            _firstOutline.sprite = _outlines[number];
        }
        else
		{
			_secondNum.gameObject.SetActive(true);
			_secondOutline.gameObject.SetActive(true);
			_firstNum.transform.localPosition = new Vector3(-0.329f,0f, -0.0002f);
			_firstOutline.transform.localPosition = new Vector3(-0.329f,0f, -0.00015f);
			_secondNum.transform.localPosition = new Vector3(0.329f,0f, -0.0002f);
			_secondOutline.transform.localPosition = new Vector3(0.329f,0f, -0.00015f);
            _firstNum.sprite = _numbers[number / 10];
            _firstOutline.sprite = _outlines[number / 10];
            _secondNum.sprite = _numbers[number % 10];
            _secondOutline.sprite = _outlines[number % 10];
        }
        // Colours go to both digits even when the second is hidden, so it is already tinted when a
        // later two-digit number turns it back on.
        _firstNum.color = numColor;
        _secondNum.color = numColor;
        _firstOutline.color = outlineColor;
        _secondOutline.color = outlineColor;

    }
}
