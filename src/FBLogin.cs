using System;
using System.Collections.Generic;
using Facebook.Unity;

public static class FBLogin
{
	/// <summary>Asks the player to sign in; onComplete runs when login ends, whatever the outcome.</summary>
	public static void PromptForLogin(Action onComplete)
	{
		FB.LogInWithReadPermissions(new List<string> { "public_profile", "user_friends" }, result => onComplete());
	}
}
