/*
 * Runs one character, either human or bot: it moves the character, aims and fires a hook, and
 * reacts when an opponent's hook hits it. StartSettings must run before Update, because it fills
 * rb, animator, GM and HookAim. A human gets a visible aim object from GM; a bot gets an empty one
 * plus the team's pivot waypoints. Once doHook is set, Update spawns a single hook that stays out
 * until EndHook clears the latch. A hit from another team's hook either starts the respawn timer
 * or leaves a DeathPlayerPoint behind.
 */
using CnControls;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Controll : MonoBehaviour
{
	public bool Bot;

	public int team;

	public GameObject skinModel;

	public GameObject Hook;

	public float hookSpeed;

	public float speed;

	public float hookAimSpeed;

	public GameObject nameText;

	[HideInInspector]
	public bool doHook;

	/// <summary>
	/// Zero sends a death down the respawn-timer path; any other value is handed to the
	/// DeathPlayerPoint that respawns it.
	/// </summary>
	public int num;

	public string names;

	private GameObject HookCur;

	private GameObject HookAim;

	private Rigidbody rb;

	private Animator animator;

	/// <summary>
	/// Latch that keeps each doHook to one spawned hook; only EndHook resets it.
	/// </summary>
	private bool onceHook;

	private GameManager_hook GM;

	private float hookAngle;

	/// <summary>
	/// Multiplier on the aim-turn speed: 1 for humans, 0.3 for bots.
	/// </summary>
	private float botRotate;

	private GameObject[] pivots;

	private float timerMove;

	private float timerHook;

	private GameObject targeMove;

	private float tagTimer;

	private float voiceTimer;

	private void Start()
	{
		voiceTimer = 2f;
	}

	/// <summary>
	/// Reads Bot, team and names, so the caller sets those first. A bot's first shot comes after
	/// 1.7–8.2 s, or after 2.5–9.2 s on team 1.
	/// </summary>
	public void StartSettings()
	{
		rb = GetComponent<Rigidbody>();
		animator = skinModel.GetComponent<Animator>();
		GM = GameObject.Find("GameManager").GetComponent<GameManager_hook>();
		if (!Bot)
		{
			HookAim = Object.Instantiate(GM.HookAim, base.transform.position, base.transform.rotation);
			rb.mass = 100f;
			botRotate = 1f;
		}
		if (Bot)
		{
			HookAim = new GameObject("fakeAim");
			pivots = GameObject.FindGameObjectsWithTag("Pivot" + team);
			botRotate = 0.3f;
			timerHook = Random.Range(1.7f, 8.2f);
			if (team == 1)
			{
				timerHook = Random.Range(2.5f, 9.2f);
			}
		}
		nameText.GetComponent<textName>().StartText(base.gameObject);
		foreach (Transform item in nameText.transform)
		{
			item.GetComponent<TextMesh>().text = names;
		}
	}

	private void Update()
	{
		// OnTriggerEnter needs the "Player" tag, so a fresh character can't be hooked for its
		// first 1.5 s; -9999 stops the retag repeating.
		tagTimer += Time.deltaTime;
		if (tagTimer > 1.5f)
		{
			base.tag = "Player";
			tagTimer = -9999f;
		}
		voiceTimer -= Time.deltaTime;
		// After 2 s and then every 7 s, a human in "game" plays one of voice1..voice9, since the
		// integer Range excludes 10.
		if (!Bot && voiceTimer < 0f && Application.loadedLevelName == "game")
		{
			voiceTimer = 7f;
			GameObject.Find("voice" + Random.Range(1, 10)).GetComponent<AudioSource>().Play();
		}
		// Moves only while the pointer is held and the stick is off center; the ×100 makes
		// MovePlayer's clamping take effect.
		if (!Bot && Input.GetMouseButton(0) && (CnInputManager.GetAxis("Horizontal") != 0f || CnInputManager.GetAxis("Vertical") != 0f))
		{
			MovePlayer(new Vector2(CnInputManager.GetAxis("Horizontal"), CnInputManager.GetAxis("Vertical")) * 100f);
			animator.SetBool("RUN", true);
			if (!doHook)
			{
				// Lerp toward ±20 never overshoots, so hookAngle stays within [-20, 20]; the aim
				// yaw then eases toward it.
				if (CnInputManager.GetAxis("Horizontal") > 0f)
				{
					hookAngle = Mathf.Lerp(hookAngle, 20f, Time.deltaTime * hookAimSpeed);
					if (hookAngle > 20f)
					{
						hookAngle = 20f;
					}
				}
				if (CnInputManager.GetAxis("Horizontal") < 0f)
				{
					hookAngle = Mathf.Lerp(hookAngle, -20f, Time.deltaTime * hookAimSpeed);
					if (hookAngle < -20f)
					{
						hookAngle = -20f;
					}
				}
				float y = Mathf.LerpAngle(HookAim.transform.eulerAngles.y, hookAngle, Time.deltaTime * 10f * botRotate);
				HookAim.transform.eulerAngles = new Vector3(0f, y, 0f);
			}
		}
		if (!Bot && Input.GetMouseButtonUp(0))
		{
			doHook = true;
		}
		if (Bot)
		{
			timerMove -= Time.deltaTime;
			timerHook -= Time.deltaTime;
			if (timerMove < 0f)
			{
				// Holds a random pivot of its own team for 0.3–4.2 s, or picks again once within 2
				// units of it.
				targeMove = pivots[Random.Range(0, pivots.Length)];
				timerMove = Random.Range(0.3f, 4.2f);
			}
			MovePlayer(new Vector2(targeMove.transform.position.x - base.transform.position.x, targeMove.transform.position.z - base.transform.position.z) * 100f);
			animator.SetBool("RUN", true);
			if (Vector3.Distance(base.transform.position, targeMove.transform.position) < 2f)
			{
				timerMove = -1f;
			}
			// Team 1 fires at a yaw of -20..19 and team 2 at 160..199, facing opposite ways; 999
			// parks the timer until EndHook resets it.
			if (timerHook < 0f)
			{
				if (team == 1)
				{
					HookAim.transform.eulerAngles = new Vector3(0f, Random.Range(-20, 20), 0f);
				}
				if (team == 2)
				{
					HookAim.transform.eulerAngles = new Vector3(0f, Random.Range(160, 200), 0f);
				}
				doHook = true;
				timerHook = 999f;
			}
		}
		if (!doHook || !animator || onceHook)
		{
			return;
		}
		onceHook = true;
		// The hook starts at the body with the aim's rotation, and the body turns to face it. The
		// aim is dropped 999 units and stays there because MovePlayer stops tracking it while
		// doHook holds.
		HookCur = Object.Instantiate(Hook, base.transform.position, HookAim.transform.rotation);
		HookCur.GetComponent<OnHook>().speed = hookSpeed;
		HookCur.GetComponent<OnHook>().StartHook(team);
		HookCur.GetComponent<OnHook>().Player = base.gameObject;
		base.transform.eulerAngles = HookAim.transform.eulerAngles;
		hookAngle = 0f;
		HookAim.transform.eulerAngles = new Vector3(0f, hookAngle, 0f);
		HookAim.transform.position -= Vector3.up * 999f;
		if (!Bot)
		{
			HookCur.GetComponent<AudioSource>().Play();
		}
	}

	/// <summary>
	/// Resets the latch so the next doHook fires, and restarts the bot timer at 2.3–9.2 s.
	/// </summary>
	public void EndHook()
	{
		doHook = false;
		onceHook = false;
		Object.Destroy(HookCur);
		animator.SetBool("RUN", false);
		animator.SetBool("HOOK", false);
		timerHook = Random.Range(2.3f, 9.2f);
		Object.Instantiate(GM.Effects[0], base.transform.position + new Vector3(0f, 4f, -2f), base.transform.rotation);
	}

	public void SetScore()
	{
		GameObject.Find("SceneManager").GetComponent<SceneManager_hook>().SetNewScore(num, base.gameObject, Bot);
		GM.coinsHooked.GetComponent<AudioSource>().PlayOneShot(GM.ok);
	}

	/// <summary>
	/// Any component beyond ±1 is scaled so both fit in [-1, 1] with their ratio kept. Example:
	/// (300, 150) becomes (1, 0.5), a heading of about 63.4°. Speed is constant; the input sets
	/// only the heading.
	/// </summary>
	public void MovePlayer(Vector2 move)
	{
		float x = move.x;
		float z = move.y;
		float scale = 1f / x;
		if (x > 1f || x < -1f)
		{
			x *= Mathf.Abs(scale);
			z *= Mathf.Abs(scale);
		}
		if (z > 1f || z < -1f)
		{
			scale = 1f / z;
			x *= Mathf.Abs(scale);
			z *= Mathf.Abs(scale);
		}
		move = new Vector2(x, z);
		float y = Mathf.Atan2(move.x, move.y) * 57.29578f;
		float y2 = Mathf.LerpAngle(base.transform.eulerAngles.y, y, Time.deltaTime * 10f);
		base.transform.eulerAngles = new Vector3(0f, y2, 0f);
		base.transform.Translate(Vector3.forward * speed * Time.deltaTime);
		// The aim follows the body except while a hook is out.
		if (HookAim && !doHook)
		{
			HookAim.transform.position = base.transform.position;
		}
	}

	/// <summary>
	/// Acts only when this object is tagged Player and the collider is tagged Hook with a name
	/// other than "team"+team, so the character's own team's hooks are ignored. It tells the hook's
	/// parent OnHook what it caught, then clears this character's own hook and aim.
	/// </summary>
	private void OnTriggerEnter(Collider col)
	{
		if (!(base.gameObject.tag == "Player") || !(col.gameObject.tag == "Hook") || !(col.gameObject.name != "team" + team))
		{
			return;
		}
		col.gameObject.GetComponent<AudioSource>().Play();
		if (num == 0)
		{
			GameObject.Find("textRespawn").GetComponent<textRespawn>().show = true;
			GameObject.Find("SceneManager").GetComponent<SceneManager_hook>().RespawnTimer();
		}
		else
		{
			Object.Instantiate(GM.DeathPlayerPoint, base.transform.position, base.transform.rotation).GetComponent<DeathPlayerPoint>().num = num;
		}
		col.gameObject.transform.parent.GetComponent<OnHook>().HookCatch(base.gameObject);
		if (HookCur)
		{
			HookCur.GetComponent<OnHook>().ClearHook();
		}
		if (HookAim)
		{
			Object.Destroy(HookAim);
		}
		Object.Instantiate(GM.Effects[1], base.transform).transform.localPosition += Vector3.up;
	}
}
