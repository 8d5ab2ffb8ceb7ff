using UnityEngine;

public class UnityAdsHandler : MonoBehaviour
{
    [SerializeField]
    private string iosGameId;

    [SerializeField]
    private string androidGameId;

    [SerializeField]
    private bool enableTestMode;

    // Start is called before the first frame update
    private void Start()
    {
        // Only the Android id is chosen here and the result is kept in a local.
        string _gameId = null;
        _gameId = androidGameId;
    }
}
