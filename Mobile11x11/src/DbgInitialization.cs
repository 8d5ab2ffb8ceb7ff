/*
 * On Awake, initializes the game through Globals, passing false.
 */
using UnityEngine;
using Mobile11x11;

public class DbgInitialization : MonoBehaviour
{
    void Awake()
    {
        Globals.Instance.InitGame(false);
    }
}
