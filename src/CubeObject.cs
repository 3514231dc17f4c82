/*
 * Moves each spawned track piece. While it is no more than 650 units ahead of the player, it eases
 * toward realPosition and scales cubeParent toward realSize. Once the player is 170 units past it
 * (counting OffSet_Z), it slides toward -z for two seconds and then destroys itself, taking
 * countSize off the shared TotalCount.
 */
using UnityEngine;

public class CubeObject : MonoBehaviour {

	public static int TotalCount = 0;
	
	public Vector3 realPosition; 
	Vector3 speed;
	
	float coolTime = 2;
	public GameObject gold;
	public GameObject poison;

	public int countSize;

	public GameObject cubeParent;
	Vector3 realSize;

	// Use this for initialization

	void Awake()
	{
		speed = 10 * new Vector3(0,0,-1);
	}

	void Update () {
		if(coolTime <0)
		{
			DestroyObject(this.gameObject);
			return;
		}
		Vector3 dist = PlayerMovement.PlayerPosition - this.transform.localPosition;
		if(dist.z + PlayerMovement.OffSet_Z > 170)
		{
			this.transform.localPosition += Time.deltaTime * 300 * speed;
			coolTime -= Time.deltaTime;
		}
		else if(dist.z > -650)
		{
			// Exponential easing covers 3*deltaTime of the remaining gap each frame, about 5% per
			// frame at 60 fps.
			this.transform.localPosition += Time.deltaTime * 3 * (realPosition - this.transform.localPosition);
			cubeParent.transform.localScale += Time.deltaTime * 1 * (realSize - cubeParent.transform.localScale);
		}
	}
	void OnDestroy()
	{
		TotalCount -= countSize;
	}

	public void Init()
	{
		realSize = Vector3.zero;
	}

	public void Init(Vector3 _size, Vector3 _offset) 
	{
		cubeParent.transform.localPosition = _offset;

		foreach(Transform tmp in cubeParent.transform)
		{
			tmp.transform.localPosition = -_offset;
		}
	
		realSize = _size;
	}

	public bool InitGold()
	{
		// Half of all calls add nothing. Of the rest, 1 in 8 gets poison and returns true; the
		// others get gold at a random quarter-turn and return false.
		if(Random.Range(0,100) < 50)
		{
			return false;
			
		}

		if(Random.Range(0,8) == 0)
		{
			poison.gameObject.SetActive(true);
			poison.transform.localEulerAngles = new Vector3(0,0,90 * Random.Range(0,100));
			return true;
		}
		else
		{
			gold.gameObject.SetActive(true);
			int dir = Random.Range(0,100) % 4;
			gold.transform.localEulerAngles = new Vector3(0,0,90 * dir);
			return false;
		}
	}

	public static CubeObject Instantiate(CubeObject obj)
	{
		CubeObject tmp = UnityEngine.Object.Instantiate(obj) as CubeObject;
		tmp.transform.parent = obj.transform.parent;
		tmp.transform.localPosition = obj.transform.localPosition;
		tmp.transform.localScale = obj.transform.localScale;
		tmp.gameObject.SetActive(true);

		return tmp;
	}
}
