/*
 * Component that holds the message label ReconnectDialog fills.
 */
using UnityEngine;

public class ReconnectContent : MonoBehaviour
 {
 	public Selravex.UI.SelravexUILabel Label;
 }
