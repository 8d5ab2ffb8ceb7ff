/*
 * Adds a fullscreen flag to the base UI module that Unity does not serialize.
 */
using UnityEngine;


public class Module11x11 : SelravexUIModule
{
  [System.NonSerialized]
  public bool fullscreenModule = false;
}
