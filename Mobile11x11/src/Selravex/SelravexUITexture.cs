// The maker's texture widget over NGUI's UITexture.
namespace Selravex.UI
{
    public class SelravexUITexture : UITexture
    {
    }
}
