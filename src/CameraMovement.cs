using UnityEngine;

/// <summary>
/// The hook game's camera: keeps a fixed offset from the local player, whom SceneManager_hook sets
/// as hero on each spawn and respawn. While the hero is gone (destroyed, waiting to respawn) the
/// camera stays where it is.
/// </summary>
public class CameraMovement : MonoBehaviour
{
	public GameObject hero;

	public Vector3 offset;

	private void LateUpdate()
	{
		if (hero)
		{
			base.transform.position = hero.transform.position + offset;
		}
	}
}
