/*
 * Stores the guide flag in PlayerPrefs under "HasGuide" and exposes it through the lazily created
 * Instance.
 */
using UnityEngine;


namespace Guide
{
    public class GuideManager
    {
        private static GuideManager _instance;

        private bool _hasGuide;
        
        public static GuideManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GuideManager();
                }

                return _instance;
            }
        }
        
        
        public bool HasGuide
        {
            get { return _hasGuide; }
            set
            {
                _hasGuide = value;
                PlayerPrefs.SetInt("HasGuide", value?1:0);
            }
        }
        
        public void Init()
        {
            // The saved flag counts only at level 1, so GameManager's CurrentLevel must be loaded
            // first. At any other level HasGuide starts false, and the stored value is left
            // unchanged.
            _hasGuide = (PlayerPrefs.GetInt("HasGuide", 0) == 1) && GameLogic.GameManager.Instance.CurrentLevel == 1;
        }
    }
}
