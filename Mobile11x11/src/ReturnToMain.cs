/*
 * Provides a public ReturnToMGUI method with an empty body, so calling it has no effect.
 */
using UnityEngine;

public class ReturnToMain : MonoBehaviour
{
    public void ReturnToMGUI()
    {
    }
}
