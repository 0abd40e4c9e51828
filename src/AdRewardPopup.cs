using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The panel that tells the player what an ad gave.
/// </summary>
public class AdRewardPopup : MonoBehaviour
{
	private static AdRewardPopup instance;
	public static AdRewardPopup Instance
	{
		get { return instance; }
	}

	public GameObject popupPanel;
	public Text amountText;

	void Awake()
	{
		instance = this;
	}

	public void ShowPopup(GameState.AdRewardType reward, int amount, bool show)
	{
		amountText.text = "+" + amount;
		popupPanel.SetActive(show);
	}
}
