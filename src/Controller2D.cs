/*
 * Drives one fighter in a side-scrolling battle: Awake builds its stats from PlayerPrefs by role,
 * then a coroutine loop moves it forward toward the enemy, knocks it back, waits and moves it
 * forward again. Trigger hits from enemies start attacks, and hits from damage zones lower its HP,
 * which is then pushed into the shared GameManager bars for its battleId slot. At zero HP it plays
 * a death sequence, decrements the hero count, retreats, and shows the retry screen once no heroes
 * remain. Skill() freezes time briefly, plays a cut-in and fires a skill bullet while normal
 * attacks are blocked.
 */
using UnityEngine;
using System.Collections;

public class Controller2D : MonoBehaviour
{

	/// <summary>
	/// Level read from PlayerPrefs in Awake and clamped there to 1..40; an unset key reads as 0 and
	/// becomes 1.
	/// </summary>
	public int lv_st = 1;

	private LevelControl levelControl;
	private GameManager gman;
	private SpawnPlayers spawnP;
	private Enemy emy;
	private UIControl uiControl;

	private Animator m_Anim;
	/// <summary>
	/// Role flags read in Awake: soldier takes stats from the Soldier keys and forces battleId 3,
	/// po adds the Po bonus keys, and girl never walks and spends MP on skills. A unit with neither
	/// soldier nor po uses the plain per-character keys.
	/// </summary>
	public bool soldier;
	public bool girl;//girl
	public bool po;//po

	/// <summary>
	/// Suffix of the per-character PlayerPrefs keys and index into gman.cutIn for the skill cut-in.
	/// </summary>
	public int charID;
	public int att_St;//Strength
	public int dfc_St;
	public float hp_St;
	public float current_HP;

	public int exp_St;
	public int maxExp_St;

	public int bonus_Att = 0;
	public int bonus_Dfc = 0;
	public float bonus_Hp = 0;

	public float speed_St;

	public int weapon_Att;
	public int Armor_Dfc;
	//skillに関する
	public int girlMp;
	public int girlMaxMp;
	public GameObject levelUp;
	public float SkillTime;
	public GameObject bullet;
	public GameObject skillBullet;
	public Transform atPoint;
	//sound
	public AudioClip[] attackSound;
	public AudioClip weaponSound;
	public AudioClip[] damageSound;
	public AudioClip skillSound;
	public AudioSource att;
	public AudioSource Wea;

	/// <summary>
	/// Gate for Attack(): SkillAttack clears it for the length of a skill and death clears it for
	/// good, so attack animations and bullets stop.
	/// </summary>
	public bool attack;
	public float attakRate;
	private float coolDown;
	private float distance;

	/// <summary>
	/// Slot 0..3 used to pick the GameManager HP bar, skill-disable and life-back calls, spawn
	/// places and bullet name; slot 3 is the soldier.
	/// </summary>
	public int battleId;

	private Vector2 currentRandomPos;
	/// <summary>
	/// Coroutine handles kept so a new knockback can stop the running one and the forward move
	/// before starting again.
	/// </summary>
	private Coroutine waitStart_coroutine;
	private Coroutine back_coroutine;
	private Coroutine move_coroutine;
	private Coroutine attack_coroutine;
	private Coroutine knuck_coroutine;

	private float moveX;//流す数値調整

	public GameObject damageNum;
	public TextMesh damageMeta;
	public int getDamage;
	public Transform damagePosition;
	/// <summary>
	/// Parallel speech-bubble arrays (Korean, English, Japanese); TextBox and TextBoxClose index
	/// all three with the same index, so each must be at least as long as texTex.
	/// </summary>
	public GameObject[] texTex;
	public GameObject[] texTex_En;
	public GameObject[] texTex_Jp;

	/// <summary>
	/// Set on the first death so gman.heroNum is decremented only once per unit.
	/// </summary>
	bool die;

