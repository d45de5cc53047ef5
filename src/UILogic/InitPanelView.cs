/*
 * Drives the start menu: Awake wires every button once and caches the settings list and the video
 * countdown, SetVisible refreshes level, best score and coins from GameManager whenever the panel
 * is shown, and OnEnable/OnDisable tie the banner ad to the panel's visibility. The rewarded video
 * is gated by a two-hour cooldown. The time of the last successful view is kept as a string in
 * PlayerPrefs, CanWatchVideo and Update compare it with the current stamp, and the success
 * callback writes a new stamp. The settings button slides the sound and music toggles open and
 * shut with a DOTween scale.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UILogic;
using GameLogic;
using DG.Tweening;
using CommonCode;

namespace UILogic
{
    public partial class InitPanelView: MonoBehaviour
    {
        private Transform btnList;
        private Transform watchVideoBtn;
        private Text nextWatchVideoTime;
        public InitPanelView()
        {
        }

        private void Awake()
        {
            transform.Find("startBtn").GetComponent<Button>().onClick.AddListener(OnEnterBtn);
            transform.Find("shopBtn").GetComponent<Button>().onClick.AddListener(OnShopBtn);
            transform.Find("settingBtn").GetComponent<Button>().onClick.AddListener(OnSettingBtn);
            transform.Find("list/star").GetComponent<Button>().onClick.AddListener(OnStarBtn);
            transform.Find("list/music").GetComponent<Button>().onClick.AddListener(OnMusicBtn);
            transform.Find("list/sound").GetComponent<Button>().onClick.AddListener(OnSound);
            transform.Find("adBtn").GetComponent<Button>().onClick.AddListener(OnAdBtn);
            btnList = transform.Find("list");
            // Each mute marker starts visible when its PlayerPrefs flag is nonzero, so the icon
            // marks the stopped state rather than the playing one.
            transform.Find("list/music/Image").gameObject.SetActive(PlayerPrefs.GetInt("IsStopBgMusic", 0) == 0 ? false:true);
            transform.Find("list/sound/Image").gameObject.SetActive(PlayerPrefs.GetInt("IsStopSound", 0) == 0 ? false:true);
            watchVideoBtn = transform.Find("watchVideoBtn");
            watchVideoBtn.GetComponent<Button>().onClick.AddListener(OnWatchVideoBtn);
            nextWatchVideoTime = watchVideoBtn.Find("time").GetComponent<Text>();
            SetWatchVideoState();
        }
        private void OnEnable()
        {
            if(AdsManager.instance.isBannerValid())
            {
                AdsManager.instance.setBannerVisiable(true);
            }
            else
            {
                Utils.Logger.LogInfo("Banner广告无效");
            }
        }
        private void OnDisable()
        {
            if(AdsManager.instance.isBannerValid())
            {
                AdsManager.instance.setBannerVisiable(false);
            }
        }
        public void SetLevel(int level)
        {
            transform.Find("level").GetComponent<Text>().text = "LEVEL "+level;
        }
        private void OnEnterBtn()
        {
            GameManager.Instance.ChangeGameState(GameStateEnum.Gaming);
            Utils.SoundManager.Instance.PlaySound("button");
        }
        private void OnShopBtn()
        {
            UIManager.Instance.SetShopPanelVisible(true);
            Utils.SoundManager.Instance.PlaySound("button");
        }
        private void OnSettingBtn()
        {
            // The list's active flag picks the direction; hiding leaves it active until the scale
            // tween ends, so it counts as shown until then.
            if(btnList.gameObject.activeSelf)
            {
                HideBtnList();
            }
            else
            {
                ShowBtnList();
            }
            Utils.SoundManager.Instance.PlaySound("button");
        }
        private void OnStarBtn()
        {
            UIManager.Instance.SetStarPanelVisible(true);
            Utils.SoundManager.Instance.PlaySound("button");
        }
        private void OnMusicBtn()
        {
            Utils.SoundManager.Instance.IsStopBgMusic =!Utils.SoundManager.Instance.IsStopBgMusic;
            Utils.SoundManager.Instance.PlaySound("button");
            // The marker follows the new stopped state, matching how Awake sets it from the saved
            // flag.
            transform.Find("list/music/Image").gameObject.SetActive(Utils.SoundManager.Instance.IsStopBgMusic);
        }
        private void OnSound()
        {
            Utils.SoundManager.Instance.IsStopSound =!Utils.SoundManager.Instance.IsStopSound;
            Utils.SoundManager.Instance.PlaySound("button");
            transform.Find("list/sound/Image").gameObject.SetActive(Utils.SoundManager.Instance.IsStopSound);
        }
        private void OnAdBtn()
        {
            Utils.SoundManager.Instance.PlaySound("button");
        }
        private void SetCoins(int num)
        {
            transform.Find("coins").GetComponent<Text>().text = num.ToString();
        }
        private void SetMaxScore(int max)
        {
            transform.Find("maxScore").GetComponent<Text>().text = max.ToString();
        }
        public void SetVisible(bool isShow)
        {
            this.gameObject.SetActive(isShow);
            // Values are read from GameManager on every show, so coins or scores changed during
            // play appear the next time the menu opens.
            SetLevel(GameManager.Instance.CurrentLevel);
            SetMaxScore(GameManager.Instance.MaxScore);
            SetCoins(GameManager.Instance.TotalCoins);
        }
        private void ShowBtnList()
        {
            // The object is activated before the tween so the scale animation can be seen; it
            // grows to full height in 0.3 seconds.
            btnList.gameObject.SetActive(true);
            btnList.DOScaleY(1f, 0.3f);
        }
        private void HideBtnList()
        {
            // Deactivation waits for the shrink to finish; otherwise the list would vanish at once
            // without the animation.
            btnList.DOScaleY(0f, 0.3f).onComplete =()=>{
                btnList.gameObject.SetActive(false);
            };
        }
        //观看视频
        private void OnWatchVideoBtn()
        {
            // The ad is shown only if the cooldown has passed and a rewarded video is loaded;
            // otherwise an error message and error sound follow, and the button sound plays in
            // every case.
            if (CanWatchVideo())
            {//判断时间
                if( AdsManager.instance.isRewardedVideoValid(GameManager.Instance.rewardAdId))
                {
                    AdsManager.instance.rewardedVideo( GameManager.Instance.rewardAdId, HanderWatchVideoSucc, HanderWatchVideoFail);
                }
                else
                {
                    Utils.Logger.LogInfo("奖励视频初始化失败");
                    UIManager.Instance.SetMsgPanelVisible(true,"未请求到广告");
                    Utils.SoundManager.Instance.PlaySound("error");
                }
            }
            Utils.SoundManager.Instance.PlaySound("button");
        }
        /// <summary>
        /// Seconds accumulated since the countdown label was last refreshed.
        /// </summary>
        float updateDuration = 0;
        private void Update()
        {
            if(updateDuration >=0.5f)//减少更新频率
            {
                updateDuration =0;
                if (!CanWatchVideo())
                {
                    long lastWatchVideoTime = Convert.ToInt64(PlayerPrefs.GetString("watchVideoTimeStamp","0"));
                    long timeNow = Utils.TimeUtil.GetNowTimeStamp();
                    // Remaining wait in seconds, split into hours, minutes and seconds; for
                    // example 1000 seconds elapsed gives 6200, which prints as 01:43:20.
                    int second =7200 -(int)(timeNow-lastWatchVideoTime);
                    int hour = second/3600;
                    int min = (second%3600)/60;
                    int s = ((second%3600)%60);
                    nextWatchVideoTime.text = string.Format("{0}:{1}:{2}",
                     hour.ToString("00"), min.ToString("00"), s.ToString("00"));
                }
            }
            updateDuration +=Time.deltaTime;
        }
        private bool CanWatchVideo()
        {
            // A missing stamp defaults to 0, so the elapsed time equals the current stamp and the
            // video counts as available.
            long lastWatchVideoTime = Convert.ToInt64(PlayerPrefs.GetString("watchVideoTimeStamp","0"));
            long timeNow = Utils.TimeUtil.GetNowTimeStamp();
            if((timeNow-lastWatchVideoTime) < 7200)//秒数:2小时
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// The countdown shows only while the next video has to wait.
        /// </summary>
        private void SetWatchVideoState()
        {
            nextWatchVideoTime.gameObject.SetActive(!CanWatchVideo());
        }

        private void HanderWatchVideoSucc()
        {
            Utils.Logger.LogInfo("观看奖励视频成功");
            // Saving the current stamp starts a new two-hour wait, and the countdown label is
            // shown again.
            PlayerPrefs.SetString("watchVideoTimeStamp", Utils.TimeUtil.GetNowTimeStamp().ToString());
            SetWatchVideoState();
        }

        private void HanderWatchVideoFail()
        {
            Utils.Logger.LogInfo("观看奖励视频失败");
            // Failure leaves the stored stamp unchanged, so the cooldown does not restart.
            SetWatchVideoState();
        }
    }
}
