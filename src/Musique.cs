/*
 * Keeps its game object alive when another scene is loaded.
 */
using UnityEngine;

public class Musique : MonoBehaviour
{
	void Start ()
	{
		DontDestroyOnLoad(gameObject);
	}
	
	void Update ()
	{
	
	}
}
