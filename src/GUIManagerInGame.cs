using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The mission's GUI: its play state, the cash won, and the armor and grenades the player holds (kept in
/// PlayerPrefs).
/// </summary>
public class GUIManagerInGame : MonoBehaviour
{
	public enum GamePlayState
	{
		PLAYING,
		SUCCESS,
		FAILED
	}

	private static GUIManagerInGame instance;
	public static GUIManagerInGame Instance
	{
		get { return instance; }
	}

	public GamePlayState stateGame;
	public int randomCash;
	public Text totalCahsOnSuccessText;
	public AudioClip popSound;

	void Awake()
	{
		instance = this;
	}

	public void IncrementArmor(int amount)
	{
		PlayerPrefs.SetInt("Armor", PlayerPrefs.GetInt("Armor") + amount);
	}

	public void IncrementArmorAndEquip(int amount)
	{
		IncrementArmor(amount);
		PlayerPrefs.SetInt("ArmorEquipped", 1);
	}

	public void IncrementGrenades(int amount)
	{
		PlayerPrefs.SetInt("Grenades", PlayerPrefs.GetInt("Grenades") + amount);
	}

	public void PopSound()
	{
		AudioSource.PlayClipAtPoint(popSound, transform.position);
	}
}
