/*
 * Shows a five-star rating panel. Each star's click goes through StarItem to SetStar, which stores
 * the count, lights that many stars and enables confirm only when the count is above zero.
 * OnEnable resets to zero whenever the panel is shown. Confirm hides the panel and passes the
 * count to StarManager.
 */
using System.Collections.Generic;
using GameLogic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Utils;

// 五星好评的界面
public class StarPanelView : MonoBehaviour
{
    private List<StarItem> starList = new List<StarItem>();
    /// <summary>
    /// The starting value of 5 is replaced by SetStar(0) in OnEnable before any click.
    /// </summary>
    private int starNum = 5;

    private void Awake()
    {
		for (int i = 1; i <= 5; i++)
		{
			// Children must be named star1 to star5, so list index i-1 holds the star with id i.
			GameObject item = transform.Find("starList/star" + i).gameObject;
			StarItem starItem = new StarItem(i, item, this);
			starList.Add(starItem);
		}

		transform.Find("sureBtn").GetComponent<Button>().onClick.AddListener(OnSureBtn);
		 
		transform.Find("laterBtn").GetComponent<Button>().onClick.AddListener(OnLaterBtn);
    }


	private void OnEnable()
	{
		
		SetStar(0);
	}

	//星星没选之前ok按钮不能点击
	private void SetOkBtnEnable(bool isEnable) 
	{
		Image okBtn = transform.Find("sureBtn").GetComponent<Image>();
		if(isEnable){
			okBtn.color = new Color(1f, 1f, 1f);
		}
		else{
			// The grey tint together with raycastTarget false makes the button look and act
			// disabled.
			okBtn.color = new Color(100f/255, 100f/255, 100f/255);
		}
		okBtn.raycastTarget = isEnable;
	}

	public void SetStar(int starNum)
	{
		this.starNum = starNum;
		for (int i = 1; i <= 5; i++)
		{
			// For example, starNum 3 lights stars 1 to 3 and clears 4 and 5.
			starList[i - 1].SetChoose(starNum >= i);
		}

		SetOkBtnEnable(starNum > 0);
	}

	private void OnSureBtn()
	{
		SoundManager.Instance.PlaySound("button");

		SetVisible(false);

		StarManager.Instance.CurrentStar = starNum;

		// Three or four stars records the current level, while five stars on Android opens the
		// store.
		if (starNum == 3 || starNum == 4)
		{
			StarManager.Instance.Get34StarLevel = GameManager.Instance.CurrentLevel;
		}
		else if (starNum == 5 && Application.platform == RuntimePlatform.Android)
		{ 
			AndroidSdkManager.Instance.GotoPlayStore();
		}
	}

	private void OnLaterBtn()
	{
		SetVisible(false);
		SoundManager.Instance.PlaySound("button");
	}

	public void SetVisible(bool isShow)
	{
		gameObject.SetActive(isShow);
	}

	private class StarItem
	{
		int id;
		GameObject star;
		GameObject icon;

		StarPanelView view;
		public StarItem(int id, GameObject star, StarPanelView view)
		{
			this.id = id;
			this.star = star;
			star.GetComponent<Button>().onClick.AddListener(OnStar);

			icon = star.transform.Find("icon").gameObject;

			this.view = view;
		}

		private void OnStar()
		{
			view.SetStar(id);
		}

		//设置成选中状态
		public void SetChoose(bool isChoose)
		{
			icon.SetActive(isChoose);
		}
	}
}
