/*
 * Reads the climb input, space or left click, either held (the default) or just pressed.
 */
using UnityEngine;

public class Entrees
{
	public static bool boutonMontee (bool maintien = true)
	{
		if (maintien)
		{
			return Input.GetKey(KeyCode.Space) || Input.GetMouseButton(Souris.CLICK_GAUCHE);
		}
		return Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(Souris.CLICK_GAUCHE);
	}
}
