/*
 * Pools GameObjects. RecycleInstantiate reuses an inactive object in objList whose name matches
 * the prefab, or else creates and registers a new one. RecycleDestory hides objects again, at once
 * or after a delay, and never removes them from the list. Projectiles, effects and pickups
 * elsewhere are created and retired through this singleton.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RecycleMan : MonoBehaviour {
	
	public static RecycleMan instance;
	public Transform binPos;


	public List<GameObject> objList = new List<GameObject>();
	void Awake()
	{
		if (!instance){
			instance = this;
		}
		else{
			Destroy(this.gameObject);
		}		
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public GameObject GetGameObjectByName(string name)
    {
        foreach (GameObject obj in objList)
        {
            // Unity names instances "Name(Clone)", so either the prefab name or the clone name
            // matches; the first match is returned whether it is active or not.
            if (obj.name == name || obj.name + "(Clone)" == name)
            {
                return obj;
            }
        }
        return null;
    }

	public GameObject RecycleInstantiate(GameObject obj , Vector3 pos)
	{
		GameObject instanceObj = null;
		foreach (GameObject recyleObj in objList)
		{
			// Only inactive matches are reused. Reactivating one triggers its OnEnable, which
			// healthStar uses to reset its timer. A reused object keeps its old rotation, while a
			// new one starts at identity.
			if (recyleObj.name == obj.name || obj.name + "(Clone)" == recyleObj.name)
			{
				if (!recyleObj.activeSelf)
				{
					instanceObj = recyleObj;	
					instanceObj.transform.position = pos;
					instanceObj.SetActive(true);
					break;
				}
			}		
		}
		if (!instanceObj)
		{
			instanceObj = Instantiate(obj, pos, Quaternion.identity) as GameObject; 
			objList.Add(instanceObj);
		}
		if (instanceObj)
		{
			// Objects always go under the pool first; the three-argument overload then moves them
			// to the requested parent.
			instanceObj.transform.SetParent(this.transform);
		}
		return instanceObj;
	}


	public GameObject RecycleInstantiate(GameObject obj , Vector3 pos , Transform parent)
	{
		GameObject instanceObj = RecycleInstantiate(obj, pos);
		instanceObj.transform.SetParent(parent);
		return instanceObj;
	}

	public void RecycleDestory(GameObject obj)
	{
		if (binPos)
		{
			obj.transform.position = binPos.position;
		}
		// Deactivation is what marks the object as free for reuse.
		obj.SetActive(false);
	}

    public void RecycleDestory(GameObject obj, float time)
    {
        // The coroutine runs on the pool, not on obj, so the delay still finishes after obj is
        // deactivated.
        StartCoroutine(DelayDestory(obj, time));
    }

    IEnumerator DelayDestory (GameObject obj , float time)
    {
        yield return new WaitForSeconds(time);
        RecycleDestory(obj);
    }
}
