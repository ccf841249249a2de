/*
 * Waits three seconds, then asks SceneManager_hook to respawn player num and destroys itself.
 */
using UnityEngine;

public class DeathPlayerPoint : MonoBehaviour
{
	public int num;

	private float timer;

	private void Start()
	{
	}

	private void Update()
	{
		timer += Time.deltaTime;
		if (timer > 3f)
		{
			GameObject.Find("SceneManager").GetComponent<SceneManager_hook>().RespawnPlayer(num);
			Object.Destroy(base.gameObject);
		}
	}
}
