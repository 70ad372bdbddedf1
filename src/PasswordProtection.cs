/*
 * When Enter is pressed, compares the typed text with controller.LoginPassword and sets the static
 * StartMenuController.PasswordAccepted on a match. Nothing is checked without a controller or with
 * empty input, and any non-empty attempt is cleared afterwards.
 */
using UnityEngine;

public class PasswordProtection : MonoBehaviour
{
	// Fields
	
	#region Fields

	protected bool termsAccepted = false;
	
	protected string passwordInput = string.Empty;
	

	
	public StartMenuController controller;
	
	#endregion
	
	private void Start()
	{
		passwordInput = string.Empty;
	}
	
	private void Update()
	{
		//Enter is pressed
		if (Input.GetKeyDown(KeyCode.Return))
		{
			CheckPassword();
		}
	}
	
	//Make sure password isn't blank
	
	private void CheckPassword()
	{
		if (controller != null)
		{
			if (passwordInput.Length > 0)
			{
				if (passwordInput == controller.LoginPassword)
				{
					StartMenuController.PasswordAccepted = true;
				}
				else
				{
					Debug.Log("Invalid Password.");
				}
				
				passwordInput = string.Empty;
			}
			else
			{
				Debug.Log("You must enter a password to play.");
			}
		}
	}
}
