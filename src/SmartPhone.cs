/*
 * Drives an in-game phone screen with a home icon, a list of app objects and a light toggle with a
 * sliding switch. Opening an app hides the icon and shows that app, and OnHome closes the text
 * window, restores the icon and hides every app. OnLightSwitch flips the light renderer, moves the
 * switch between the position captured in Awake and lightswitch_target, and then raises
 * OnLightCheck with the new state. IsQRScaner reports whether app 0 is currently shown.
 */
using UnityEngine;
using EscapeSystem;
using SpriteModule;

public class SmartPhone : MonoBehaviour
{
	[SerializeField] private GameObject icon;
	[SerializeField, Malee.Reorderable] private GameObjectList applis;
	[SerializeField] private SpriteRenderer light;
	[SerializeField] private EscapeSystem.UpObjEvent lightswitch;
	[SerializeField] private Transform lightswitch_target;
	public SpriteRenderer qrcode;

	private Vector3 switch_initpos;

	public delegate void LightCheck(bool islight);
	public event LightCheck OnLightCheck;

	public bool IsLight
	{
		get { return light.enabled; }
		set { light.enabled = value; }
	}

	public bool IsQRScaner
	{
		get { return applis[0].activeSelf; }
	}

	private void Awake()
	{
		switch_initpos = lightswitch.LocalPosition;
	}

	public void OnAppli(int index)
	{
		AudioController.Play("st_2_camera_st3_smartphone");
		icon.SetActive(false);
		applis[index].SetActive(true);
		if(index == 0)
		{
			// The QR hint text shows when qrcode is unassigned or when its renderer is disabled.
			if(qrcode != null)
			{
				if(!qrcode.enabled)
				{
					Singleton<BaseGameManager>.Instance.TextWindowShow_Common("スマホのQR");
				}
			}
			else
			{
				Singleton<BaseGameManager>.Instance.TextWindowShow_Common("スマホのQR");
			}
		}
	}

	public void OnLightSwitch()
	{
		AudioController.Play("switch");
		IsLight = !IsLight;
		lightswitch.LocalPosition = !IsLight ? switch_initpos : lightswitch_target.localPosition;
		if(IsLight)
		{
			Singleton<BaseGameManager>.Instance.TextWindowShow_Common("スマホのライト_ON");
		}
		else
		{
			Singleton<BaseGameManager>.Instance.GetTextWindow.OnClose();
		}
		if(OnLightCheck != null)OnLightCheck(IsLight);
	}

	public void OnHome()
	{
		AudioController.Play("btn");
		Singleton<BaseGameManager>.Instance.GetTextWindow.OnClose();
		icon.SetActive(true);
		for(int i=0; i<applis.Count; i++)
		{
			applis[i].SetActive(false);
		}
	}
}
