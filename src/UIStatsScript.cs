/*
 * Fills the stats page labels with text taken from heroStats.stats: name, primary attributes,
 * level and experience, and combat values. The page is refreshed in OnEnable and in Start.
 */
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

	/// <summary>
	/// On first activation OnEnable runs before Start, so the page is drawn twice; after that, each
	/// re-enable refreshes it here alone.
	/// </summary>
	public void OnEnable()
	{
		UpdateStatsPage();
	}
		


	/// <summary>
	/// Reads the stats object fresh on every call and shows each number with plain ToString, with
	/// no formatting.
	/// </summary>
	public void UpdateStatsPage () {
		SevenPlayerStats stats = heroStats.stats;

		lblName.text = stats.name;

		lblStr.text = stats.str.ToString();
		lblVit.text = stats.vit.ToString();
		lblDex.text = stats.dex.ToString();
		lblInt.text = stats.intel.ToString();
		lblLuk.text = stats.luk.ToString();

		lblExp.text = stats.exp.ToString();
		lblExpToUp.text = stats.expToNextLevel.ToString();
		lblHP.text = stats.hp.ToString();
		lblLvl.text = stats.level.ToString();

		lblDamage.text = stats.damage.ToString();
		lblCritical.text = stats.critical.ToString();
		lblHit.text = stats.hit.ToString();
		lblDodge.text = stats.dodge.ToString();
		lblDef.text = stats.def.ToString();
	}

	void Start()
	{
		UpdateStatsPage();
	}


}
