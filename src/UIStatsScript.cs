using UnityEngine;

public class UIStatsScript : MonoBehaviour {


	public WarriorScript heroStats;

	//Header
	public UILabel lblName;

	//PS
	public UILabel lblStr;
	public UILabel lblVit;
	public UILabel lblDex;
	public UILabel lblInt;
	public UILabel lblLuk;

	//Level and Exp
	public UILabel lblExp;
	public UILabel lblExpToUp;
	public UILabel lblHP;
	public UILabel lblLvl;

	//Slo Stats
	public UILabel lblDamage;
	public UILabel lblCritical;
	public UILabel lblHit;
	public UILabel lblDodge;
	public UILabel lblDef;

	public void OnEnable()
	{
		UpdateStatsPage();
	}
		


	public void UpdateStatsPage () {
	}

	void Start()
	{
		UpdateStatsPage();
	}


}
