/*
 * Builds the track ahead of the player and keeps it filled. Awake resets the shared
 * CubeObject.TotalCount, Start lays down 25 steps, and Update adds one step each frame while the
 * count is below 25. Each step clones a path cube at grid (_x,_y,_z)*100. It then either counts
 * down the gap held in state or rolls for side obstacles cloned from baseObject[1], which restart
 * that gap.
 */
using UnityEngine;

public class CubeCreator : MonoBehaviour {

	int _x, _y, _z;
	int _index;
	
	int randMax = 15;
	int heightMax = 5;
	int length = 2;
	
	int state;
	int cnt;
	int bonusCnt;
	
	int[] heightArr;
	public CubeObject[] baseObject;
	public ShopMananger shopManager;

	static int playCnt = 0;
	void Awake()
	{
		heightArr = new int[] {1,1,2,2,2,3,3,3,4,4,5,5};
		// The counter is static, so it outlives a scene reload and has to be zeroed here.
		CubeObject.TotalCount = 0;
		playCnt ++;
	}
	// Use this for initialization
	void Start () {

		InitCreator();
		shopManager.SetItem(PlayerInfo.GetLastSelectedKey());
	}
	
	// Update is called once per frame
	void Update () {
		if(CubeObject.TotalCount < 25)
		{
			AddCube();
		}
	}
	
	void InitCreator()
	{
		baseObject[0].gameObject.SetActive(false);
		baseObject[1].gameObject.SetActive(false);

		for(int i = 0 ; i < 25 ; i++)
		{
			AddCube();
		}
	}
	
	void AddCube()
	{
		cnt ++;
		
		CubeObject.TotalCount ++;

		CubeObject obj = CubeObject.Instantiate(baseObject[0]);
		Vector3 position = new Vector3(_x, _y, _z) * 100;
		obj.transform.localPosition = position;
		obj.realPosition = position;
		obj.Init();

		if(state > 0 || cnt < 10)
		{
			// On the last gap step (state 1 when length is 2), InitGold returns true only for
			// poison. A poisoned cube then gets one extra plain cube straight after it, which
			// costs an extra _z step.
			if(state == length - 1)
			{
				if(obj.InitGold())
				{
					cnt ++;

					CubeObject.TotalCount ++;
					
					CubeObject tmp = CubeObject.Instantiate(baseObject[0]);
					
					_z ++;
					position = new Vector3(_x, _y, _z) * 100;
					tmp.transform.localPosition = position;
					tmp.realPosition = position;
					tmp.Init();
				}
			}
			state --;
			_z ++;
		}
		else
		{
			// randMax stays 12 until cnt passes 460 (35 - 460*0.05 = 12). After that it shrinks,
			// so at cnt 500 each side's chance of 5 in randMax rises from 5/12 to 5/10.
			randMax = Mathf.Min(12, (int) (35 - cnt* 0.05f));

			bonusCnt ++;
			int id = 0;
			// bonusCnt % 4 picks one side to force each step: 1 forces x-1, 2 forces x+1, 3 forces
			// y-1 and 0 forces y+1. It also blocks the roll for the next side in that order, so
			// every step gets at least one obstacle.
			if(Random.Range(0,randMax) < 5 && bonusCnt % 4 != 0 || bonusCnt%4 == 1)
			{
				state = length;
				id++;
				int height = heightArr[Random.Range(0,heightArr.Length)];
				int pos = Random.Range(0,2);
				CubeObject tmp = CubeObject.Instantiate(baseObject[1]);
				tmp.transform.localPosition = new Vector3(_x, _y, _z + pos) * 100;
				// The clone starts on the path cell, and CubeObject eases it one cell sideways to
				// realPosition. pos shifts it 0 or 1 cell forward.
				tmp.realPosition = new Vector3(_x - 1, _y, _z + pos) * 100;
				// The bar scales to height cells along x. The 0.5 offset pins its side that faces
				// the path, so it grows outward.
				tmp.Init(new Vector3(height, 1, 1), new Vector3(0.5f, 0, 0));
			}
			if(Random.Range(0,randMax) < 5 && bonusCnt % 4 != 1 || bonusCnt%4 == 2)
			{
				id++;
				state = length;
				int height = heightArr[Random.Range(0,heightArr.Length)];
				int pos = Random.Range(0,2);
				CubeObject tmp = CubeObject.Instantiate(baseObject[1]);
				tmp.transform.localPosition = new Vector3(_x, _y, _z + pos) * 100;
				tmp.realPosition = new Vector3(_x + 1, _y, _z + pos) * 100;
				tmp.Init(new Vector3(height, 1, 1), new Vector3(-0.5f, 0, 0));
			}
			if(Random.Range(0,randMax) < 5 && bonusCnt % 4 != 2 || bonusCnt%4 == 3)
			{
				id++;
				state = length;
				int height = heightArr[Random.Range(0,heightArr.Length)];
				int pos = Random.Range(0,2);
				CubeObject tmp = CubeObject.Instantiate(baseObject[1]);
				tmp.transform.localPosition = new Vector3(_x, _y, _z + pos) * 100;
				tmp.realPosition = new Vector3(_x, _y - 1, _z + pos) * 100;
				tmp.Init(new Vector3(1, height, 1), new Vector3(0, 0.5f, 0));
			}
			if(Random.Range(0,randMax) < 5 && bonusCnt % 4 != 3 || bonusCnt%4 == 0)
			{
				id++;
				state = length;
				int height = heightArr[Random.Range(0,heightArr.Length)];
				int pos = Random.Range(0,2);
				CubeObject tmp = CubeObject.Instantiate(baseObject[1]);
				tmp.transform.localPosition = new Vector3(_x, _y, _z + pos) * 100;
				tmp.realPosition = new Vector3(_x, _y + 1, _z + pos) * 100;
				tmp.Init(new Vector3(1, height, 1), new Vector3(0, -0.5f, 0));
			}
			
			if(id == 0)
			{
				obj.InitGold();
			}
			_z ++;
		}

	}
}
