/*
 * Runs the match generator's initialisation once, when Unity starts this component.
 */
using UnityEngine;
using Library11x11;

public class MatchGeneratorInit : MonoBehaviour
{
    void Start () 
    {
        Generator.init();
    }
}
