/*
 * Fills an avatar panel that shows rod details in the Ocean level and the avatar image elsewhere.
 * Start picks the visible elements by level name and then loads the equipped rod. Rod equipment
 * changes and battle updates reload it. During battle, when _inGameRod is set, the stats image is
 * tinted by how far the player force exceeds the fish force.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIInGameAvatar : MonoBehaviour {
	public Text _rodLevel;
	public Text _playerLevel;
	public Text _levelLabel;
	public Image _rodImage;
	public Image _avatarImage;
	public Image _rodImageStats;
	
	InventoryRodData.InventoryRod _rodData;
	
	public bool _inGameRod;

	// Use this for initialization
	void OnEnable () {
		EventManager.onChangeGameSceneEvent += HandleonChangeGameSceneEvent;
		EventManager.onChangeRodEquipmentEvent += HandleonChangeRodEquipmentEvent;
		EventManager.onUpdateUIRodInGameBattleEvent += HandleonUpdateUIRodInGameBattleEvent;
	}

	void HandleonUpdateUIRodInGameBattleEvent (float pForce, float fForce)
	{
		UpdateRodEquipment();
		if(!_inGameRod)	{return;}
		
		// Only the size of the fish force is compared. With pForce 50, an fForce of -25 gives diff
		// 25 and a white tint (logged as green), 40 gives 10 and orange, and 55 gives -5 and red.
		fForce = Mathf.Abs(fForce);
		float diff = pForce - fForce;
		if(diff>20f)
		{
			_rodImageStats.color = new Color(1,1,1);
			Debug.Log("Green Rod Stats "+pForce +" <> "+fForce);
		}
		else if(diff>0)
		{
			_rodImageStats.color = new Color(1,0.5f,0);
			Debug.Log("Orange Rod Stats "+pForce +" <> "+fForce);
		}
		else 
		{
			_rodImageStats.color = new Color(1,0,0);
			Debug.Log("Red Rod Stats "+pForce +" <> "+fForce);
		}
	}
	
	void OnDisable() {
		EventManager.onChangeGameSceneEvent -= HandleonChangeGameSceneEvent;
		EventManager.onChangeRodEquipmentEvent -= HandleonChangeRodEquipmentEvent;
		EventManager.onUpdateUIRodInGameBattleEvent -= HandleonUpdateUIRodInGameBattleEvent;
		
	}
	
	void Start () {
		if(Application.loadedLevelName=="Ocean")
		{
			_avatarImage.enabled=false;
			_rodLevel.enabled=true;
			_playerLevel.enabled=false;
			
		}
		else
		{
			_avatarImage.enabled=true;
			_rodLevel.enabled=false;
			_playerLevel.enabled=false;
			_levelLabel.enabled=false;
		}
		UpdateRodEquipment();
	}
	
	void HandleonChangeRodEquipmentEvent ()
	{
		UpdateRodEquipment();
	}
	
	void UpdateRodEquipment()
	{
		// Outside the Ocean level nothing is loaded, so the rod text and sprite keep their earlier
		// values.
		if(Application.loadedLevelName=="Ocean")
		{
			_rodData = InventoryRodData.Instance.GetEquippedData();
			_rodLevel.text = "" + _rodData.level.ToString();
			_rodImage.sprite =  Resources.Load<Sprite>("Assets/Textures/Rods/Rod"+RodModel.Instance.GetRodData(_rodData.rodId).rodId.Replace("I",string.Empty));
		}
	}
	
	void UpdatePlayerAvatar()
	{
		_playerLevel.text = ""+PlayerProgressionData.Instance.PlayerLevel;
		
	}
	
	void HandleonChangeGameSceneEvent (GameController.GameScene gameScene)
	{
	}
}
