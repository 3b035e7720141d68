using UnityEngine;

/// <summary>
/// Mouse button indices, as passed to Input.GetMouseButton.
/// </summary>
public class Souris
{
	// Les buttons de la souris sur Unity
	public static int CLICK_GAUCHE = 0;
	public static int CLICK_DROIT = 1;
	public static int CLICK_MILIEU = 2;
}
