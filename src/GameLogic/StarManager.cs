/*
 * Decides whether to show a rating panel and keeps the flags and counters behind that decision in
 * PlayerPrefs. Each property setter writes its value to its key at once. Init reads all five keys
 * back into the fields, so getters return saved values only after Init has run. CanShowStarPanel
 * combines these values with GameManager's current level.
 */
using System;
using UnityEngine;


namespace GameLogic
{
    public class StarManager
    {
        private static StarManager _instance;

        private long _lastShowPanelTime;
        
        private bool _isTrigger3LevelStar;
        
        private int _currentStar;
        
        private bool _neverShow;
        
        private int _get34StarLevel;

        public static StarManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new StarManager();
                }

                return _instance;
            }
        }

        public long LastShowPanelTime
        {
            get { return _lastShowPanelTime; }
            set
            {
                _lastShowPanelTime = value;
                // PlayerPrefs has no long setter, so the value is stored as text and parsed back
                // with Convert.ToInt64 in Init.
                PlayerPrefs.SetString("LastShowPanelTime", value.ToString());
            }
        }
        
        public bool IsTrigger3LevelStar
        {
            get { return _isTrigger3LevelStar; }
            set
            {
                _isTrigger3LevelStar = value;
                // Booleans are stored as 1 or 0, and Init treats only 1 as true.
                PlayerPrefs.SetInt("IsTrigger3LevelStar", value?1:0);
            }
        }

        public int CurrentStar
        {
            get { return _currentStar; }
            set
            {
                _currentStar = value;
                PlayerPrefs.SetInt("CurrentStar", value);
            }
        }
        
        public bool NeverShow
        {
            get { return _neverShow; }
            set
            {
                _neverShow = value;
                PlayerPrefs.SetInt("NeverShow", value?1:0);
            }
        }
        
        public int Get34StarLevel
        {
            get { return _get34StarLevel; }
            set
            {
                _get34StarLevel = value;
                PlayerPrefs.SetInt("Get34StarLevel", value);
            }
        }
        
        public void Init()
        {
            _isTrigger3LevelStar = (PlayerPrefs.GetInt("IsTrigger3LevelStar", 0) == 1);
            _currentStar = PlayerPrefs.GetInt("CurrentStar", 0);
            _lastShowPanelTime = Convert.ToInt64(PlayerPrefs.GetString("LastShowPanelTime", "0"));
            _neverShow = PlayerPrefs.GetInt("NeverShow", 0) == 1;
            _get34StarLevel = PlayerPrefs.GetInt("Get34StarLevel", 0);
        }
        
        // 判断是否可以过来评价
        public bool CanShowStarPanel()
        {
            // NeverShow overrides both rules below.
            if (NeverShow)
            {
                return false;
            }
            
            var lastShowPanelDateTime = Utils.TimeUtil.TimeStamp2DateTime(LastShowPanelTime);
            
            // 没有3星过来评价
            if (!IsTrigger3LevelStar && GameManager.Instance.CurrentLevel == 4)
            {
                // Only calendar dates are compared, so two times on the same day count as equal.
                // For example, a panel last shown at 09:00 and a check at 21:00 that day gives no
                // show from this rule.
                if (DateTime.Now.Date != lastShowPanelDateTime.Date)
                {
                    return true;
                }
            }
            
            //在3、4星情况下，从获得4星的那一关开始，以后每过5关弹一次好评弹框，由于已获得4星，等级一定大于4星，所以不需要判断星星数
            if (Get34StarLevel != 0 && (GameManager.Instance.CurrentLevel - Get34StarLevel)%5 == 0)
            {
                return true;
            }

            return false;
        }
    }
}
