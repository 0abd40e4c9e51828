/*
 * Mirrors the Facebook headers, profile picture and loading indicator in a second scene. It
 * registers itself as a static instance, which FacebookManager finds in Start and fills with
 * itself as fbManager. Its buttons pass login, brag and challenge on to that manager.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class SecondaryFBUI : MonoBehaviour 
{
    private static SecondaryFBUI instance;
    public static SecondaryFBUI Instance
    {
        get { return instance; }
    }

    public FacebookManager fbManager;

    public GameObject HeaderNotLoggedIn, HeaderLoggedIn;
    public GameObject LoadingText;
    public Button LoginButton;
    
    public RawImage ProfilePic;
    public Text WelcomeText;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
    }

    void Update()
    {
        // Copies the manager's loading indicator state every frame; fbManager must already be
        // assigned by then.
        if (fbManager.LoadingText.activeSelf)
        {
            LoadingText.SetActive(true);
        }
        else
        {
            LoadingText.SetActive(false);
        }
    }

    public void RedrawUI()
    {
        if(Facebook.Unity.FB.IsLoggedIn)
        {
            HeaderLoggedIn.SetActive(true);
            HeaderNotLoggedIn.SetActive(false);
        }
        
        if(GameStateManager.UserTexture != null && !String.IsNullOrEmpty(GameStateManager.Username))
        {
            ProfilePic.enabled = true;
            ProfilePic.texture = GameStateManager.UserTexture;
            WelcomeText.text = "Welcome "+GameStateManager.Username + "!";
            LoadingText.SetActive(false);
        }      
    }

	public void OnLoginClicked()
	{
        fbManager.OnLoginClick();
	}

	/// <summary>
	/// The index argument is ignored, because the manager picks the menu itself in GetMenuIndex.
	/// </summary>
	public void OnChallengeClicked(int index)
	{
        fbManager.OnChallengeClicked();
	}
	
	public void OnBragClicked(int index)
	{
        fbManager.OnBragClicked();
	}

    public void Close()
    {
        // Hides the object two levels above the loading text, not the text itself.
        LoadingText.transform.parent.parent.gameObject.SetActive(false);
    }
}
