/*
 * Drives the end-of-game panel: go home, restart, or watch a rewarded video for an extra life, and
 * show the reward coin count each time the panel appears. The video path asks AdsManager about the
 * game's reward ad id. Success sets the extra-life flag and returns to play. When no ad is ready,
 * the panel shows a message and plays the error sound.
 */
using UnityEngine;
using UnityEngine.UI;
using Utils;
using GameLogic;
using CommonCode;

namespace UILogic
{
    public partial class EndPanelView : MonoBehaviour
    {
        private void Awake()
        {
            // Child names must match the panel's hierarchy. Find returns null for a missing child,
            // and the GetComponent call then throws.
            transform.Find("homeBtn").GetComponent<Button>().onClick.AddListener(OnHomeBtn);
            transform.Find("restartBtn").GetComponent<Button>().onClick.AddListener(OnRestartBtn);
            transform.Find("video").GetComponent<Button>().onClick.AddListener(OnWatchVideo);
        }

        /// <summary>
        /// Refreshes the coin text every time the panel is enabled, not only once.
        /// </summary>
        private void OnEnable()
        {
            SetRewardCoin();
        }

        private void OnHomeBtn()
        {
            GameManager.Instance.ChangeGameState(GameStateEnum.Init);
            SoundManager.Instance.PlaySound("button");
        }

        private void OnRestartBtn()
        {
            GameManager.Instance.ChangeGameState(GameStateEnum.Gaming);
            SoundManager.Instance.PlaySound("button");
        }

        private void OnWatchVideo()
        {
            if (AdsManager.instance.isRewardedVideoValid(GameManager.Instance.rewardAdId))
            {
                // The success callback runs later from AdsManager.Update, after the video closes
                // with a reward. The fail callback only logs.
                AdsManager.instance.rewardedVideo(GameManager.Instance.rewardAdId, delegate ()
                {
                    Utils.Logger.LogInfo("观看奖励视频成功");
                    OnVideoEnd();

                }, delegate () {
                    Utils.Logger.LogInfo("观看奖励视频失败");
                });
            }
            else
            {
                UIManager.Instance.SetMsgPanelVisible(true, "未请求到广告");
                SoundManager.Instance.PlaySound("error");
            }
            // The button sound plays in both branches, together with the error sound when no ad is
            // ready.
            SoundManager.Instance.PlaySound("button");
        }

        private void OnVideoEnd()
        {
            // Set before the state change, so it is already true when Gaming is entered.
            GameManager.Instance.isExtraLife = true;
            GameManager.Instance.ChangeGameState(GameStateEnum.Gaming);
        }

        private void SetRewardCoin()
        {
            transform.Find("coin").GetComponent<Text>().text = GameManager.Instance.RewardCoin.ToString();
        }

        public void SetVisible(bool isShow)
        {
            transform.gameObject.SetActive(isShow);
        }
    }
}
