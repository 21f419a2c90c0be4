/*
 * Event flag strings passed to UpdateGameState by game modes.
 */
using UnityEngine;

public class GameEvents {
	public static string HAT_PICKED_UP = "hatPickedUp";
	public static string HAT_DROPPED = "hatDropped";
	public static string HAT_HIT_LANDED = "hatHitLanded";

}
