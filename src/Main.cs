/*
 * When its object wakes, this loads the food and animal tables from Resources, starts each manager
 * in a fixed order, and shows the home panel. UIManager.Init has to come before ChangeGameState,
 * because the panels that call shows are the ones UIManager builds under this object.
 */
using UnityEngine;
using AnimalLogic;
using CommonCode;
using FoodLogic;
using GameLogic;
using Guide;
using UILogic;
using Utils;

// The start: the start scene's one object carries it.
public class Main : MonoBehaviour
{
    // Google's public test ids.
    private const string AppId = "ca-app-pub-3940256099942544~3347511713";
    private const string BannerId = "ca-app-pub-3940256099942544/6300978111";

    private void Awake()
    {
        FoodData.Instance.Init(Resources.Load<TextAsset>("Data/FoodData").text);
        AnimalData.Instance.Init(Resources.Load<TextAsset>("Data/AnimalData").text);
        GameManager.Instance.Init();
        FoodManager.Instance.Init();
        StarManager.Instance.Init();
        GuideManager.Instance.Init();
        SoundManager.Instance.PlayBgMusic();
        AdsManager.instance.init(AppId);
        AdsManager.instance.initBanner(BannerId);
        AdsManager.instance.addRewardedVideoId(GameManager.Instance.rewardAdId);
        // The panels become children of this object's transform.
        UIManager.Instance.Init(transform);
        GameManager.Instance.ChangeGameState(GameStateEnum.Init);
    }
}