	/// <summary>
	/// Looks up the scene managers by object name, which must exist before this runs, then computes
	/// attack, defence and HP for the role. Non-girl units start the movement loop after a 2 s
	/// delay.
	/// </summary>
	void Awake ()
	{//SpawnPlayersスクリプトを参照させる
		spawnP = GameObject.Find ("SpawnPlayers").GetComponent<SpawnPlayers> ();
		//LevelControl
		levelControl = GameObject.Find ("LevelControl").GetComponent<LevelControl> ();
		//Ui
		uiControl = GameObject.Find ("UI").GetComponent<UIControl> ();
		//Game Manager
		gman = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		//Animatorを実装
		m_Anim = GetComponent<Animator> ();
		//攻撃出来る状態★
		attack = true;
		//die
		die = false;
		//Status
		if (PlayerPrefs.GetInt ("BuffAll") >= 1) {
			// Doubles whatever bonus is set on the component (a zero bonus stays zero) and adds a
			// flat 50 HP.
			bonus_Att = bonus_Att + (bonus_Att);
			bonus_Dfc = bonus_Dfc + (bonus_Dfc);
			bonus_Hp = bonus_Hp + 50f;
		}

		//charID把握
		if (soldier == false && po == false) {
			exp_St = PlayerPrefs.GetInt ("CharLevelexp_" + charID);

			lv_st = PlayerPrefs.GetInt ("CharLevel_" + charID);
			if (lv_st == 0) {
				lv_st = 1;
			}
			if (lv_st >= 40) {
				lv_st = 40;
			}


			// A stored equipment level L gives L*10-10, and an unset key gives -10, clamped to 0.
			// Example: level 5, weapon level 3, no bonus: att_St = 5+1+0+20 = 26, and with BuffAll
			// hp_St = 50+50 = 100.
			weapon_Att = (PlayerPrefs.GetInt ("WeaponLV_" + charID) * 10) - 10;
			Armor_Dfc = (PlayerPrefs.GetInt ("ArmorLV_" + charID) * 10) - 10;
			if (weapon_Att < 1) {
				weapon_Att = 0;
			}
			if (Armor_Dfc < 1) {
				Armor_Dfc = 0;
			}

			//weapon
			att_St = lv_st + 1 + bonus_Att + weapon_Att;
			//Armor
			dfc_St = lv_st + 1 + bonus_Dfc + Armor_Dfc;
			//Hp
			hp_St = (lv_st * 10) + bonus_Hp;

			current_HP = hp_St;

		}

		// Same formulas as the plain branch, plus the PoAtt, PoDf and PoHp bonuses on top.
		if (po == true) {
			

			exp_St = PlayerPrefs.GetInt ("CharLevelexp_" + charID);

			lv_st = PlayerPrefs.GetInt ("CharLevel_" + charID);
			if (lv_st == 0) {
				lv_st = 1;
			}
			if (lv_st >= 40) {
				lv_st = 40;
			}


			

			weapon_Att = (PlayerPrefs.GetInt ("WeaponLV_" + charID) * 10) - 10;
			Armor_Dfc = (PlayerPrefs.GetInt ("ArmorLV_" + charID) * 10) - 10;
			if (weapon_Att < 1) {
				weapon_Att = 0;
			}
			if (Armor_Dfc < 1) {
				Armor_Dfc = 0;
			}

			//weapon
			att_St = lv_st + 1 + bonus_Att + weapon_Att + PlayerPrefs.GetInt ("PoAtt");
			//Armor
			dfc_St = lv_st + 1 + bonus_Dfc + Armor_Dfc + PlayerPrefs.GetInt ("PoDf");
			//Hp
			hp_St = (lv_st * 10) + bonus_Hp + PlayerPrefs.GetInt("PoHp");

			current_HP = hp_St;
		}


		// Soldier stats come straight from the Soldier* and So* keys; the clamped level is stored
		// but not used in these formulas.
		if (soldier == true) {
			battleId = 3;

			lv_st = PlayerPrefs.GetInt ("SoldierTotalLevel");
			if (lv_st == 0) {
				lv_st = 1;
			}
			if (lv_st >= 40) {
				lv_st = 40;
			}


			att_St = PlayerPrefs.GetInt ("SoldierAtt") + 1 + PlayerPrefs.GetInt("SoAtt");
			dfc_St = PlayerPrefs.GetInt ("SoldierDfc") + 1 + PlayerPrefs.GetInt("SoDf");
			hp_St = PlayerPrefs.GetInt ("SoldierHp") + PlayerPrefs.GetInt("SoHp");
			// Soldier HP has a floor of 50, so a fresh save still gives a fighting unit.
			if (hp_St < 50) {
				hp_St = 50;
			}
			current_HP = hp_St;
		}

		if (girl == false) {
			waitStart_coroutine = StartCoroutine (WaitStart ());
		}

		if (girl == true) {
			// Max MP has a floor of 100, and the raised value is written back to PlayerPrefs.
			girlMp = PlayerPrefs.GetInt ("GirlMaxMp");
			if(girlMp < 100){
				PlayerPrefs.SetInt("GirlMaxMp" , 100);
				girlMp = 100;
			}
			girlMaxMp = girlMp;
		}

		gman.HpBarFound ();





	}


