/*
 * Shows a message panel whose okBtn hides it and plays the button sound; SetVisible toggles the
 * panel and writes the given text into its content label.
 */
using UnityEngine;
using UnityEngine.UI;


public class MsgPanelView : MonoBehaviour
{
    public MsgPanelView()
    {
    }

    private void Awake()
    {
        transform.Find("okBtn").GetComponent<Button>().onClick.AddListener(OnOkBtn);
    }

    private void OnOkBtn()
    {
        SetVisible(false);
        Utils.SoundManager.Instance.PlaySound("button");
    }
    public void SetVisible(bool isShow,string msg = "")
    {
        this.gameObject.SetActive(isShow);
        transform.Find("content").GetComponent<Text>().text = msg;
    }

}
