/*
 * Endless track along the x axis, built from pooled segments. Start instantiates _RoadPoolCount
 * hidden copies of every road prefab, does the same for backgrounds, then lays out _RoadCount
 * roads and _BackgroundCount backgrounds end to end. In Update, once the vehicle is more than two
 * segment lengths from the oldest active segment, that segment returns to the pool. A random
 * pooled one is then placed one length past the newest, so each queue keeps a fixed count in
 * order. Positions come from the running _RoadIndex and _BackgroundIndex.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelController : MonoBehaviour {
	
	static public LevelController Instance;
	
	public GameObject[] _RoadPrefabs;
	private Queue<GameObject> _ActiveRoads;
	public List<GameObject> _InActiveRoads;
	public GameObject _ActiveRoadsParent, _InActiveRoadsParent;
	public int _RoadPoolCount = 3;
	
	public int _RoadCount = 6;
	
	public float _RoadSegmentLength = 30.0f;
	private float _RoadSegmentLengthHalf;
	public float _RoadSegmentLengthDouble = 30.0f;
	
	public int _RoadIndex = 0;
	
	public GameObject[] _BackgroundPrefabs;
	private Queue<GameObject> _ActiveBackgrounds;
	private List<GameObject> _InActiveBackgrounds;
	public GameObject _ActiveBackgroundsParent, _InActiveBackgroundsParent;
	public int _BackgroundPoolCount = 3;
	
	public int _BackgroundCount = 6;
	
	public float _BackgroundSegmentLength = 30.0f;
	private float _BackgroundSegmentLengthHalf;
	public float _BackgroundSegmentLengthDouble = 30.0f;
	
	public int _BackgroundIndex = 0;
	
	public GameObject _RoadPrefabToTest;
	
	public GameObject _StartObjects;
	
	public GameObject _WaterPickupPrefab;
	
	void Awake() {
		Instance = this;
	}
	
	void Start () {
		
		// A value of -1 is SleepTimeout.NeverSleep, which keeps the device screen on during play.
		Screen.sleepTimeout = -1;

		_RoadSegmentLengthDouble = _RoadSegmentLength * 2.0f;
		_RoadSegmentLengthHalf = _RoadSegmentLength / 2.0f;
		_ActiveRoads = new Queue<GameObject>();
		_InActiveRoads = new List<GameObject>();
		// Pool size is the number of prefabs times _RoadPoolCount, for example 4 × 3 = 12. It must
		// be at least _RoadCount, or indexing the empty list fails.
		for(int i = 0; i < _RoadPrefabs.Length; i++) {
			for(int j = 0; j < _RoadPoolCount; j++) {
				GameObject tempObj = (GameObject)Instantiate(_RoadPrefabs[i], Vector3.zero, Quaternion.identity);
				tempObj.SetActive(false);
				ParticleSystem[] particles = tempObj.GetComponentsInChildren<ParticleSystem>();
				foreach(ParticleSystem temp in particles) {
					temp.Clear();
				}
				tempObj.transform.parent = _InActiveRoadsParent.transform;
				_InActiveRoads.Add(tempObj);				
			}
		}
		_RoadIndex = 0;
		for(int i = 0; i < _RoadCount; i++) {
			GameObject tempObj = GetInactiveRoad();
			_InActiveRoads.Remove(tempObj);
			_ActiveRoads.Enqueue(tempObj);
			tempObj.SetActive(true);
			tempObj.transform.parent = _ActiveRoadsParent.transform;
			// With a length of 30 the initial roads sit at x = 30, 60 … 180, leaving _RoadIndex at
			// 5.
			tempObj.transform.position = new Vector3((_RoadSegmentLength) + _RoadSegmentLength * i, 0, 0);
			ParticleSystem[] particles = tempObj.GetComponentsInChildren<ParticleSystem>();
			foreach(ParticleSystem temp in particles) {
				temp.Clear();
			}
			_RoadIndex = i;
		}
		
		_BackgroundSegmentLengthDouble = _BackgroundSegmentLength * 2.0f;
		_BackgroundSegmentLengthHalf = _BackgroundSegmentLength / 2.0f;
		_ActiveBackgrounds = new Queue<GameObject>();
		_InActiveBackgrounds = new List<GameObject>();
		for(int i = 0; i < _BackgroundPrefabs.Length; i++) {
			for(int j = 0; j < _BackgroundPoolCount; j++) {
				GameObject tempObj = (GameObject)Instantiate(_BackgroundPrefabs[i], Vector3.zero, Quaternion.identity);
				tempObj.SetActive(false);
				tempObj.transform.parent = _InActiveBackgroundsParent.transform;
				_InActiveBackgrounds.Add(tempObj);				
			}
		}
		_BackgroundIndex = 0;
		for(int i = 0; i < _BackgroundCount; i++) {
			GameObject tempObj = GetInactiveBackground();
			_InActiveBackgrounds.Remove(tempObj);
			_ActiveBackgrounds.Enqueue(tempObj);
			tempObj.SetActive(true);
			tempObj.transform.parent = _ActiveBackgroundsParent.transform;
			tempObj.transform.position = new Vector3((_RoadSegmentLength) + _BackgroundSegmentLength * i, 0, 0);
			_BackgroundIndex = i;
		}		
	}
	
	void Update () {
		if(VehicleController.Instance == null) return;
		// Handle road object pooling
		if(Vector3.Distance(VehicleController.Instance._Transform.position, (_ActiveRoads.Peek().transform.position - new Vector3(_RoadSegmentLengthHalf, 0, 0))) > _RoadSegmentLength * 2) {
			GameObject tempObj = _ActiveRoads.Dequeue();
			tempObj.SetActive(false);
			tempObj.transform.parent = _InActiveRoadsParent.transform;
			_InActiveRoads.Add(tempObj);
			
			_RoadIndex++;
			
			tempObj = GetInactiveRoad();
			_InActiveRoads.Remove(tempObj);
			_ActiveRoads.Enqueue(tempObj);
			tempObj.SetActive(true);
			tempObj.transform.parent = _ActiveRoadsParent.transform;
			// Continuing the example, the next road goes to 30 + 6 × 30 = 210, right after the one
			// at 180.
			tempObj.transform.position = new Vector3(_RoadSegmentLength + _RoadIndex * _RoadSegmentLength, 0);
			tempObj.transform.localRotation = Quaternion.identity;
			
			// _StartObjects is destroyed on the first recycle; the Unity null check skips later
			// calls.
			if(_StartObjects) {
				Destroy(_StartObjects);
			}
		}
		
		// Handle background object pooling
		if(Vector3.Distance(VehicleController.Instance._Transform.position, (_ActiveBackgrounds.Peek().transform.position - new Vector3(_BackgroundSegmentLengthHalf, 0, 0))) > _BackgroundSegmentLength * 2) {
			GameObject tempObj = _ActiveBackgrounds.Dequeue();
			tempObj.SetActive(false);
			tempObj.transform.parent = _InActiveBackgroundsParent.transform;
			_InActiveBackgrounds.Add(tempObj);
			
			_BackgroundIndex++;
			
			tempObj = GetInactiveBackground();
			_InActiveBackgrounds.Remove(tempObj);
			_ActiveBackgrounds.Enqueue(tempObj);
			tempObj.SetActive(true);
			tempObj.transform.parent = _ActiveBackgroundsParent.transform;
			// Background x positions use the road length as their base, plus the background length
			// per index.
			tempObj.transform.position = new Vector3(_RoadSegmentLength + _BackgroundIndex * _BackgroundSegmentLength, 0);
			tempObj.transform.localRotation = Quaternion.identity;			
		}
	}
	
	private GameObject GetInactiveRoad() {
		GameObject temp = _InActiveRoads[Random.Range(0, _InActiveRoads.Count)];
		// When _RoadPrefabToTest is set, the first pooled road whose name contains that prefab's
		// name is returned. Instances carry their prefab's name, so this forces one road type, and
		// it falls back to a random pick if none is free.
		if(_RoadPrefabToTest != null) {
			foreach(GameObject road in _InActiveRoads) {
				if(road.name.Contains(_RoadPrefabToTest.name)) {
					return road;
				}
			}
		}
		temp = _InActiveRoads[Random.Range(0, _InActiveRoads.Count)];
		return temp;
	}
	
	private GameObject GetInactiveBackground() {
		return _InActiveBackgrounds[Random.Range(0, _InActiveBackgrounds.Count)];
	}
 	
	public void SpawnWaterPickup() {
		if(VehicleController.Instance == null) return;
		
		// Spawns 150 units ahead of the vehicle in x, at a random whole z from -15 to 14, since
		// integer Random.Range excludes its maximum.
		Vector3 spawnPos = VehicleController.Instance._Transform.position + new Vector3(150.0f, 0.0f, 0.0f);
		spawnPos.z = Random.Range(-15, 15);
		Instantiate(_WaterPickupPrefab, spawnPos, Quaternion.identity);
	}

}
