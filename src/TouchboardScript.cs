/*
 * Turns touches on the battle board into hero placement on a grid of 7 columns by 5 rows. When
 * isCoastHero is set, a press on a blank cell shows a ghost sprite of the selected hero, that
 * hero's cover and attack markers and a locater, and pre-creates the hero through OnPlayData; the
 * release accepts the hero if it ends on the pressed cell and abolishes it otherwise. A press on a
 * STONEMAN cell shows the unavailable cursor instead. Markers come from fixed pools of transforms,
 * placed by cell and parked far above the board when out of use.
 */
using UnityEngine;

public class TouchboardScript : MonoBehaviour {
	
	public OnPlayData usedOnPlayData;

	public Transform[] StatusCover;
	public Transform[] StatusAttack;
	public Transform UnvaliableCursor;

	public UISprite WillPlaceHero;

	public GameObject locater;//準心

	public PosArray.PosType touchAim;

	public GameObject StatusRangePanelObj;
	public TweenAlpha StatusRangePanelAlpha;

	/// <summary>
	/// Counts of StatusCover and StatusAttack entries placed by the last ShowStatusRange;
	/// HideStatusRange restores entries 0 through these indices and resets them to 0.
	/// </summary>
	private int sIndex = 0;
	private int aIndex = 0;

	/// <summary>
	/// Hero pre-created on press, held until the release accepts or abolishes it.
	/// </summary>
	private GameObject _tempPreHero;

	private string tankSpriteName;
	private string fsSpriteName;
	private string msSpriteName;

	public Rect enableTouch;


	/// <summary>
	/// Releasing on a STONEMAN cell only moves the cursor away, so this can stay true afterwards.
	/// </summary>
	public bool isUnvaliableShow{
		get{
			return UnvaliableCursor.gameObject.activeSelf;
		}
	}

	private PosArray.PosType isBarrier;
	private Vector2 _pressedInArray;
	private bool isPressed = false;
	
	#region ---UICamera event---------------------------
	
	void OnPress(bool _isPress)//點到按鈕（我的按鈕藏在另外Parent那一層。不與按鈕打交到。）
	{
		Vector2 _touchPos = UICamera.currentTouch.pos;

		// During the new-user state only presses inside enableTouch are handled, and the release of
		// such a press wherever it falls.
		if(usedOnPlayData.isNewUserState && (_isPress ? !enableTouch.Contains(_touchPos) : !isPressed))
			return;
		isPressed = _isPress;

		// Cell and area types are read only on press, so a release is handled with the types of
		// the cell where the press began.
		if(_isPress){
			_pressedInArray = usedOnPlayData.OnPlayPosArray.ConverScreenToArrayPos(new Vector2(_touchPos.x, _touchPos.y));
			touchAim = usedOnPlayData.OnPlayPosArray.GetAreaType(new Vector2(_touchPos.x, _touchPos.y), true);
			isBarrier = usedOnPlayData.OnPlayBarrierArray.GetAreaType(new Vector2(_touchPos.x, _touchPos.y), true);
		}
		
		// A cell the barrier array marks STONEMAN ignores both press and release.
		if(isBarrier != PosArray.PosType.STONEMAN){
			switch(touchAim){
			case PosArray.PosType.STONEMAN:
				if(_isPress){
					UnvaliableCursor.gameObject.SetActive(true);
					SetStatusPos(UnvaliableCursor,(int)_pressedInArray.x,(int)_pressedInArray.y);
				}else{
					RestoreStatusPos(UnvaliableCursor);
				}
				break;
			case PosArray.PosType.BLANK:
				// Without isCoastHero a blank cell shows nothing and nothing is pre-created.
				if(!usedOnPlayData.isCoastHero)
					return;
				if(_isPress){
					switch(usedOnPlayData.selectHero){
					case HeroSelect_HeroSlot.heroSlotState.FIGHTER:
						WillPlaceHero.gameObject.SetActive(true);
						WillPlaceHero.spriteName = tankSpriteName;
						ShowStatusRange("fighter",_pressedInArray,false, true);
						break;
					case HeroSelect_HeroSlot.heroSlotState.RABBI:
						WillPlaceHero.gameObject.SetActive(true);
						WillPlaceHero.spriteName = fsSpriteName;
						ShowStatusRange("rabbi",_pressedInArray,false, true);
						break;
					case HeroSelect_HeroSlot.heroSlotState.BLACKCOAT:
						WillPlaceHero.gameObject.SetActive(true);
						WillPlaceHero.spriteName = msSpriteName;
						ShowStatusRange("blackCoat",_pressedInArray,false, true);
						break;
					}
					SetStatusPos(WillPlaceHero.transform, (int)_pressedInArray.x, (int)_pressedInArray.y);
					_tempPreHero = usedOnPlayData.PreCreatHeroInArry(_pressedInArray);
				}else{
					switch(usedOnPlayData.selectHero){
					case HeroSelect_HeroSlot.heroSlotState.FIGHTER:
						HideStatusRange("fighter", true);
						break;
					case HeroSelect_HeroSlot.heroSlotState.RABBI:
						HideStatusRange("rabbi", true);
						break;
					case HeroSelect_HeroSlot.heroSlotState.BLACKCOAT:
						HideStatusRange("blackCoat", true);
						break;
					}
					WillPlaceHero.gameObject.SetActive(false);
					Vector2 _clickedNowPos = usedOnPlayData.OnPlayPosArray.ConverScreenToArrayPos(new Vector2(_touchPos.x, _touchPos.y));

					// A release on any other cell abolishes the pre-created hero; e.g. pressed at
					// (3,2) and released at (4,2).
					if(_pressedInArray.Equals(_clickedNowPos) && isBarrier != PosArray.PosType.STONEMAN){
						usedOnPlayData.AcceptCreatHeroInArry(_tempPreHero, _pressedInArray);
						_tempPreHero = null;
					}else{
						usedOnPlayData.AbolishHero(_tempPreHero);
						_tempPreHero = null;
					}
				}
				break;
			}
		}
	}
	#endregion
	
