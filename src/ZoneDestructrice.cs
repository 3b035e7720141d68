using System;
using UnityEngine;

public class ZoneDestructrice : MonoBehaviour
{
	// Zone ou les prefabs des murs sont stockés
	public Transform[] prefab;

	// Controlleur
	private Transform[] _objets;
	private int[] _sequence;
	private int _indexObjet;
	private int _indexSequence;
	private int _nbPrefabs;
	private bool _gameOver;

	void Start ()
	{
		_gameOver = false;
		// Nb total de prefabs
		_nbPrefabs = prefab.Length;
		
		_indexObjet = 0;
		_indexSequence = 0;
		// Instance de deux types de prefabs et on les place côte à côte.
		_objets = new Transform[2];
		// Stock de la séquence des prefabs
		_sequence = new int[_nbPrefabs - 1];

		// Placement de la séquence de l'Indice 1 au dernier array
		for (int i = 0; i < _nbPrefabs - 1; i++)
		{
			_sequence[i] = i + 1;
		}
		Melange();
		
		for (int i = 0; i < 2; i++)
		{
			// The first pair is always prefab 0 followed by prefab 1.
			_objets[i] = Instantiate(prefab[i], new Vector2(0,0), Quaternion.identity) as Transform;
		}
		
		PositionnementDepart();
		
		Jeu.GameOver += GameOver;
		Jeu.RelancePartie += RelancePartie;
	}
	
	// Positionnement initial des objets
	// Controlleur
	private void PositionnementDepart ()
	{
		Vector2 position = new Vector2(0, 0);
		for(int i = 0; i < 2; i++)
		{
			_objets[i].localPosition = position;
			position += new Vector2(_objets[i].renderer.bounds.size.x, _objets[i].localPosition.y);
		}
	}
	
	void Update ()
	{
		if(!_gameOver)
		{
			int indexProchainObjet = _indexObjet != 1 ? _indexObjet + 1 : 0;
			if (_objets[indexProchainObjet].localPosition.x < Camera.position.x)
			{
				Suivant();
			}
		}
	}
	
	// Melange de la sequence de prefabs
	private void Melange ()
	{
		int n = _sequence.Length;
		while (n > 1)
		{
			// Range with ints excludes the max, so k is in 0..n-1. n is then decremented, so each
			// pass swaps into the last unshuffled slot.
			int k = UnityEngine.Random.Range(0, n--);
			int temp = _sequence[n];
			_sequence[n] = _sequence[k];
			_sequence[k] = temp;
		}
	}

	// Controlleur
	private void Suivant ()
	{
		int indexProchainObjet = _indexObjet != 1 ? _indexObjet + 1 : 0;
		// The position is read before Destroy because it needs the old piece's renderer bounds.
		Vector2 position = new Vector2(_objets[indexProchainObjet].localPosition.x + _objets[_indexObjet].renderer.bounds.size.x,
		                               _objets[_indexObjet].localPosition.y); 
		// Détruit l'objet
		Destroy(_objets[_indexObjet].gameObject);
		// Positionnement de l'objet suivant - suivant le mélange des prefab dans le array de _sequence
		_objets[_indexObjet] = Instantiate(prefab[_sequence[_indexSequence]], position, Quaternion.identity) as Transform;
		// index de l'objet suivant
		_indexObjet = indexProchainObjet;
		// index de la séquence
		_indexSequence = _indexSequence != (_nbPrefabs - 2) ? _indexSequence + 1 : 0;
	}

	// Controlleur
	private void RelancePartie ()
	{
		_gameOver = false;
		_indexObjet = 0;
		_indexSequence = 0;
		Melange();
		for(int i = 0; i < 2; i++)
		{
			// Restart rebuilds the first two pieces from prefab 0 and prefab 1, as Start does.
			Destroy(_objets[i].gameObject);
			_objets[i] = Instantiate(prefab[i], new Vector2(0,0), Quaternion.identity) as Transform;
		}
		PositionnementDepart();
	}

	private void GameOver ()
	{
		_gameOver = true;
	}
}
