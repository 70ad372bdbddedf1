// Stand-in for xmStoreSDK (the carrier billing, gift-code and sign-up service): answers unpaid and refuses, calls no address; a success event fires only through RaiseSuccessForTest.
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

public class xmStoreSDK : MonoBehaviour
{
	private static xmStoreSDK current;

	public static xmStoreSDK instance
	{
		get
		{
			if (current == null)
			{
				current = new GameObject("xmStoreSDK").AddComponent<xmStoreSDK>();
			}
			return current;
		}
	}

	public event Action buyCharacter1Success, buyCharacter2Success, buyCharacter3Success, buyCharacter4Success;
	public event Action buyCrystal1Success, buyCrystal2Success, buyCrystal3Success;
	public event Action buyCoin1Success, buyCoin2Success, buyCoin3Success;
	public event Action buyChapter2Success, buyChapter3Success, buyChapter4Success;

	void Awake()
	{
		if (current == null || current == this)
		{
			current = this;
			DontDestroyOnLoad(gameObject);
		}
	}

	IEnumerator UseActiveCode(string code)
	{
		yield return null;
		xmMessageMenu.instance.Error();
		Menu.instance.OpenPage((int)Menu.MenuPageType.startLoading);
	}

	IEnumerator ActiveSignUp(string phone)
	{
		yield return null;
		xmMessageMenu.instance.SignUpError("03");
		Menu.instance.OpenPage((int)Menu.MenuPageType.startLoading);
	}

	public void Buy(string product)
	{
		Debug.Log("xmStoreSDK: " + product + " not paid");
	}

	public void RaiseSuccessForTest(string eventName)
	{
		var handler = (Action)GetType().GetField(eventName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(this);
		if (handler != null)
		{
			handler();
		}
	}
}