	/// <summary>
	/// One attack cycle: swing, wait attakRate, re-arm, then cancel any running knockback or
	/// forward move and start a fresh knockback, which leads back into MoveChar.
	/// </summary>
	private IEnumerator AttackEnenmy ()
	{//攻撃
		Attack ();//攻撃させる章
		//小休止
		yield return new WaitForSeconds (attakRate);
		//攻撃できる状態
		attack = true;

		if (knuck_coroutine != null) StopCoroutine (knuck_coroutine);
		if (move_coroutine != null) StopCoroutine (move_coroutine);
		knuck_coroutine = StartCoroutine (KnuckBack ());
	}

	private void Attack ()
	{
		// Random.Range with ints excludes the upper bound, so the pattern is Attack1..Attack4;
		// Attack4 plays the animation and sounds without a bullet.
		if (attack == true) {
			//攻撃に合わせてAnimator実装
			string attackPattern = string.Format ("Attack{0}", Random.Range (1, 5));
			m_Anim.Play (attackPattern);
			//sound
			att.clip = attackSound [Random.Range (0, attackSound.Length)];
			att.Play ();
			Wea.clip = weaponSound;
			Wea.Play ();

			if (attackPattern != "Attack4" && attackPattern != "Attack5") { //Attack4or5の時は攻撃しない設定
				BulletAttack ();
			} else if (attackPattern == "Attack4" || attackPattern == "Attack5") {
				return;
			}

		} 
	}

	private void BulletAttack ()
	{
		// The bullet is parented to atPoint and pushed along its forward axis scaled by distance.
		GameObject attackGo = Instantiate (bullet, atPoint.transform.position, atPoint.transform.rotation);
		attackGo.transform.SetParent (atPoint);
		attackGo.GetComponent<Rigidbody2D> ().AddForce (atPoint.transform.forward * distance);
		attackGo.transform.localScale = new Vector3 (1f, 1f, 1f);
		attackGo.GetComponent<Renderer> ().sortingOrder = 5;

		


		// The name carries the battleId slot; ids outside 0..3 keep the default clone name.
		if (battleId == 0) {
			attackGo.name = "P01_B";
		}

		if (battleId == 1) {
			attackGo.name = "P02_B";
		}

		if (battleId == 2) {
			attackGo.name = "P03_B";
		}

		if (battleId == 3) {
			attackGo.name = "S01_B";
		}
	}

