// The maker's input field over NGUI's UIInput.
namespace Selravex.UI
{
    public class SelravexUIInput : UIInput
    {
    }
}
