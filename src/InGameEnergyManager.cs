using UnityEngine;

public class InGameEnergyManager : MonoBehaviour
{
	public static InGameEnergyManager Instance;

	public UILabel energyLabel;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		OnVideoAdRewardsComplete();
	}

	// Called after a video ad has refilled the energy.
	public void OnVideoAdRewardsComplete()
	{
		energyLabel.text = SceneManager.instance.playerData.energy + "/" + SevenConstants.MAX_ENERGY_ALLOWED;
	}
}