	/// <summary>
	/// Handles the four tags independently: Enemy and Boss start an attack or, at no HP, a retreat;
	/// DamageZone halves HP; DamagePoint may deal scaled damage and can kill.
	/// </summary>
	void OnTriggerEnter2D (Collider2D col)
	{
		gman.HpBarFound ();
		//trigger敵キャラ
		if (col.gameObject.tag == "Enemy") {
			// A unit already at zero HP that touches an enemy stops attacking and retreats instead
			// of fighting.
			if (current_HP <= 0) {
				gman.HpBarFound ();
				this.gameObject.GetComponent <Collider2D> ().enabled = false;
				StopCoroutine (attack_coroutine);
				back_coroutine = StartCoroutine (MoveBack ());
			}
			if (current_HP > 0) {
				gman.HpBarFound ();
				//テキストclose
				TextBoxClose ();
				//テキストboxを出す
				TextBox ();

				attack_coroutine = StartCoroutine (AttackEnenmy ());
			}
		}
		//trigger BossChar
		if (col.gameObject.tag == "Boss") {
			if (current_HP <= 0) {
				gman.HpBarFound ();
				this.gameObject.GetComponent <Collider2D> ().enabled = false;
				StopCoroutine (attack_coroutine);
				back_coroutine = StartCoroutine (MoveBack ());
			}
			if (current_HP > 0) {
				gman.HpBarFound ();
				//テキストclose
				TextBoxClose ();
				//テキストboxを出す
				TextBox ();


				attack_coroutine = StartCoroutine (AttackEnenmy ());
			}
		}
		//trigger 攻撃された時
		if (col.gameObject.tag == "DamageZone") {
			//攻撃された時、Damageアニメを流す
			m_Anim.Play ("Damage");
			// Halves the remaining HP. Example: 75 HP gives getDamage 37 (truncated) and leaves
			// 37.5. This branch has no death handling and only knocks back while HP stays
			// positive.
			getDamage = (int)(current_HP * 0.5f);
			current_HP -= (current_HP) * 0.5f;
			//ダメージの値を表示
			DamageNum ();
			//HPBarに反映
			if (battleId == 0) {
				// Mirrors HP into the GameManager slot for this battleId and redraws that bar.
				gman.army01_Hp = current_HP;
				gman.HpStatusBarArmy01 ();
			}
			if (battleId == 1) {
				gman.army02_Hp = current_HP;
				gman.HpStatusBarArmy02 ();
			}
			if (battleId == 2) {
				gman.army03_Hp = current_HP;
				gman.HpStatusBarArmy03 ();
			}
			if (battleId == 3) {
				gman.soldier_Hp = current_HP;
				gman.HpStatusBarSoldier ();
			}

			//hpが残っている時にはノックバックする
			if (current_HP > 0) {
				gman.HpBarFound ();
				//sound
				att.clip = damageSound [Random.Range (0, damageSound.Length)];
				att.Play ();

				if (knuck_coroutine != null) StopCoroutine (knuck_coroutine);
				if (move_coroutine != null) StopCoroutine (move_coroutine);
				knuck_coroutine = StartCoroutine (KnuckBack ());
			}
		}
		//trigger ダメージの範囲
		if (col.gameObject.tag == "DamagePoint") {
			// Only 40% of DamagePoint contacts deal damage; the rest do nothing.
			float ran = Random.Range (0f, 1f);//Random
			//ダメージの計算
			if (ran < 0.4f) {

				// Integer range, upper bound excluded. Example: boss 0, enemy 10, town 2, defence
				// 6 gives base 6 and damage 6..10; any result of 5 or less becomes 5.
				getDamage = Random.Range (gman.bossPlusDamage + gman.enemyPlusDamage + gman.townNum - dfc_St, gman.bossPlusDamage + gman.enemyPlusDamage + 5 + gman.townNum - dfc_St);
				if (getDamage <= 5) {
					getDamage = 5;
				}
				current_HP -= getDamage;
				//ダメージの値はランダムで表示させる
				DamageNum ();
				//HPBarに反映
				if (battleId == 0) {
					gman.army01_Hp = current_HP;
					gman.HpStatusBarArmy01 ();
				}
				if (battleId == 1) {
					gman.army02_Hp = current_HP;
					gman.HpStatusBarArmy02 ();
				}
				if (battleId == 2) {
					gman.army03_Hp = current_HP;
					gman.HpStatusBarArmy03 ();
				}
				if (battleId == 3) {
					gman.soldier_Hp = current_HP;
					gman.HpStatusBarSoldier ();
				}


				//現在のHPが0以下の時にはTownCharを倒した状態にする
				if (current_HP <= 0) {
					//小隊が撃破情報
					if (battleId == 0) {
						gman.Army01DisableSkill ();
					}
					if (battleId == 1) {
						gman.Army02DisableSkill ();
					}
					if (battleId == 2) {
						gman.Army03DisableSkill ();
					}
					if (battleId == 3) {
						gman.SoldierDisableSkill ();
					}

					// Clamps a negative count to 0 before the guarded decrement below.
					if (gman.heroNum < 0) {
						gman.heroNum = 0;
					}
					//小隊が撃破情報
					if (die == false) {
						gman.heroNum -= 1;
						die = true;
					}
					this.gameObject.GetComponent <Collider2D> ().enabled = false;
					attack = false;//attackしなくする
					current_HP = 0;
					//　その他情報							　　　　　　　　
					gman.HpBarFound ();
					m_Anim.Play ("Die");
					//sound
					att.clip = damageSound [Random.Range (0, damageSound.Length)];
					att.Play ();
					//spawnPlacePointうしろにいるpointを抹消する
					Transform deokaku = gman.spawnPoint [battleId].transform;
					// Destroy is deferred to the end of the frame, so childCount stays fixed
					// during the loop and every child of the spawn point is removed.
					for (int i = 0; i < deokaku.transform.childCount; i++) {
						Transform child = gman.spawnPoint [battleId].transform.GetChild (i);
						Destroy (child.gameObject);
					}

					back_coroutine = StartCoroutine (MoveBack ());
				}
				//TownCharのHPが0以下じゃない時
				if (current_HP > 0) {
					gman.HpBarFound ();

					//sound
					m_Anim.Play ("Damage");
					att.clip = damageSound [Random.Range (0, damageSound.Length)];
					att.Play ();

					if (knuck_coroutine != null) StopCoroutine (knuck_coroutine);
					if (move_coroutine != null) StopCoroutine (move_coroutine);
					knuck_coroutine = StartCoroutine (KnuckBack ());
				}


			}
		}			
	}

