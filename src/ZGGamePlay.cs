/*
 * Sets up a play scene from the player's current map and stage. Start reads the stage type, builds
 * the stage, and initialises the player, UI, screens and sound. LateUpdate then keeps the camera
 * easing after the player. INSTANCE is set in Awake, which Unity runs before any Start.
 */
using UnityEngine;

public class ZGGamePlay : MonoBehaviour
{
	public static ZGGamePlay INSTANCE = null;
	public static System.Action ScreenShot = null;

	public KZZombieScrren _zombieScreen;
	public ZGSpriteScreenSize _background;
	public Transform _cameraTRS;
	public Vector3 _cameraOffset = new Vector3(0f, 0.3f, -10f);

	void Awake()
	{
		INSTANCE = this;
	}

	void Start()
	{
		KZSvCharacter character = KZPlayerData.GetInstance().PlayerCharacter;
		int map = character.CurrentMap;
		int stage = character.CurrentStage;

		// 스테이지 타입 (피버 맵이면 Fever)
		STAGE_TYPE stageType = ZGDataContainer.GetStageType(map, stage);
		ZGBlockManager.BOSS_MAP = stageType == STAGE_TYPE.Boss;
		ZGBlockManager._stageType = KZFeverUI.IsFever ? STAGE_TYPE.Fever : stageType;

		// 시작 맵과 첫 패턴 (피버 맵, 피버 뒤의 마지막 패턴)
		ZGBlockManager.MakeStage(map - 1, stage - 1);

		ZGPlayer.player.Init();

		ZGUIManager._instance._hourglassProc.Init(character);
		ZGUIManager._instance._stageAction.Init(this);

		_zombieScreen.Init();
		MonsterMissileManager.DeleteAll();
		KZPause._instance.CallBackProcess(LOBBY_TYPE.PLAY);
		// Integer division gives one BGM per pair of maps: maps 1 and 2 give 1, and map 3 gives 2.
		ZGSoundMgr.ChangeBGMSound((map + 1) / 2);

		KZPlayerInfoUI.OnChangeUI((ScreenOrientation)PlayerPrefs.GetInt("ScrreenMode", 3) != ScreenOrientation.Portrait);
		_background.Change();
		ZGCloudManager._instance.Play();

		// The camera is placed directly here so the first LateUpdate eases from the player's spot
		// instead of sweeping in from the scene's camera position.
		_cameraTRS.position = ZGPlayer.player.cachedTransform.position + _cameraOffset;
	}

	// 카메라가 플레이어를 따라간다
	void LateUpdate()
	{
		_cameraTRS.position = Vector3.Lerp(_cameraTRS.position, ZGPlayer.player.cachedTransform.position + _cameraOffset, Time.deltaTime * 4f);
	}
}
