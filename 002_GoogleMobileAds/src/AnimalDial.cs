/*
 * Places randomly chosen animal prefabs evenly around a circle about a given origin, and turns a
 * marker dial to the start angle. SetupAnimals limits the count to between 1 and 15 and can
 * destroy the animals spawned before. It then creates new children only while it has too few, and
 * moves the ones held in _animals, so they are reused across calls. GetAnimalPos turns each angle
 * into an offset on the circle.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AnimalDial : MonoBehaviour {
    [SerializeField]
    private GameObject[] _animalPrefabs;

    [SerializeField]
    private GameObject _markerDial;

    private float _radius        = 4f;
    private List<GameObject> _animals = new List<GameObject>();
    
    private int _minAnimals = 1;
    private int _maxAnimals = 15;

	private void Start () {
	
	}

    private void Update() {

    }

    public void SetupAnimals(float startAngle, int animals, bool clearOldAnimals, Vector3 origin) {
        if (animals > _maxAnimals)
            animals = _maxAnimals;
        else if (animals < _minAnimals)
            animals = _minAnimals;

        if (clearOldAnimals && _animals.Count > 0) {
            for (int i = 0; i < _animals.Count; ++i) {
                Destroy(_animals[i].gameObject);
                _animals[i] = null;
            }
            _animals.Clear();
        }

        // With 4 animals the interval is 90, so with startAngle 0 the animals go at 90, 180 and
        // 270 degrees. The start slot, where the marker points, gets no animal, so the loop runs
        // animals-1 times.
        float interval  = 360f / animals;
        float angle     = startAngle + interval;
        GameObject go;
        Vector3 pos;
        for (int i = 0; i < animals-1; ++i) {
            pos = origin + GetAnimalPos(angle);

            if (_animals.Count < animals-1) {
                go = Instantiate(_animalPrefabs[Random.Range(0, _animalPrefabs.Length)], pos, Quaternion.identity) as GameObject;
                go.transform.parent = this.transform;
                _animals.Add(go);
            }

            _animals[i].transform.position = pos;
            angle += interval;
        }

        _markerDial.transform.rotation = Quaternion.Euler(0, 0, startAngle);
    }

    private Vector3 GetAnimalPos(float angle) {
        // Angles are in degrees, counterclockwise from +X in the XY plane; 90 degrees gives about
        // (0, 4, 0) with the radius of 4.
        return new Vector3(Mathf.Cos(angle * Mathf.Deg2Rad), Mathf.Sin(angle * Mathf.Deg2Rad), 0) * _radius;
    }
}