	private void DamageNum ()
	{//ダメージ の数値計算
		// Spawns the floating damage number under damagePosition, drawn above the speech bubbles
		// (order 8 over 7).
		GameObject getD = Instantiate (damageNum, damagePosition.transform.position, damagePosition.transform.rotation);
		getD.transform.SetParent (damagePosition);
		getD.transform.localScale = new Vector2 (0.04f, 0.04f);
		getD.GetComponent<Renderer> ().sortingOrder = 8;

		// The value is written to the damageMeta TextMesh set on this component, not looked up on
		// the new instance.
		damageMeta.text = getDamage.ToString ();
	}



	private IEnumerator KnuckBack ()
	{//knuckBack
		// Slides back to a random x between the spawn place and -0.2 (soldiers use -0.3..-0.2),
		// then after attakRate calls MoveChar, which closes the forward and back loop.
		if (current_HP > 0) {
			if (soldier == false) {
				Vector2 currentPos2 = new Vector2 (Random.Range (spawnP.playerSpawnPlace [battleId].transform.position.x, -0.2f), transform.position.y);
				float p = 0.0f;
				Vector2 currentPos = transform.position;

				while (p < 1.0f) {
					// Lerping from the current position with a growing p eases toward the target;
					// at 0.24 per second p reaches 1 after about 4.2 s.
					p += Time.deltaTime * 0.24f;
					transform.position = Vector2.Lerp (transform.position, currentPos2, p);
					yield return null;
				}
			}
			if (soldier == true) {

				Vector2 currentPos2 = new Vector2 (Random.Range (-0.2f, -0.3f), transform.position.y);
				float p = 0.0f;
				Vector2 currentPos = transform.position;

				while (p < 1.0f) {
					p += Time.deltaTime * 0.3f;
					transform.position = Vector2.Lerp (transform.position, currentPos2, p);
					yield return null;
				}
			}

			yield return new WaitForSeconds (attakRate);
			MoveChar ();
		}



	}

	void TextBox ()
	{
		// One random index is shared by all three language arrays.
		int ran = Random.Range (0, texTex.Length);
		float getRan = Random.Range (0f, 1f);
		//random123
		if (getRan < 0.2f) {
			//他の言語
			if (PlayerPrefs.GetInt ("SeletedEnglish") == 1) {
			
				texTex_En [ran].SetActive (true);
				texTex_En [ran].GetComponent<Renderer> ().sortingOrder = 7;
				texTex_En [ran].transform.GetChild (0).GetComponent<Renderer> ().sortingOrder = 8;//transform.GetChild(i):子供のTransformを取得
			}
			if (PlayerPrefs.GetInt ("SeletedJapanese") == 1) {
			
				texTex_Jp [ran].SetActive (true);
				texTex_Jp [ran].GetComponent<Renderer> ().sortingOrder = 7;
				texTex_Jp [ran].transform.GetChild (0).GetComponent<Renderer> ().sortingOrder = 8;//transform.GetChild(i):子供のTransformを取得
			}
			if (PlayerPrefs.GetInt ("SeletedKorean") == 1) {
				

				texTex [ran].SetActive (true);
				texTex [ran].GetComponent<Renderer> ().sortingOrder = 7;
				texTex [ran].transform.GetChild (0).GetComponent<Renderer> ().sortingOrder = 8;//transform.GetChild(i):子供のTransformを取得
			}
		}

		// Bubbles only open when getRan < 0.2, so for 0.4 and above this just clears any open
		// ones; between 0.2 and 0.4 nothing changes until the delayed close.
		if (getRan >= 0.4f) {
			TextBoxClose ();
		}

		// Every call schedules a close 1 s later, so a bubble shows for at most about a second.
		Invoke ("TextBoxClose", 1f);

	}

