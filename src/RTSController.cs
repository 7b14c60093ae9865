using UnityEngine;
using System.Collections;

/// <summary>
/// The battle's controller on _Scripts: it brings in the hero chosen in the menu, starts the level
/// and turns the taps that TouchFliter lets through into the hero's orders.
/// </summary>
public class RTSController : MonoBehaviour {

	public enum ControlState { Normal, Heal, Cast, AreaCast };

	// The scene's heroes, inactive, indexed by Hero.id.
	public PlayerController[] heroes;
	public Transform blood1, blood2, blood3;
	public Transform greenBlood1, greenBlood2, greenBlood3;
	public AudioClip bossMusic;
	// A screen-wide tint that the big skills and the hero's death flash.
	public UITexture tint;

	PlayerController player;
	ControlState state = ControlState.Normal;

	void Start () {
		Hero hero = HeroData_Global.hero;
		player = heroes[hero.id];
		// Awake turns these into the current values, so they are set while the hero is inactive.
		player.maxLife = hero.GetCurrentLife();
		player.baseDamage = hero.GetCurrentDamage();
		player.baseShield = hero.GetCurrentShield();
		player.transform.position = GameObject.Find("_PlayerSpawnPoint").transform.position;
		player.gameObject.SetActive(true);
		GameObject.Find("_PlayerSpawn").GetComponent<AllySpawner>().Begin();
		GameObject.Find("Level_logic").GetComponent<Level_logic>().Begin();
	}

	void OnEnable () {
		FingerGestures.OnFingerTap += OnTap;
	}

	void OnDisable () {
		FingerGestures.OnFingerTap -= OnTap;
	}

	public PlayerController GetPlayer () {
		return player;
	}

	/// <summary>
	/// Hits on layer 16 are enemies' and on 15 friends' hit colliders, whose parent is the unit;
	/// pickups are on 14 and the ground on 9.
	/// </summary>
	void OnTap (int fingerIndex, Vector2 pos) {
		RaycastHit hit;
		if (!Physics.Raycast(Camera.main.ScreenPointToRay(pos), out hit, 1000f, (1 << 9) + (1 << 14) + (1 << 15) + (1 << 16)))
			return;
		Transform t = hit.collider.transform;
		Transform enemy = t.gameObject.layer == 16 ? t.parent : null;
		switch (state) {
		case ControlState.Heal:
			player.SetHealTarget(t.gameObject.layer == 15 ? t.parent : null);
			break;
		case ControlState.Cast:
			player.SetCastTarget(enemy, hit.point);
			break;
		case ControlState.AreaCast:
			player.SetCastArea(enemy, hit.point);
			break;
		default:
			ItemCollider item = t.GetComponent<ItemCollider>();
			if (item)
				item.Collect();
			else if (enemy)
				player.SetAttackTarget1(enemy);
			else
				player.MoveTo(hit.point);
			return;
		}
		ExitCastMode();
	}

	/// <summary>
	/// The way back to a menu screen, for the pause, win and failure panels' buttons. The objects the
	/// menu kept for the battle go first, so the menu loads its level and pools afresh.
	/// </summary>
	public void ToMenu (GotoType type) {
		foreach (string kept in new string[] { "_EnemyPool", "_EnemySpawn", "_PlayerPool", "_PlayerSpawn", "Level_logic" })
			Destroy(GameObject.Find(kept));
		TransformControl.Instance.TransformScene(type, "Menu");
	}

	public void ToHero () {
		ToMenu(GotoType.hero);
	}

	public void ToBarrack () {
		ToMenu(GotoType.barrack);
	}

	public void ToNextSet () {
		ToMenu(GotoType.nextSet);
	}

	public void CastMode (ControlState s) {
		state = s;
	}

	public void ExitCastMode () {
		if (state != ControlState.Normal) {
			state = ControlState.Normal;
			player.SetCastCancel();
		}
	}

	public void PlayBossMusic () {
		AudioSource music = Camera.main.GetComponent<AudioSource>();
		music.clip = bossMusic;
		music.Play();
	}

	public void CameraRed () {
		StartCoroutine(Tint(new Color(1f, 0f, 0f, 0.5f)));
	}

	public void CameraYellow () {
		StartCoroutine(Tint(new Color(1f, 1f, 0f, 0.5f)));
	}

	public void CameraBlack () {
		StartCoroutine(Tint(new Color(0f, 0f, 0f, 0.5f)));
	}

	public void CameraBlue () {
		StartCoroutine(Tint(new Color(0f, 0f, 1f, 0.5f)));
	}

	IEnumerator Tint (Color c) {
		tint.color = c;
		yield return new WaitForSeconds(0.5f);
		tint.color = new Color(c.r, c.g, c.b, 0f);
	}

	/// <summary>
	/// Started by name by the ranger's rapid fire: the camera closes in on pos, turned towards it,
	/// and goes back to its place.
	/// </summary>
	IEnumerator CameraToAndRotate (Vector3 pos) {
		Transform cam = Camera.main.transform;
		Vector3 from = cam.position;
		Vector3 localPos = cam.localPosition;
		Quaternion localRot = cam.localRotation;
		for (float f = 0f; f < 1f; f += Time.deltaTime * 2f) {
			cam.position = Vector3.Lerp(from, Vector3.Lerp(from, pos, 0.5f), f);
			cam.LookAt(pos);
			yield return null;
		}
		yield return new WaitForSeconds(0.5f);
		cam.localPosition = localPos;
		cam.localRotation = localRot;
	}
}