	void Start (){
		
		InitalStatusPos();
		// Sprite names start at level 1 until defaultHeroLevelChange fires.
		usedOnPlayData.NewStage += new NewStageEventHandler(NewStageChanged);
		usedOnPlayData.defaultHeroLevelChange += new NewStageEventHandler(OnDefaultLevelChange);
		SetHeroSpriteName(1);

	}

	void NewStageChanged()
	{
		// The height is the path count times a per-count factor: 1 path gives 82, 3 give 258, 5
		// give 440; any other count leaves 0, flattening the Y scale.
		float bgHigh = 0;
		switch(usedOnPlayData.currentStageData.pathNum)
		{
		case 1:
			bgHigh = usedOnPlayData.currentStageData.pathNum * 82;
			break;
		case 3:
			bgHigh = usedOnPlayData.currentStageData.pathNum * 86;
			break;
		case 5:
			bgHigh = usedOnPlayData.currentStageData.pathNum * 88;
			break;
		}
		
		gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x, bgHigh, gameObject.transform.localScale.z);
	}
	
	
	public void ShowStatusRange(string _heroName,Vector2 _inArrayPos,bool _isUnavailable, bool isFadeShow)
	{
		// Hiding first clears the markers of the previous show under the same name and resets the
		// pool counters, so placement starts at index 0.
		HideStatusRange(_heroName, false);
		
		if(isFadeShow)
			ShowStatusRangePanel();
		
		
		switch(_heroName){
		case "fighter":
			// Grid is 7 columns (0 to 6) by 5 rows (0 to 4); right and row bounds are clamped to
			// one past it, where their loops stop, so the hero's own cell gets no marker.
			int fi_x_lf = (int)_inArrayPos.x-2;
			int fi_x_ri = (int)_inArrayPos.x+1;
			if(fi_x_ri > 7)
				fi_x_ri = 7;
			int fi_y_dn = (int)_inArrayPos.y-1;
			if(fi_y_dn < -1)
				fi_y_dn = -1;
			int fi_y_up = (int)_inArrayPos.y+1;
			if(fi_y_up > 5)
				fi_y_up = 5;
			
			// Like the rabbi's left loop, this one runs down to column 0.
			for(int x = fi_x_lf; x >= 0; x--){
				SetStatusPos(StatusCover[sIndex++], x, (int)_inArrayPos.y);
			}
	
			for(int x = fi_x_ri; x < 7; x++){
				SetStatusPos(StatusCover[sIndex++], x, (int)_inArrayPos.y);
			}
			
			for(int y = fi_y_dn; y >= 0; y--){
				SetStatusPos(StatusCover[sIndex++], (int)_inArrayPos.x, y);
			}
			
			for(int y = fi_y_up; y < 5; y++){
				SetStatusPos(StatusCover[sIndex++], (int)_inArrayPos.x, y);
			}

			// The cell just left of the fighter gets the single attack marker, which is why the
			// left cover loop starts two columns away; at (3,2) covers fill columns 0, 1, 4, 5, 6
			// of row 2 and rows 0, 1, 3, 4 of column 3.
			SetStatusPos(StatusAttack[0], (int)_inArrayPos.x-1, (int)_inArrayPos.y);


			break;

		case "rabbi":
			int ra_x_lf = (int)_inArrayPos.x-1;
			int ra_x_ri = (int)_inArrayPos.x+1;
			if(ra_x_ri > 7)
				ra_x_ri = 7;
			int ra_y_dn = (int)_inArrayPos.y-1;
			if(ra_y_dn < -1)
				ra_y_dn = -1;
			int ra_y_up = (int)_inArrayPos.y+1;
			if(ra_y_up > 5)
				ra_y_up = 5;

			// Every cell left of the rabbi on its row gets an attack marker and the other
			// directions get covers; at (3,2) that is attack markers at columns 2, 1, 0 and 7
			// covers.
			for(int x = ra_x_lf; x >= 0; x--){
				SetStatusPos(StatusAttack[aIndex++], x, (int)_inArrayPos.y );
			}
			
			for(int x = ra_x_ri; x < 7; x++){
				SetStatusPos(StatusCover[sIndex++], x, (int)_inArrayPos.y);
			}

			for(int y = ra_y_dn; y >= 0; y--){
				SetStatusPos(StatusCover[sIndex++], (int)_inArrayPos.x, y);
			}
			
			for(int y = ra_y_up; y < 5; y++){
				SetStatusPos(StatusCover[sIndex++], (int)_inArrayPos.x, y);
			}
			
			break;
		case "blackCoat":
			// Attack markers fill the block from two columns left to one column right and one row
			// either side, clamped on the right, top and bottom, skipping the hero's cell; at
			// (3,2) that is columns 1 to 4 by rows 1 to 3, 11 markers.
			int bc_x_lf = (int)_inArrayPos.x-2;
			int bc_x_ri = (int)_inArrayPos.x+1;
			if(bc_x_ri > 6)
				bc_x_ri = 6;
			int bc_y_dn = (int)_inArrayPos.y-1;
			if(bc_y_dn < 0)
				bc_y_dn = 0;
			int bc_y_up = (int)_inArrayPos.y+1;
			if(bc_y_up > 4)
				bc_y_up = 4;
			
			

			for(int x = bc_x_lf; x <= bc_x_ri; x++){
				for(int y = bc_y_dn; y <= bc_y_up; y++){
					if(x == (int)_inArrayPos.x && y == (int)_inArrayPos.y)
						continue;
					SetStatusPos(StatusAttack[aIndex++], x, y);
				}
			}
			
			break;
		}
		
		// The hero's own cell is marked by either the unavailable cursor or the locater.
		if(_isUnavailable){
			UnvaliableCursor.gameObject.SetActive(true);
			SetStatusPos(UnvaliableCursor,(int)_inArrayPos.x,(int)_inArrayPos.y);
		}else{
			locater.SetActive(true);
			SetStatusPos(locater.transform,(int)_inArrayPos.x,(int)_inArrayPos.y);
		}
	}
	
	public void HideStatusRange(string _heroName, bool isFadeShow)
	{
		switch(_heroName){
		case "fighter":
			// The fighter places only StatusAttack[0], so only that entry is restored from that
			// pool.
			RestoreStatusPos(StatusAttack[0]);
			
			// Each loop also restores the entry at the counter itself, one past the last placed;
			// for a cell inside the grid up to 10 covers and 11 attack markers are placed, so the
			// pools need at least 11 and 12 entries.
			for(int d = sIndex;d > -1; d--){
				RestoreStatusPos(StatusCover[d]);
			}
			sIndex = 0;
			
			break;
		case "rabbi":
			
			for(int d = sIndex;d > -1; d--){
				RestoreStatusPos(StatusCover[d]);
			}
			sIndex = 0;
			
			for(int d = aIndex;d > -1; d--){
				RestoreStatusPos(StatusAttack[d]);
			}
			aIndex = 0;
			
			break;
		case "blackCoat":
			for(int d = sIndex;d > -1; d--){
				RestoreStatusPos(StatusCover[d]);
			}
			sIndex = 0;
			
			for(int d = aIndex;d > -1; d--){
				RestoreStatusPos(StatusAttack[d]);
			}
			aIndex = 0;
			
			break;
		}

		// These two are deactivated, not just moved, whichever name was given.
		if(UnvaliableCursor.gameObject.activeSelf){
			UnvaliableCursor.gameObject.SetActive(false);
		}
		if(locater.activeSelf){
			locater.SetActive(false);
		}

		if(isFadeShow)
			HideStatusRangePanle();
	}
	
	/// <summary>
	/// Resetting before Play restarts the fade from the beginning on each show.
	/// </summary>
	private void ShowStatusRangePanel()
	{
		StatusRangePanelObj.SetActive(true);
		StatusRangePanelAlpha.enabled = true;
		StatusRangePanelAlpha.Reset();
		StatusRangePanelAlpha.Play(true);
	}
	
	private void HideStatusRangePanle()
	{
		StatusRangePanelObj.SetActive(false);
	}

	/// <summary>
	/// Levels other than 1 to 3 keep the sprite names already set.
	/// </summary>
	public void SetHeroSpriteName(int heroLevel)
	{
		switch(heroLevel)
		{
		case 1:
			tankSpriteName = "level_btn_zsl1_3";
			fsSpriteName = "level_btn_fsl1_3";
			msSpriteName = "level_btn_msl1_3";
			break;
		case 2:
			tankSpriteName = "level_btn_zsl2_3";
			fsSpriteName = "level_btn_fsl2_3";
			msSpriteName = "level_btn_msl2_3";
			break;
		case 3:
			tankSpriteName = "level_btn_zsl3_3";
			fsSpriteName = "level_btn_fsl3_3";
			msSpriteName = "level_btn_msl3_3";
			break;
		}
	}

	private void OnDefaultLevelChange()
	{
		SetHeroSpriteName(usedOnPlayData.defaultHeroLevel);
	}
	

	private void InitalStatusPos()
	{
		
		//狀態提示池
		for(int i = 0; i < StatusCover.Length; i++){
			// 3000 units up parks a marker off the board; RestoreStatusPos uses the same spot, so
			// parked markers stay active.
			StatusCover[i].localPosition = Vector3.up * 3000;
		}
		
		for(int i = 0; i < StatusAttack.Length; i++){
			StatusAttack[i].localPosition = Vector3.up * 3000;
		}
		
		UnvaliableCursor.localPosition = Vector3.up * 3000;
		
		//預放置Hero
		WillPlaceHero.transform.localPosition = Vector3.up * 3000;
		WillPlaceHero.gameObject.SetActive(false);
		
		locater.SetActive(false);
	}
	
	private void SetStatusPos(Transform _tempPos, int _x, int _y)
	{
		// Cells are 100 units wide and 90 high with cell (0,0) at (-331,-238); e.g. cell (3,2)
		// lands at (-31,-58).
		_tempPos.localPosition = new Vector3(-331f + 100f*_x,-238f + 90f*_y,0);
	}
	
	private void RestoreStatusPos(Transform _tempPos){
		_tempPos.localPosition = Vector3.up * 3000;
	}
}
