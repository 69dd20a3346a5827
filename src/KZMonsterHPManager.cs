/*
 * Drives monster HP gauges and floating damage numbers drawn over the play view on the UI layer.
 * ZGMonsterHPManager is a scene singleton: GetGauge clones a gauge under it and links gauge and
 * monster both ways, and its two cameras convert play-space positions to UI space. Each
 * ZGMonsterHpGauge builds segment sprites in Start, sized to the monster's maximum HP, then stays
 * hidden until UpdateHP subtracts damage, shows it and redraws the segments. ZGDamageItem places a
 * damage label over a world point and keeps it there as the camera moves.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Gauge tiers. Each step up makes one segment stand for ten times more HP, from 1 HP at SMALL to
/// 1,000,000 at XXXXLARGE.
/// </summary>
public enum MONSTER_HP_SIZE
{
	SMALL,
	MEDIUM,
	LARGE,
	XLARGE,
	XXLARGE,
	XXXLARGE,
	XXXXLARGE
}


public class ZGDamageItem : MonoBehaviour
{
	public UILabel _label;

	private static Color _criColor = new Color(1.0f, 0.9f, 0.0f);
	
	Camera _uiCamera;
	Transform _thisTrs;
	
	void Awake()
	{
		_thisTrs = transform;
	}

	public Vector3 _offset = Vector3.zero;
	
	Vector3 _initPos = Vector3.zero;
	
	public void Init(Camera uiCamera, Transform target, int damage, bool isCri)
	{
		if(_label != null)	
		{
			_label.text = damage.ToString();
			// Critical hits are tinted yellow and start three times larger, shrinking to normal
			// size over 0.2 s.
			_label.color = isCri? _criColor : _label.color;
			if(isCri)
			{
				_thisTrs.localScale = Vector3.one * 3;
				TweenScale.Begin(gameObject, 0.2f, Vector3.one);
			}
		}
		
		_uiCamera = uiCamera;
		
		// The anchor is the target's position at the moment of the hit plus _offset, with a random
		// x jitter of up to 0.05 so stacked numbers spread apart.
		_initPos = target.position + _offset;
		_initPos.x += UnityEngine.Random.Range(-0.05f, 0.05f);
		Vector3 ViewportPoint = Camera.main.WorldToViewportPoint(_initPos);
		ViewportPoint = uiCamera.ViewportToWorldPoint(ViewportPoint);
		ViewportPoint.z = 0;
		_thisTrs.position = ViewportPoint;
		
	}
	
	void LateUpdate()
	{
		// The fixed anchor is reprojected each frame from the main camera into the UI camera. The
		// label stays over the hit spot instead of following the target, and zeroing z keeps it on
		// the UI plane.
		Vector3 ViewportPoint = Camera.main.WorldToViewportPoint(_initPos);
		ViewportPoint = _uiCamera.ViewportToWorldPoint(ViewportPoint);
		ViewportPoint.z = 0;

		_thisTrs.position = ViewportPoint;
	}
	
	public void DestoryItem()
	{
		Destroy(gameObject);
	}
}

public class ZGMonsterHPManager : MonoBehaviour
{
	private static ZGMonsterHPManager _instance = null ;
	public Camera _playCamera;
	public Camera _uiCamera;
	
	void Awake()
	{
		// The last instance to wake is the one every static method uses.
		_instance = this;
	}
	
	public static void GetGauge(ZGMonster mon)
	{
		Transform prefab = ZGDataContainer.GetPrefab("MonsterHPGauge");
		
		if(prefab != null)
		{
			Transform cached = GameObject.Instantiate(prefab);
			
			// Requires an awakened manager, since _instance is dereferenced here without a check.
			cached.parent = _instance.transform;
			cached.localScale = Vector3.one;
			cached.localPosition = Vector3.zero;
			ZGMonsterHpGauge hpGauge = cached.GetComponent<ZGMonsterHpGauge>();
			hpGauge._target = mon;
			mon._gauge = hpGauge;
		}
	}
	
	public static Vector3 NewPosPlayToUI(Vector3 pos)
	{
		if(_instance != null)
		{
			Vector3 viewPos = _instance._playCamera.WorldToViewportPoint(pos);
			return _instance._uiCamera.ViewportToWorldPoint(viewPos);	
		}
		
		// With no manager, every position maps to the origin.
		return Vector3.zero;
	}	
	
	public static Camera GetUICamera()
	{
		if(_instance != null)
			return _instance._uiCamera;
		else
			return null;
	}
}


public class ZGMonsterHpGauge : MonoBehaviour
{
	public ZGMonster _target;
	/// <summary>
	/// Tint (1, 0, 1, 1), used for the XXLARGE tier.
	/// </summary>
	private static Color BORA = new Color(255.0f / 255.0f, 0.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f);
	Color _largeColor = Color.white;
	
	public MONSTER_HP_SIZE _sizeType;
	
	Transform _thisTRS;
	/// <summary>
	/// True while the segment children are hidden for being off screen.
	/// </summary>
	bool _childOff = false;
	
	List<UISprite> _hpSprite = new List<UISprite>();

	public Vector3 _offset = Vector3.zero;

	void Start()
	{
		_thisTRS = transform;
		MakeHP(_target);

		_offset.x = 0;
		// The vertical offset comes from monster data and is added to the projected position in
		// every LateUpdate.
		_offset.y = _target._monsterData.HP_Offset_Y;
	}
	
	bool IsOnChild(Vector3 pos)
	{
		Camera cameraUI = ZGMonsterHPManager.GetUICamera();
		
		if(cameraUI != null)
		{
			Vector3 viewPos = cameraUI.WorldToViewportPoint(pos);
			// Points more than 1% of the viewport outside the UI camera's view count as off
			// screen. With no UI camera, the gauge always counts as on screen.
			if(viewPos.x < -0.01f || viewPos.x > 1.01f || viewPos.y > 1.01f || viewPos.y < -0.01f)
			{
				return false;
			}
		}
		return true;
	}
	

	void LateUpdate()
	{
		if(_target != null)
		{	
			bool isOn = IsOnChild(_thisTRS.position);
			// Equality here means visibility changed since the last toggle, so children are
			// switched only on transitions.
			if(isOn == _childOff)			
			{			
				for(int i = 0; i < _thisTRS.childCount; ++i)
				{
					_thisTRS.GetChild(i).gameObject.SetActive(isOn);
				}
				_childOff = !isOn;
			}
		}	
		
		if(_target != null)
		{
			Vector3 pos = ZGMonsterHPManager.NewPosPlayToUI(_target._thisTRS.position);
			pos.z = 0;

			transform.position = pos + _offset;			
		}
		else
			Destroy(gameObject);

	}
	
	
	public void UpdateHP(int damage)
	{
		gameObject.SetActive(true);
		// Lethal damage zeroes the monster's HP and destroys the gauge instead of redrawing it.
		if(damage >= _target._monsterData.HP)
		{
			_target._monsterData.HP = 0 ;
			
			_hpSprite.Clear();
			_hpSprite = null;
			Destroy(gameObject);
			return;
		}
		
		_target._monsterData.HP -= damage;
		
		for(int i = 0; i < _hpSprite.Count; ++i)
		{
			_hpSprite[i].enabled = false;
		}
		
		// The tier stays the one chosen from maximum HP. In XLARGE, HP 2350 taking 1200 leaves
		// 1150: segment 0 is full, segment 1 shows a 0.15 fill, and the rest stay disabled.
		int Monsterhp = _target._monsterData.HP;
		int count = GetMakeCount(_sizeType, Monsterhp);
		double restValue = GetMakeRestValue(_sizeType, Monsterhp);
		
		for(int i = 0; i < count; ++i)
		{
			_hpSprite[i].enabled = true;
		}

		if(restValue > 0.0)
		{
			_hpSprite[count].enabled = true;
			_hpSprite[count].fillAmount = (float)restValue;
		}
	}
	
	
	public void MakeHP(ZGMonster target)
	{
		_hpSprite.Clear();
		_target = target;
		
		int maxHP= _target._monsterData.HP;
		
		// The tier follows the digit count of maximum HP, so 2350 is XLARGE.
		if(maxHP >= 1000000)
			_sizeType = MONSTER_HP_SIZE.XXXXLARGE;
		else if(maxHP >= 100000)
			_sizeType = MONSTER_HP_SIZE.XXXLARGE;
		else if(maxHP >= 10000)
			_sizeType = MONSTER_HP_SIZE.XXLARGE;
		else if(maxHP >= 1000)
			_sizeType = MONSTER_HP_SIZE.XLARGE;
		else if(maxHP >= 100)
			_sizeType = MONSTER_HP_SIZE.LARGE;
		else if(maxHP >= 10)
			_sizeType = MONSTER_HP_SIZE.MEDIUM;
		else
			_sizeType = MONSTER_HP_SIZE.SMALL;
		
		Transform hpPrefab = null;
		
		switch(_sizeType)
		{
			case MONSTER_HP_SIZE.SMALL:
			{
				hpPrefab = ZGDataContainer.GetPrefab("HP S Sprite");
				_largeColor = Color.white;
				}
				break;
			case MONSTER_HP_SIZE.MEDIUM:
			{
				hpPrefab = ZGDataContainer.GetPrefab("HP M Sprite");
				_largeColor = Color.white;
				}
				break;
			case MONSTER_HP_SIZE.LARGE:
			{
				_largeColor = Color.red;
				hpPrefab = ZGDataContainer.GetPrefab("HP L Sprite");
				}
				break;
			case MONSTER_HP_SIZE.XLARGE:
			{
				_largeColor = Color.blue;
				hpPrefab = ZGDataContainer.GetPrefab("HP L Sprite");
				}
				break;
			case MONSTER_HP_SIZE.XXLARGE:
				{
				_largeColor = BORA;
				hpPrefab = ZGDataContainer.GetPrefab("HP L Sprite");
				}
				break;
			case MONSTER_HP_SIZE.XXXLARGE:
				{
					_largeColor = Color.white;
					hpPrefab = ZGDataContainer.GetPrefab("HP XXXL Sprite");
				}
				break;
			case MONSTER_HP_SIZE.XXXXLARGE:
				{
					_largeColor = Color.white;
					hpPrefab = ZGDataContainer.GetPrefab("HP XXXXL Sprite");
				}
				break;
		}
		
		
		if(hpPrefab == null)
		{
			ZGLog.LogError("hpPrefab is Null");
			return;
		}
		
		int hpMakeCount = GetMakeCount(_sizeType, maxHP);
		double hpRestValue = GetMakeRestValue(_sizeType, maxHP);
		
		
		int vertical = 0, hor = 0;
		
		int totalHor = 0;
		// SMALL never has a partial segment, because GetMakeRestValue returns 0 for it.
		if(_sizeType == MONSTER_HP_SIZE.SMALL)
			totalHor = hpMakeCount;
		else
			totalHor = (hpRestValue > 0.0)? hpMakeCount + 1: hpMakeCount;
		
		// A row holds at most four segments, and centring uses the width of one full row.
		totalHor = Mathf.Min(totalHor, 4);
		
		for(int i = 0; i < hpMakeCount; ++i)
		{
			hor = i % 4;
			vertical = i / 4;
			
			Transform cached = GameObject.Instantiate(hpPrefab);
			cached.parent = transform;
			cached.localScale = Vector3.one;
			cached.localPosition = Vector3.zero;
			
			if(cached != null)
			{
				UISprite hpSprite = cached.GetComponent<UISprite>();
				hpSprite.color = _largeColor;
				
				if(hpSprite != null)
				{
					// For 2350: count is 2, rest 0.35 and totalHor 3. With width w, the full
					// segments sit at x = -1.5w and -0.5w and the partial one at 0.5w. Each
					// further row of four sits one sprite height higher.
					cached.localPosition = new Vector3((-0.5f * totalHor * hpSprite.width) + (hor * hpSprite.width), vertical * hpSprite.height);
					_hpSprite.Add(hpSprite);
				}
			}
		}
		
		if(hpRestValue > 0.0)
		{
			Transform cached = Instantiate(hpPrefab);
			cached.parent = transform;
			cached.localScale = Vector3.one;
			cached.localPosition = Vector3.zero;
			// The partial segment takes the slot after the last full one, moving to the next row
			// after every four.
			hor = (hor+1) % 4; 
			vertical = hpMakeCount / 4; 
			
			if(cached != null)
			{
				UISprite hpSprite = cached.GetComponent<UISprite>();
				
				if(hpSprite != null)
				{
					cached.localPosition = new Vector3((-0.5f * totalHor * hpSprite.width) + (hor * hpSprite.width), vertical * hpSprite.height);
					hpSprite.fillAmount = (float)hpRestValue;
					hpSprite.color = _largeColor;
					_hpSprite.Add(hpSprite);
				}
			}}
		
		// The gauge starts hidden, and UpdateHP activates it on the first hit.
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Number of full segments: HP divided by the tier's unit, truncated.
	/// </summary>
	public int GetMakeCount(MONSTER_HP_SIZE size, int maxHP)
	{
		int count = 0;
		switch(size)
		{
			case MONSTER_HP_SIZE.XXXXLARGE:
				count = maxHP / 1000000;
				break;
			case MONSTER_HP_SIZE.XXXLARGE:
				count = maxHP / 100000;
				break;
			case MONSTER_HP_SIZE.XXLARGE:
				count = maxHP / 10000;
				break;
			case MONSTER_HP_SIZE.XLARGE:
				count = maxHP / 1000;
				break;
			case MONSTER_HP_SIZE.LARGE:
				count = maxHP / 100;
				break;
			case MONSTER_HP_SIZE.MEDIUM:
				count = maxHP / 10;
				break;
			case MONSTER_HP_SIZE.SMALL:
				count = maxHP;
				break;
		}
		
		return count;
	}
	
	/// <summary>
	/// Fraction of one more segment: HP modulo the unit, divided by the unit. SMALL matches no case
	/// and returns 0.
	/// </summary>
	public double GetMakeRestValue(MONSTER_HP_SIZE size, int maxHP)
	{
		int restHP = 0;
		double restValue = 0.0;
		switch(size)
		{
			case MONSTER_HP_SIZE.XXXXLARGE:
				restHP = maxHP % 1000000;
				restValue = restHP * (1 / 1000000.0f);
				break;
			case MONSTER_HP_SIZE.XXXLARGE:
				restHP = maxHP %  100000;
				restValue = restHP * (1 / 100000.0f);
				break;
			case MONSTER_HP_SIZE.XXLARGE:
				restHP = maxHP % 10000;
				restValue = restHP * (1 / 10000.0f);
				break;
			case MONSTER_HP_SIZE.XLARGE:
				restHP = maxHP % 1000;
				restValue = restHP * (1 / 1000.0f);
				break;
			case MONSTER_HP_SIZE.LARGE:
				restHP = maxHP % 100;
				restValue = restHP * (1 / 100.0f);
				break;
			case MONSTER_HP_SIZE.MEDIUM:
				restHP = maxHP % 10;
				restValue = restHP * (1 / 10.0f);
				break;
		}
		
		return restValue;
	}
}
