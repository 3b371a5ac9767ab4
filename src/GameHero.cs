/*
 * Abstract base for a hero placed on the board grid. It drives drag-to-merge: pressing pauses the
 * game and collects other heroes with the same tag and level. Dragging onto one of them hides it
 * behind the shared HeroInstead preview, which shows the next level, and moves this hero out of
 * view. Releasing over that target levels it up and removes this hero from the grid; releasing
 * anywhere else puts everything back. The same class also plays hit, cure, damage, miss and
 * level-up effects through tweens and timed Invoke calls, and attaches pooled bellow and ice
 * objects. Subclasses supply hero creation and the per-level stats.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class GameHero : GameCharacter
{
	/// <summary>
	/// Grid cell recorded by InitializeHero; IsInHeroRect and the merge removal both read it.
	/// </summary>
	protected Vector2 heroInArryPos;//hero自己的数组坐标
	public OnPlayData usedOnPlayData;
	
	
	public GameObject heroUpLightSprite;
	public UISprite heroBeHitSprite;
	public TweenAlpha heroBeHittedAlpha;
	public TweenScale heroBeHittedScale;
	public UISprite heroMaxInfoSprite;
	public EffectAnimationControl heroLevelUpEffectSprite;
	public TweenScale heroScale;
	public UISprite heroLevelUpWordSprite;
	public TweenAlpha heroLevelUpWordAlpha;
	public TweenPosition heroLevelUpWordPosition;
	public UILabel heroLevelUpWordLabel;
	public EffectAnimationControl heroCureEffect;
	public TweenPosition heroEffectDamagePosition;
	public UILabel heroEffectDamageLabel;
	public GameObject showMissLabel;
	public SpriteAniPlay aniPlay;
	public TweenPosition creatDownPos;

	/// <summary>
	/// Looked up by the lowercased tag on every read; merging is allowed only while level is below
	/// this value.
	/// </summary>
	public int heroMaxLevel  {
		get {
			return usedOnPlayData.usedGameData.mangoHeroPrefer.GetHeroMaxLevel (this.gameObject.tag.ToLower());
		}
	}

	[HideInInspector()]
	public GameObject beHidedHero;
	
	public TouchboardScript touchBoard;
	public HeroInstead insteadHero;
	/// <summary>
	/// Other heroes this one can merge with; filled on press and then read by the drag and release
	/// handlers.
	/// </summary>
	private List<GameObject> sameHeors;
	/// <summary>
	/// Set while the pointer is over a merge candidate, cleared when it leaves; the release handler
	/// merges only when this is set.
	/// </summary>
	private GameObject targetHero;
	private Vector3 _heroPosision;
	/// <summary>
	/// True after MoveHero has pushed the hero away; RestoreHero acts only while it is set.
	/// </summary>
	private bool isMoved;
	private int _heroDepth;
	private float effectDamage;
	
	public abstract void CreatHero (int _inLevel, Vector2 _pos);
	
	public abstract CharacterData GetCharacterDataFromPlayData (int _level);
	
	/// <summary>
	/// Subscribing here lets OnPlayData start and stop the bellow effect on every hero at once.
	/// </summary>
	private void Start () {
		usedOnPlayData.BellowHero += new NewStageEventHandler (SetBellow);
		usedOnPlayData.BellowEnd += new NewStageEventHandler (EndBellow);
	}
	
	public void InitHeroBody (int _level) {
		aniPlay.SetDisplayLevel (_level);
	}
	
	public override void ShowMaxLabel () {
		// For example, with level 5 and a max of 5 the max sprite shows; at level 4 it is hidden.
		if (level == heroMaxLevel) {
			heroMaxInfoSprite.enabled = true; 
		} else {
			heroMaxInfoSprite.enabled = false;
		}
	}
	
	/// <summary>
	/// Hands back any pooled bellow or ice object before the body is released, so neither is left
	/// behind at the hero's old spot.
	/// </summary>
	public void ReleaseHeroBody () {
		
		if (isBellow) {
			EndBellow ();
		}
		RetrieveIcedNow ();
		
		
	}
	

	

	private void OnPress (bool _isPressed) {
		if (_isPressed) {
			//游戏暂停
			usedOnPlayData.usedGameData._isPause = true;
			Vector2 pressPos = UICamera.currentTouch.pos;
			Vector2 pressArrayPos = usedOnPlayData.OnPlayPosArray.ConverScreenToArrayPos (pressPos);
			
			// The grid query also returns this hero itself, so it is removed next; the remaining
			// count then means other heroes only.
			sameHeors = usedOnPlayData.GetHerosInArryByType (this.gameObject.tag,this.level);
			sameHeors.Remove (this.gameObject);
			// Merge mode needs at least one other match and room for this hero to level up;
			// otherwise only the range is shown.
			if (sameHeors.Count > 0 && heroMaxLevel > level) {
				
				// The position must be saved before any MoveHero call so that RestoreHero can
				// return the hero to its cell.
				TempMoveHero ();
				for (int i = 0; i < sameHeors.Count; i++) {
					sameHeors [i].GetComponent<GameHero> ().ShwoWillUpLight ();
				}
				touchBoard.ShowStatusRange (this.gameObject.tag,pressArrayPos,false,true);
				
				ShwoWillUpLight ();
				MakeHeroOnTop ();
				ShowScale ();
			}else {
				touchBoard.ShowStatusRange (this.gameObject.tag,pressArrayPos,true,true);
			}
		}else {
			//游戏继续
			usedOnPlayData.usedGameData._isPause = false;
			//恢复上层
			if (sameHeors.Count > 0) {
				
				for (int i = 0; i < sameHeors.Count; i++) {
					sameHeors [i].GetComponent<GameHero> ().HideWillUpLight ();
				}
				// Dropped on a match: the target is brought back from behind the preview, gains a
				// level, and this hero is removed from the grid at its own cell.
				if (targetHero != null) {
					targetHero.GetComponent<GameHero> ().MakeLightOverHero ();
					targetHero.GetComponent<GameHero> ().HeroLevelUp ();
					targetHero.GetComponent<GameHero> ().HideWillUpLight ();
					
					
					usedOnPlayData.RemoveHero (heroInArryPos,false);
					
					sameHeors.Clear ();
					targetHero = null;
				}else {
					//如果执行了隐藏替代 
					//那么现在隐藏的替代必须去掉
					if (insteadHero.beHidedHero != null) {
						insteadHero.beHidedHero.GetComponent<GameHero> ().MakeLightOverHero ();
						insteadHero.beHidedHero = null;
					}
					
					sameHeors.Clear ();
					RestoreHero ();
				}
				for (int i = 0; i < sameHeors.Count; i++) {
					sameHeors [i].GetComponent<GameHero> ().HideWillUpLight ();
				}
				
				touchBoard.HideStatusRange (this.gameObject.tag,true);
				HideWillUpLight ();
				MakeHeroInBottom ();	
				HideScale ();
				
				
				
			}
			// Handles the press that showed a range without entering merge mode.
			if (touchBoard.isUnvaliableShow) {
				touchBoard.HideStatusRange (this.gameObject.tag,true);
			}
			
		}
	}
	
	private void OnDrag (Vector2 _delta) {
		// Runs only in merge mode. On each drag event every candidate's cell is tested against the
		// pointer, and at most one candidate is kept hidden behind the preview.
		if (heroMaxLevel > level && sameHeors.Count > 0) {
			Vector2 dragPos = UICamera.currentTouch.pos;
			Vector2 pressArrayPos = usedOnPlayData.OnPlayPosArray.ConverScreenToArrayPos (dragPos);
			bool isInSame = false;
			for (int i = 0; i < sameHeors.Count; i++) {
				if (sameHeors [i].GetComponent<GameHero> ().IsInHeroRect (dragPos)) {
					
					targetHero = sameHeors [i];
					//如果hiddenhero为空，那么初始化
					if (insteadHero.beHidedHero == null) {
						//隐藏一个
						targetHero.GetComponent<GameHero> ().MakeHeroOverLight (1);
						insteadHero.beHidedHero = targetHero;
					}else if (insteadHero.beHidedHero != targetHero) {
						//如果先前的和现在的不一样
						//恢复先前的 
						insteadHero.beHidedHero.GetComponent<GameHero> ().MakeLightOverHero ();
						//隐藏现在的
						targetHero.GetComponent<GameHero> ().MakeHeroOverLight (1);
						insteadHero.beHidedHero = targetHero;
						
					}
					
					touchBoard.ShowStatusRange (this.gameObject.tag,pressArrayPos,false,false);
					// Called on every drag event over a target, so the hero moves further each
					// time; RestoreHero still returns it to the position saved at press.
					MoveHero ();
					
					isInSame = true;
				}
			}
			// The pointer is over no match: the target is cleared, and both the hidden candidate
			// and this hero are put back.
			if (!isInSame) {
				
				targetHero = null;
				//如果之前有隐藏的同种级别英雄 
				//先恢复
				if (insteadHero.beHidedHero != null) {
					insteadHero.beHidedHero.GetComponent<GameHero> ().MakeLightOverHero ();
					insteadHero.beHidedHero = null;
				}
				
				RestoreHero ();
				
				// The range display differs depending on whether the pointer is still over this
				// hero's own cell.
				if (IsInHeroRect (dragPos)) {
					touchBoard.ShowStatusRange (this.gameObject.tag,pressArrayPos,false,false);
				}else {
					touchBoard.ShowStatusRange (this.gameObject.tag ,pressArrayPos,true,false);
				}
				
				
			}
			
		}
	}


	
	/// <summary>
	/// Clears every effect visual and the bellow and move flags, then records the cell; it must run
	/// before IsInHeroRect or a merge uses heroInArryPos.
	/// </summary>
	public void InitializeHero (Vector2 _pos) {
		HideWillUpLight ();
		HideScale ();
		
		heroBeHittedScale.enabled = false;
		heroBeHittedAlpha.enabled = false;
		heroBeHitSprite.enabled = false;
		heroLevelUpWordSprite.enabled = false;
		heroLevelUpWordAlpha.enabled = false;
		heroLevelUpWordPosition.enabled = false;
		heroLevelUpWordLabel.enabled = false;
		heroEffectDamageLabel.enabled = false;
		heroEffectDamagePosition.enabled = false;
		showMissLabel.SetActive (false);
		isBellow = false;
		bellowObj = null;
		isMoved = false;
		
		heroInArryPos = _pos;
		
	}
	
	public void SetCreateDownPos (Vector2 _pos) {
		creatDownPos.enabled = true;
		creatDownPos.to = new Vector3 (_pos.x,_pos.y,-4);
		// Drops from 6 units above the target (600 * 0.01) to the target, keeping z at -4.
		creatDownPos.from = new Vector3 (_pos.x,_pos.y + 600 * 0.01f,-4);
		creatDownPos.Reset ();
		creatDownPos.Play (true);
	}
	
	public bool IsInHeroRect (Vector2 _pos) {
		// Asks the grid for the screen rectangle of this hero's cell and tests the screen point
		// against it.
		return usedOnPlayData.OnPlayPosArray.GetPosRect (heroInArryPos).Contains(_pos);
	}


	
	/// <summary>
	/// The level is raised before the stats are fetched, so the subclass must supply data for every
	/// level up to heroMaxLevel.
	/// </summary>
	public void HeroLevelUp () {
		level ++;
		SetAttribute (GetCharacterDataFromPlayData(level));
		aniPlay.SetDisplayLevel (level);
		usedOnPlayData.PlaySound (usedOnPlayData.levelUp);
		heroLevelUpEffectSprite.PlayEffect ();
		ShwoHeroLevelUpWord ();
	}
	
	public void HeroBeHitted () {
		heroBeHittedScale.enabled = true;
		heroBeHittedAlpha.enabled = true; 
		heroBeHitSprite.enabled = true;
		heroBeHittedScale.Reset ();
		heroBeHittedAlpha.Reset ();
		// The hit flash lasts 0.2 s, after which HeroBeHittedOver turns it off.
		Invoke ("HeroBeHittedOver",0.2f);
	}
	
	public void HeroBeHittedOver () {
		heroBeHittedScale.enabled = false;
		heroBeHittedAlpha.enabled = false; 
		heroBeHitSprite.enabled = false;
	}
	
	public void HeroBeCured (float _addBlood) {
		heroCureEffect.PlayEffect ();
		heroLevelUpWordSprite.enabled = true;
		heroLevelUpWordAlpha.enabled = true;
		heroLevelUpWordPosition.enabled = true;
		// This reuses the level-up word label. The cast truncates, so an _addBlood of 12.7 shows
		// "+12"; the label is hidden after 1 s.
		heroLevelUpWordLabel.text = "+" + ((int) _addBlood).ToString ();
		heroLevelUpWordLabel.color = Color.green;
		heroLevelUpWordLabel.enabled = true;
		heroLevelUpWordPosition.Reset ();
		heroLevelUpWordAlpha.Reset ();
		Invoke ("HideHeroLevelUpWord",1.0f);
		
	}
	
	public void HeroBeEffectDamage (float _damage) {
		// The label shows only when this damage leaves blood above zero.
		effectDamage = _damage;
		if (blood + effectDamage > 0) {
			heroEffectDamagePosition.enabled = true;
			
			// A "+" is added only for positive values. For example, -15.6 shows as "-15"; with
			// blood 30 and damage -40 the sum is -10, so no label appears but blood still becomes
			// -10.
			heroEffectDamageLabel.text = (_damage > 0 ? "+" : string.Empty) + ((int) _damage).ToString ();
			if (_damage > 0) {
				heroEffectDamageLabel.color = Color.red;
			}else {
				heroEffectDamageLabel.color = Color.red;
			}
			heroEffectDamageLabel.enabled = true;
			heroEffectDamagePosition.Reset ();
			Invoke ("HideHeroBeEffectDamage",0.7f);
		}
		// Applied even when the label is skipped.
		blood += effectDamage;
		
	}
	
	private void HideHeroBeEffectDamage () {
		heroEffectDamagePosition.enabled = false;
		heroEffectDamageLabel.enabled = false;
	}
	
	public void ShowMissLabel () {
		showMissLabel.SetActive (true);
		Invoke ("HideMissLabel",0.5f);
	}
	
	public void HideMissLabel () {
		showMissLabel.SetActive (false);
	}
	
	public void ShwoHeroLevelUpWord () {
		heroLevelUpWordSprite.enabled = true;
		heroLevelUpWordAlpha.enabled = true;
		heroLevelUpWordPosition.enabled = true;
		// Shows the new level, for example "LV.3", and hides it 0.7 s later.
		heroLevelUpWordLabel.text = "LV." + level.ToString ();
		heroLevelUpWordLabel.color = Color.white;
		heroLevelUpWordLabel.enabled = true;
		heroLevelUpWordPosition.Reset ();
		heroLevelUpWordAlpha.Reset ();
		Invoke ("HideHeroLevelUpWord",0.7f);
	}
	
	public void HideHeroLevelUpWord () {
		heroLevelUpWordSprite.enabled = false;
		heroLevelUpWordAlpha.enabled = false;
		heroLevelUpWordPosition.enabled = false;
		heroLevelUpWordLabel.enabled = false;
	}
	
	public void TempMoveHero () {
		// The position is saved only when the hero has not moved yet, so an away position never
		// overwrites the saved cell position.
		if (!isMoved) {
			_heroPosision = transform.localPosition;
		}else {
			Debug.Log ("Error hero already be moved!!  :" + this.gameObject.name);
		}
	}
	
	public void MoveHero () {
		isMoved = true;
		// Moves 3000 units left in the hero's own space so that only the preview is visible.
		transform.Translate (Vector3.left * 300 * 10);
	}
	
	public void RestoreHero () {
		if (isMoved) {
			transform.localPosition = _heroPosision;
			isMoved = false;
		}
	}
	
	public void MakeHeroOverLight (int _showAddLevel) {
		// Puts the shared preview on this hero's spot showing level + _showAddLevel (callers pass
		// 1), records this hero as hidden, then deactivates it.
		insteadHero.gameObject.SetActive (true);
		insteadHero.GetComponent<Transform> ().localPosition = this.transform.localPosition;
		insteadHero.showLevel = level + _showAddLevel;
		insteadHero.ShowScale ();
		
		
		insteadHero.beHidedHero = this.gameObject;
		
		this.gameObject.SetActive (false);
	}
	
	public void MakeLightOverHero () {
		// Reactivates whichever hero the preview currently covers, which may not be this one, then
		// clears that link and hides the preview.
		insteadHero.GetComponent<HeroInstead> ().beHidedHero.SetActive (true);
		insteadHero.GetComponent<HeroInstead> ().beHidedHero.GetComponent<GameHero> ().showMissLabel.SetActive (false);
		insteadHero.GetComponent<HeroInstead> ().beHidedHero = null;
		insteadHero.gameObject.SetActive (false);
	}

	public void MakeHeroOnTop () {
	}
	
	public void MakeHeroInBottom () {
	}
	
	public void ShwoWillUpLight () {
		heroUpLightSprite.SetActive (true);
	}
	
	public void HideWillUpLight () {
		heroUpLightSprite.SetActive (false);
	}


	
	public void ShowScale () {
		heroScale.enabled = true;
	}
	
	public void HideScale () {
		heroScale.enabled = false;
		// Turning the tween off alone would leave the scale mid-animation, so it is reset to 1.
		heroScale.transform.localScale = Vector3.one;
	}
	
	
	
	public override void BeHittedEffect () {
		HeroBeHitted ();
	}
	
	bool isBellow = false;
	GameObject bellowObj;
	
	public void SetBellow () {
		
		// Inactive heroes, such as one hidden behind the preview, get no bellow effect. The pooled
		// object sits at the hero's x and y with z -150.
		if (gameObject.activeSelf) {
			isBellow = true;
			bellowObj = usedOnPlayData.bellowPool.GetObject ();
			
			bellowObj.transform.localPosition = new Vector3 (transform.localPosition.x,transform.localPosition.y,-150);
			
			bellowObj.GetComponent<BellowEffect> ().OpenEffect ();
		}
		
	}
	
	private void EndBellow () {
		if (bellowObj != null) {
			// The object goes back to the pool only if it is still active.
			if (bellowObj.gameObject.activeSelf)
				usedOnPlayData.bellowPool.DelObject (bellowObj);
			
			
			bellowObj = null;
			
		}
		isBellow = false;
	}
	
	
		
	private GameObject iceObj;
	
	/// <summary>
	/// Ice shows for 2 s, then breaks and is returned to the pool 0.3 s later. A freeze while the
	/// last ice is still out gives that ice back first.
	/// </summary>
	public void BeIced () {
		RetrieveIcedNow ();
		iceObj = usedOnPlayData.icePool.GetObject ();
		
		iceObj.transform.localPosition = new Vector3 (transform.localPosition.x,transform.localPosition.y,-150);
		iceObj.GetComponent<SnowIce> ().ShowIce ();
		Invoke ("HideIced",2);
	}
	
	private void HideIced () {
		iceObj.GetComponent<SnowIce> ().IceBroken ();
		Invoke ("RetrieveIcedObj",0.3f);
	}
	
	private void RetrieveIcedObj () {
		usedOnPlayData.icePool.DelObject (iceObj);
	}
	
	private void RetrieveIcedNow () {
		// A pending break or return means ice is still out; both timers are cancelled and the ice
		// is returned at once. With nothing pending this does nothing.
		if (IsInvoking ("RetrieveIcedObj") || IsInvoking ("HideIced")) {
			CancelInvoke ("HideIced");
			CancelInvoke ("RetrieveIcedObj");
			RetrieveIcedObj ();
		}
	}
	
}
