/*
 * On click, saves the name typed into the camera's EditName field as PlayerName and opens the
 * multiplayer menu, but only if the name is not empty.
 */
using System;
using UnityEngine;

public class ConfirmName : MonoBehaviour
{
	void OnMouseDown()
	{
		String name = Camera.main.GetComponent<EditName>().PlayerName;
		if(name != String.Empty)
		{
			PlayerPrefs.SetString("PlayerName", name);
			Application.LoadLevel("MultiplayerMenu");
		}
	}
}