	void TextBoxClose ()
	{
		for (int i = 0; i < texTex.Length; i++) {
			texTex [i].SetActive (false);
			texTex_En [i].SetActive (false);
			texTex_Jp [i].SetActive (false);
		}
	}



	private IEnumerator MoveBack ()
	{//バック系統
		// After 1 s the unit slides off to x = -1 over about 2.5 s, removes the first child of its
		// spawn place, and reports the lost life for its slot.
		yield return new WaitForSeconds (1f);

		Vector2 currentPos2 = new Vector2 (-1f, transform.position.y);
		float p = 0.0f;
		Vector2 currentPos = transform.position;
		while (p < 1.0f) {
			p += Time.deltaTime * 0.4f;
			transform.position = Vector2.Lerp (transform.position, currentPos2, p);
			yield return null;
		}

		//Charが引いた時に、spawnPlacePointの後ろにいるキャラ（残骸）を消す
		if (soldier == false) {
			GameObject disableGameObject = spawnP.playerSpawnPlace [battleId].GetChild (0).gameObject;//destroy point
			Destroy (disableGameObject);
		}
		if (soldier == true) {
			GameObject disableGameObject = spawnP.soldierSpawnPlace [0].GetChild (0).gameObject;//destroy point
			Destroy (disableGameObject);
		}
		//生存数を1減らす
		if (battleId == 0) {
			gman.Army01LifeBack ();
		}

		if (battleId == 1) {
			gman.Army02LifeBack ();
		}

		if (battleId == 2) {
			gman.Army03LifeBack ();
		}

		if (battleId == 3) {
			gman.SlodierLifeBack ();
		}
		//ヒーロー数０になったら,敗北（リトライ）画面を出す
		if (gman.heroNum == 0) {
			// With no heroes left, the Girl-tagged object plays Die, the GameManager closes
			// everything and the retry screen opens.
			GameObject.FindGameObjectWithTag ("Girl").GetComponent <Animator> ().Play ("Die");
			gman.AllClosed ();
			uiControl.Retry ();
		}


	}

	private IEnumerator MoveFront ()
	{//前方へ続く系
		// Runs only while alive and while gman.canAttack is set; otherwise the move loop ends
		// here.
		if (current_HP > 0 && gman.canAttack == true) {
			moveX = 0f;
			if (battleId == 0 && GameObject.Find ("enemy01")) {
				moveX = GameObject.Find ("enemy01").transform.position.x - 0.2f;
			}
			if (battleId == 1 && GameObject.Find ("enemy02")) {
				moveX = GameObject.Find ("enemy02").transform.position.x - 0.2f;
			}
			if (battleId == 2 && GameObject.Find ("enemy03")) {
				moveX = GameObject.Find ("enemy03").transform.position.x - 0.2f;
			}
			if (battleId == 3 && GameObject.Find ("enemyS")) {
				moveX = GameObject.Find ("enemyS").transform.position.x - 0.2f;
			}

			// A Boss overrides the slot's enemy target; with neither found, moveX stays 0.
			if (GameObject.FindGameObjectWithTag ("Boss")) {
				moveX = GameObject.FindGameObjectWithTag ("Boss").transform.position.x - 0.2f;
			}



			// Moves to a random x between -0.15 and 0.2 left of the target, waits attakRate, then
			// knocks back.
			Vector2 currentPos2 = new Vector2 (Random.Range (-0.15f, moveX), transform.position.y);
			float p = 0.0f;
			while (p < 1.0f) {
				p += Time.deltaTime * 0.4f;
				transform.position = Vector2.Lerp (transform.position, currentPos2, p);
				yield return null;
			}
			yield return new WaitForSeconds (attakRate);

			knuck_coroutine = StartCoroutine (KnuckBack ());
		}
	}
		

