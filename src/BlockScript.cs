/*
 * Puts one randomly chosen block prefab on every spawn point, destroying the previous set first.
 * RandomBlockType runs on Start, when BlockDestroy recycles this object, and from _ResetPosition,
 * which also moves the object to _ResetPositionObj. Created blocks are kept in _BlockSet so the
 * next roll can remove them. The odds depend on _TimeCountSpeed, read from the PlayerManager
 * object's PlayerMovment.
 */
using System.Collections.Generic;
using UnityEngine;

public class BlockScript : MonoBehaviour {


	public GameObject[] _SpwanPoint;

	public GameObject _NormalBlock_Prefab;
	public GameObject _CapBlock_Prefab;
	public GameObject _LineBlock_Prefab;
	public GameObject _ShieldBlock_Prefab;
	public int _BlockType;

	public GameObject _ResetPositionObj;

	public List<GameObject> _BlockSet = new List<GameObject>();
	void Start () {
        RandomBlockType();
	}

    public void RandomBlockType()
    {
		foreach (var item in _BlockSet)
		{
			// Unity defers Destroy to the end of the frame, so clearing the list right after is
			// fine, and the old blocks are gone before rendering.
			Destroy(item);
		}
		_BlockSet.Clear();

		foreach (var item in _SpwanPoint)
		{
			// Integer Random.Range excludes the max, so this rolls 0 to 12 (thirteen values) for
			// each spawn point; the field keeps only the last roll.
			_BlockType = Random.Range(0,13);
			if(GameObject.Find("PlayerManager").GetComponent<PlayerMovment>()._TimeCountSpeed <= 20)
			{
				if(_BlockType >= 0 && _BlockType < 10)
				{
					GameObject getBlock;
					getBlock = Instantiate(_NormalBlock_Prefab,Vector3.zero,Quaternion.identity);
					// Parenting first lets the local scale, rotation and position below place the
					// block exactly on its spawn point.
					getBlock.transform.SetParent(item.transform);	
					getBlock.transform.localScale = new Vector3(1,1f,1);
					getBlock.transform.localRotation = new Quaternion(0,0,0,0);		
					getBlock.transform.localPosition = new Vector3(0,0,0);
					_BlockSet.Add(getBlock);			
				}
				else if(_BlockType >= 10 && _BlockType < 12)
				{
					GameObject getBlock;
					getBlock = Instantiate(_LineBlock_Prefab,Vector3.zero,Quaternion.identity);
					getBlock.transform.SetParent(item.transform);	
					getBlock.transform.localScale = new Vector3(1,1f,1);
					getBlock.transform.localRotation = new Quaternion(0,0,0,0);		
					getBlock.transform.localPosition = new Vector3(0,0,0);
					_BlockSet.Add(getBlock);			
				}
				else if(_BlockType >= 12 && _BlockType < 13)
				{
					GameObject getBlock;
					getBlock = Instantiate(_CapBlock_Prefab,Vector3.zero,Quaternion.identity);
					getBlock.transform.SetParent(item.transform);	
					// The cap block uses its own scale and sets a world rotation, unlike the local
					// rotation used for the other types.
					getBlock.transform.localScale = new Vector3(0.320624f,0.06637092f,0.320624f);
					getBlock.transform.rotation = new Quaternion(90,0,0,0);		
					getBlock.transform.localPosition = new Vector3(0,0,0);
					_BlockSet.Add(getBlock);						
				}
			}
			else
			{
				if(_BlockType >= 0 && _BlockType < 11)
				{
					GameObject getBlock;
					getBlock = Instantiate(_NormalBlock_Prefab,Vector3.zero,Quaternion.identity);
					getBlock.transform.SetParent(item.transform);	
					getBlock.transform.localScale = new Vector3(1,1f,1);
					getBlock.transform.localRotation = new Quaternion(0,0,0,0);		
					getBlock.transform.localPosition = new Vector3(0,0,0);
					_BlockSet.Add(getBlock);			
				}
				else if(_BlockType >= 11 && _BlockType < 12)
				{
					GameObject getBlock;
					getBlock = Instantiate(_LineBlock_Prefab,Vector3.zero,Quaternion.identity);
					getBlock.transform.SetParent(item.transform);	
					getBlock.transform.localScale = new Vector3(1,1f,1);
					getBlock.transform.localRotation = new Quaternion(0,0,0,0);		
					getBlock.transform.localPosition = new Vector3(0,0,0);
					_BlockSet.Add(getBlock);			
				}
				else if(_BlockType >= 12 && _BlockType < 13)
				{
					GameObject getBlock;
					getBlock = Instantiate(_CapBlock_Prefab,Vector3.zero,Quaternion.identity);
					getBlock.transform.SetParent(item.transform);	
					getBlock.transform.localScale = new Vector3(0.320624f,0.06637092f,0.320624f);
					getBlock.transform.rotation = new Quaternion(90,0,0,0);		
					getBlock.transform.localPosition = new Vector3(0,0,0);
					_BlockSet.Add(getBlock);						
				}
			}	 			
		}		
    }

    public void _ResetPosition()
    {
        // The whole object moves first, then re-rolls so the relocated row gets fresh blocks.
        transform.position = _ResetPositionObj.transform.position;
        RandomBlockType();
    }
}
