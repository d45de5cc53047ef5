/*
 * Keeps the game state and the saved progress (level, best score, coins) in one lazily created
 * instance. Init loads the three values from PlayerPrefs, and each setter writes its value back at
 * once. ChangeGameState records the state and shows or hides the home and end panels through
 * UIManager, so UIManager.Init must have built them first. GameOver ends a round: it banks the
 * coins, keeps the best score, clears the extra life, and moves to the home panel (after a win) or
 * the end panel (after a loss).
 */
using UnityEngine;
using UILogic;

namespace GameLogic
{
    public class GameManager
    {
        private static GameManager _instance;

        /// <summary>
        /// Until ChangeGameState is called, this holds Init, the enum's first value.
        /// </summary>
        private GameStateEnum _gameState;

        private int _currentLevel;

        private int _maxScore;

        private int _totalCoins;

        // Google's public test id for rewarded videos.
        public string rewardAdId = "ca-app-pub-3940256099942544/5224354917";

        // Set when a video bought one more life: the round goes on rather than starting over.
        public bool isExtraLife;

        // The coins of the last round.
        public int RewardCoin;

        public static GameManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GameManager();
                }

                return _instance;
            }
        }

        public GameStateEnum GameState
        {
            get { return _gameState; }
        }

        public int CurrentLevel
        {
            get { return _currentLevel; }
            set
            {
                _currentLevel = value;
                PlayerPrefs.SetInt("CurrentLevel", value);
            }
        }

        public int MaxScore
        {
            get { return _maxScore; }
            set
            {
                _maxScore = value;
                PlayerPrefs.SetInt("MaxScore", value);
            }
        }

        public int TotalCoins
        {
            get { return _totalCoins; }
            set
            {
                _totalCoins = value;
                PlayerPrefs.SetInt("TotalCoins", value);
            }
        }

        public void Init()
        {
            // The fields are set directly rather than through the setters, so loading writes
            // nothing back. A first run starts at level 1 with a score of 0 and 0 coins.
            _currentLevel = PlayerPrefs.GetInt("CurrentLevel", 1);
            _maxScore = PlayerPrefs.GetInt("MaxScore", 0);
            _totalCoins = PlayerPrefs.GetInt("TotalCoins", 0);
        }

        public void ChangeGameState(GameStateEnum state)
        {
            // The state is stored before the panels change, so GameState already returns the new
            // value while they switch.
            _gameState = state;
            switch (state)
            {
                case GameStateEnum.Init:
                    UIManager.Instance.SetEndPanelVisible(false);
                    UIManager.Instance.SetInitPanelVisible(true);
                    break;
                case GameStateEnum.Gaming:
                    UIManager.Instance.SetInitPanelVisible(false);
                    UIManager.Instance.SetEndPanelVisible(false);
                    break;
                case GameStateEnum.End:
                    UIManager.Instance.SetInitPanelVisible(false);
                    UIManager.Instance.SetEndPanelVisible(true);
                    break;
            }
        }

        /// <summary>
        /// The end of a round: a win goes on to the next level on the home panel, with the rating
        /// prompt when StarManager allows it; a loss shows the end panel.
        /// </summary>
        public void GameOver(bool isWin, int score, int coin)
        {
            // With 10 coins saved, GameOver(true, 50, 5) leaves TotalCoins at 15 and RewardCoin at
            // 5, and MaxScore becomes 50 only if it was below 50; each setter saves at once.
            TotalCoins += coin;
            RewardCoin = coin;
            if (score > MaxScore)
            {
                MaxScore = score;
            }
            // This is cleared at every end of a round, win or loss.
            isExtraLife = false;
            if (isWin)
            {
                CurrentLevel++;
                ChangeGameState(GameStateEnum.Init);
                // The star panel opens over the home panel just shown, and its show time is stored
                // in Unix seconds.
                if (StarManager.Instance.CanShowStarPanel())
                {
                    UIManager.Instance.SetStarPanelVisible(true);
                    StarManager.Instance.LastShowPanelTime = Utils.TimeUtil.GetNowTimeStamp();
                }
            }
            else
            {
                ChangeGameState(GameStateEnum.End);
            }
        }
    }
}