	public void MoveChar ()
	{
		// The girl never enters the move loop.
		if (girl == false) {
			move_coroutine = StartCoroutine (MoveFront ());
		}
	}




	public void Skill ()
	{
		// Each skill costs 20 MP. Example: 100 MP allows five uses, after which the button is
		// disabled.
		if (girl == true && girlMp < 20) {
			gman.girl_Skill_Button.interactable = false;
			return;
		}

		if (girl == true && girlMp >= 20) {
			gman.HpBarFound ();
			girlMp -= 20;
			gman.girl_Mp = girlMp;
			gman.MpStatusBarGirl ();
			gman.HpBarFound ();
		}
		//trueもので該当するもの
		if (girl == false) {
			// The handle is not stored in move_coroutine, so knockbacks started elsewhere do not
			// stop this forward move.
			StartCoroutine (MoveFront ());
		}
		PlayCutIn ();


		StartCoroutine (StopAll ());
		m_Anim.Play ("Skill01");
		//skillbullet
		StartCoroutine (SkillAttack ());

	}
		

	void PlayCutIn ()
	{
		// The cut-in prefab is chosen by charID and parented to the shared cut-in point.
		GameObject attackGo = Instantiate (gman.cutIn [charID], gman.cutInPoint.transform.position, gman.cutInPoint.transform.rotation);
		attackGo.transform.SetParent (gman.cutInPoint);
		attackGo.transform.localScale = new Vector3 (1f, 1f, 1f);
	}

	private IEnumerator SkillAttack ()
	{
		// Blocks normal attacks until SkillTime has passed.
		attack = false;//攻撃しない状態

		if (soldier == true) {
			Vector3 ver = new Vector3 (-0.15f, 0f, 0f);
			// Soldier skill bullets spawn at a fixed world point; none of the skill bullets are
			// parented.
			GameObject getgo = Instantiate (skillBullet, ver, atPoint.transform.rotation);
			getgo.transform.localScale = new Vector2 (0.3f, 0.3f);
		}

		if (soldier == false && girl == false) {
			GameObject getgo = Instantiate (skillBullet, atPoint.transform.position, atPoint.transform.rotation);
			getgo.transform.localScale = new Vector2 (0.4f, 0.4f);
		}

		if (girl == true) {
			//skillだったらやつ
			if (PlayerPrefs.GetInt ("GirlSkillOn") == 0) {
				GameObject getgo = Instantiate (skillBullet, atPoint.transform.position, atPoint.transform.rotation);
				getgo.transform.localScale = new Vector2 (0.3f, 0.3f);
			}
			//normal atack
			if (PlayerPrefs.GetInt ("GirlSkillOn") == 1) {
				GameObject getgo = Instantiate (bullet, atPoint.transform.position, atPoint.transform.rotation);
				getgo.transform.localScale = new Vector2 (0.3f, 0.3f);
			}

		}


		// This wait is in scaled time, so with StopAll running it mostly passes after normal speed
		// returns.
		yield return new WaitForSeconds (0.1f);
		att.clip = skillSound;
		att.Play ();
		yield return new WaitForSeconds (SkillTime);

		attack = true;//攻撃できる状態
		// Non-girl units resume the knockback and forward loop after the skill.
		if (girl == false) {
			knuck_coroutine = StartCoroutine (KnuckBack ());
		}
	}



	private IEnumerator WaitStart ()
	{
		// Gives the scene 2 s before the first forward move.
		yield return new WaitForSeconds (2);
		MoveChar ();
	}
	//なにもかもストップ
	private IEnumerator StopAll ()
	{
		// Near-freezes the game: 0.6 * 0.00001 = 0.000006 scaled seconds, which at that scale is
		// about 0.6 real seconds, then restores normal speed.
		Time.timeScale = 0.00001f;
		yield return new WaitForSeconds (0.6f * Time.timeScale);
		Time.timeScale = 1.0f;

	}






}
