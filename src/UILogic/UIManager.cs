/*
 * Owns the five panels and is the single path the game uses to show or hide them. Init clones each
 * layout from Resources under a root, attaches its view and hides it. Each Set...Visible method
 * only passes the flag, and for the message panel the text, on to that view's SetVisible. All of
 * them need Init to have run first, since before that their panel fields are still null.
 */
using UnityEngine;

namespace UILogic
{
    public class UIManager
    {
        private static UIManager _instance;

        private InitPanelView initPanel;

        private ShopPanelView shopPanel;

        private StarPanelView starPanel;

        private MsgPanelView msgPanel;

        private EndPanelView endPanel;

        public static UIManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new UIManager();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Builds the panels from their layouts under root, each with its view, all hidden.
        /// </summary>
        public void Init(Transform root)
        {
            initPanel = AddPanel<InitPanelView>(root, "InitPanel");
            shopPanel = AddPanel<ShopPanelView>(root, "ShopPanel");
            starPanel = AddPanel<StarPanelView>(root, "StarPanel");
            msgPanel = AddPanel<MsgPanelView>(root, "MsgPanel");
            endPanel = AddPanel<EndPanelView>(root, "EndPanel");
        }

        private T AddPanel<T>(Transform root, string name) where T : MonoBehaviour
        {
            // Instantiate appends "(Clone)" to the name, so the layout name is set back here,
            // which keeps the panel findable as, for example, "InitPanel".
            GameObject panel = Object.Instantiate(Resources.Load<GameObject>("UI/" + name), root);
            panel.name = name;
            T view = panel.AddComponent<T>();
            // The view is added while the panel is still active, so in Unity its Awake runs before
            // the panel is hidden.
            panel.SetActive(false);
            return view;
        }

        public void SetInitPanelVisible(bool isShow)
        {
            initPanel.SetVisible(isShow);
        }

        public void SetShopPanelVisible(bool isShow)
        {
            shopPanel.SetVisible(isShow);
        }

        public void SetStarPanelVisible(bool isShow)
        {
            starPanel.SetVisible(isShow);
        }

        public void SetMsgPanelVisible(bool isShow, string msg = "")
        {
            msgPanel.SetVisible(isShow, msg);
        }

        public void SetEndPanelVisible(bool isShow)
        {
            endPanel.SetVisible(isShow);
        }
    }
}
